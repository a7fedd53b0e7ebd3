using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo;
using TorvoVo.Database;
using TorvoVo.Utils;
using TorvoVo.Model.Constants;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Static fields are initialised in textual order, before the static constructor body runs.
    /// allConstant must stay above every field that calls GetConstant, including BC to TAC, whose
    /// instance fields call it too. Otherwise TryGetValue runs on a null dictionary and the whole
    /// type fails to initialise.
    /// </summary>
    public class Constant
    {

        /// <summary>
        /// Loaded once from the database when the type is first used. Keys are lower-cased, so
        /// lookups ignore case. Two names differing only in case make ToDictionary throw, and any
        /// exception here leaves Constant unusable for the rest of the run.
        /// </summary>
        private static readonly Dictionary<string, Database.Constants> allConstant = DataProvider.ProteusEntities.Constants.ToDictionary(k => k.ConstantName.ToLower(), v => v);

        #region ConstantClasses
        /// <summary>
        /// This is te constant class for bulkstorage
        /// </summary>
        public static readonly BulkStorageConstant BC = new BulkStorageConstant();

        /// <summary>
        /// This is te constant class for the open tank constant
        /// </summary>
        public static readonly FrequencyConstant OTC = new FrequencyConstant();

        public static readonly ParcelStorageConstant SGOC = new ParcelStorageConstant();

        /// <summary>
        /// This is te constant class for the open tank constant
        /// </summary>
        public static readonly ITCConstant ITC = new ITCConstant();

        /// <summary>
        /// This is te constant class for transloading liquid in 
        /// barges
        /// </summary>
        public static readonly TTCConstant TTC = new TTCConstant();

        /// <summary>
        /// This is te constant class for transloading liquid towards
        /// other barges
        /// </summary>
        public static readonly TVCConstant TVC = new TVCConstant();

        /// <summary>
        /// This is the constant class for transloading liquid in the
        /// shorebound section
        /// </summary>
        public static readonly TSBCConstant TSBC = new TSBCConstant();

        /// <summary>
        /// This is te constant class for transloading liquid towards
        /// vessels
        /// </summary>
        public static readonly TSSCConstant TSSC = new TSSCConstant();

        /// <summary>
        /// This is te constant class for transloading packaged products.
        /// </summary>
        public static readonly StorageSectionConstant TOSC = new StorageSectionConstant();

        /// <summary>
        /// This is te constant class for transshipment of gases in the
        /// external phase.
        /// </summary>
        public static readonly TPECConstant TPEC = new TPECConstant();

        /// <summary>
        /// This is te constant class for for open ships
        /// </summary>
        public static readonly BPVCConstant BPVC = new BPVCConstant();

        /// <summary>
        /// This is te constant class for pressurized ships
        /// </summary>
        public static readonly CPVCConstant CPVC = new CPVCConstant();

        /// <summary>
        /// This is te constant class for pressurized ships
        /// </summary>
        public static readonly TACConstant TAC = new TACConstant();
        #endregion

        #region AdvancedConstants
        /// <summary>
        /// Het faalkansen van openAfsluiters per aantal weesafsluiters
        /// </summary>
        public static readonly double[,] AfsluiterFaalKans = new double[3, 6];

        /// <summary>
        /// De faalkansen van vragenlijsten (Vragenlijst 1 heeft geen invloed 
        /// op de parameters)
        /// </summary>
        public static readonly double[,] QuestionnaireFrequency = new double[6, 3];

        public static readonly double[,] KansPompAan = new double[2, 8];
        #endregion

        #region Domein constants
        /// <summary>
        /// Warmte overdrachtscoefficient? [W/m2K]
        /// </summary>
        public const double wb_D_L_H2O = 0.000000001;

        /// <summary>
        /// Verdampings tijd van de vloeistof die is vrijgekomen. [s]
        /// </summary>
        public const double wb_te = 1.0;

        /// <summary>
        /// Omvang van de vrije plas is 10 keer de omvang van de gebonden plas. [m]
        /// </summary>
        public const double wb_st_pl_b = 10.0;

        /// <summary>
        /// Wind snelheid. [m/s]
        /// </summary>
        public const double Uwind = 5.0;
        
        /// <summary>
        /// Image of the environment, so also 'BACKGROUND'. This is the temperatuur
        /// of the space. In the view of the earth this equals 20 degrees
        /// Celcius.
        /// </summary>
        public const double c_Tomgeving = 293.0;

        /// <summary>
        /// Dikte van verdampingsplas bij onderwater lekkage.
        /// </summary>
        public const double ws_dplas_onderwater = 0.1;

        /// <summary>
        /// Dikte van verdampingsplas bij opwater lekkage.
        /// </summary>
        public const double ws_dplas_opwater = 0.004;

        /// <summary>
        /// Oplosbaarheid van benzeen in water.
        /// </summary>
        public const double ws_oplosb = 0.1;

        /// <summary>
        /// Constanten voor toekennen faalkans aan TZVO afhankelijk van oxidatiebed.
        /// </summary>
        public const double rwzi_oxidbed = 1.25;
        /// <summary>
        /// Constanten voor toekennen faalkans aan TZVO afhankelijk van oxidatiebed (as fractie).
        /// </summary>
        public const double rwzi_laag = 2.0;

        /// <summary>
        /// Constanten voor toekennen faalkans aan TZVO afhankelijk van oxidatiebed (as fractie).
        /// </summary>
        public const double rwzi_hoog = 1.5;

        /// <summary>
        /// Constanten voor toekennen faalkans aan TZVO afhankelijk van oxidatiebed relative eenheids volume.
        /// </summary>
        public const double rwzi_ve = 0.0794;

        /// <summary>
        /// Constanten voor toekennen faalkans aan TZVO afhankelijk van DWA capaciteitsgrens (m3/hr).
        /// </summary>
        public const double rwzi_CapacityLimit = 50000.0;

        /// <summary>
        /// Recovery time constants for the RWZI nitrification inhibition failure rate modification.
        /// </summary>
        public const int rwzi_7_days = 7;
        /// <summary>
        /// Days, not seconds. With secondsperday, 21 days is 21 * 86400 = 1,814,400 s.
        /// </summary>
        public const int rwzi_21_days = 21;

        /// <summary>
        /// De dichtheid van water. [kg/m3]
        /// </summary>
        public const double ro_water = 1000.0;

        /// <summary>
        /// De minimale lekkagegrootte in een bypass-leiding [m]
        /// </summary>
        public const double parameter_xmin = 0.1;

        /// <summary>
        /// Pascals conversie
        /// </summary>
        public const double atm2Pascal = 101325.0;

        /// <summary>
        /// The number of seconds in an hour.
        /// </summary>
        public const double secondsperhour = 3600.0;

        /// <summary>
        /// The number of seconds in a day.
        /// </summary>
        public const double secondsperday = 86400.0;

        /// <summary>
        /// The number of seconds in a year
        /// </summary>
        public const double secondsperyear = 365.25 * 24 * 60 * 60;

        /// <summary>
        /// Tref: referentie tijd van 4 uur in seconden
        /// </summary>
        public const double tref_4_Hours = 14400.0;

        /// <summary>
        /// Tref: referentie tijd van 24 uur in seconden
        /// </summary>
        public const double tref_24_Hours = 86400.0;

        /// <summary>
        /// The time in seconds when the simulation ends
        /// </summary>
        public const int endOfTZVSimulationInSeconds = 2000000;

        /// <summary>
        /// The constant gravity in m/sec2
        /// </summary>
        public const double gravity = 9.81;

        /// <summary>
        /// Atm. to Pascal conversie
        /// </summary>
        public const double atm2pascal = 101325.0;

        /// <summary>
        /// Algemene gaswet.   [j/(mol.k)]
        /// </summary>
        public const double R = 8.31;

        /// <summary>
        /// Luchtdruk in Pa
        /// </summary>
        public const double Pa = 101325.0;

        /// <summary>
        /// Vlampunt constante 1.
        /// </summary>
        public const double vlampuntk1 = 21.0;

        /// <summary>
        /// Vlampunt constante 2.
        /// </summary>
        public const double vlampuntk2 = 55.0;

        /// <summary>
        /// Vlampunt constante 3.
        /// </summary>
        public const double vlampuntk3 = 100.0;

        /// <summary>
        /// Vlampunt constante 4.
        /// </summary>
        public const double vlampuntk4 = 5000.0;

        /// <summary>
        /// De lading wordt tot 75% gevuld, om plaats te houden voor de uitzetting van gas & vloeistoffen bij warmte.
        /// </summary>
        public const double OSchip_fr_laden = 0.75;

        /// <summary>
        /// Het volume van de ladingtank bij een open schip met een lading van 7500+1500 ton = 9000 ton en een toleratiedikte van 200 mm.
        /// </summary>
        public const double OSchip_V_Ladingtank = 380.0;

        #endregion

        #region Algemene constanten

        /// <summary>
        /// De pompdebiet van het schip/de pompruimte. In [m3/uur]
        /// </summary>
        public const float Pompdebiet = 4.8f;

        /// <summary>
        /// Het massa van het zak met stoffen in [kg].
        /// Een stof met kenmerk 3.2.1:  (60 * 1000 kg = 60.000 kg ofwel 60m3).
        /// </summary>
        public static readonly float MperZak = GetConstant<float>("MperZak", 60.0f);

        /// <summary>
        /// De aantal zakken met stoffen per pallet.
        /// </summary>
        public static readonly float NzakPerPallet = GetConstant<float>("NzakPerPallet", 14.0f);

        /// <summary>
        /// Het aantal pallets per container.
        /// </summary>
        public static readonly float NPalletPerContainer = GetConstant<float>("NPalletPerContainer", 25.0f);
        
        /// <summary>
        /// Het massa van het vat met stoffen in [kg]
        /// </summary>
        public static readonly float MperVat = GetConstant<float>("MperVat", 200.0f);
        
        /// <summary>
        /// Het massa van de bijgbags met stoffen in [kg].
        /// Een stof met kenmerk 3.2.2: (1000 * 1000 kg = 1.000.000 kg ofwel 1000 m3).
        /// </summary>
        public static readonly float MperBigbags = GetConstant<float>("MperBigbags", 1000.0f);

        /// <summary>
        /// Het massa van de IBC met stoffen in [kg].
        /// Een stof met kenmerk 3.2.4:  (60 * 1000 kg = 60.000 kg ofwel 60 m3).
        /// </summary>
        public static readonly float MperIBC = GetConstant<float>("MperIBC", 60.0f);

        /// <summary>
        /// Het aantal IBC per container.
        /// </summary>
        public static readonly float NIbcPerContainer = GetConstant<float>("NIbcPerContainer", 20.0f);
        
        /// <summary>
        /// Het massa van de tanktainer met stoffen in [kg].
        /// Een stof met kenmerk 3.2.5:  (20 * 1000 kg = 20.000 kg ofwel 20 m3).
        /// </summary>
        public static readonly float MperTankTainer = GetConstant<float>("MperTankTainer", 20000.0f);

        /// <summary>
        /// Het aantal kg vaste stof per ISO-container.
        /// </summary>
        public static readonly float MperContainerVasteStof = GetConstant<float>("MperContainerVasteStof", 100.0f);

        /// <summary>
        /// De ratio water / schuim.
        /// </summary>
        public static readonly float RatioWaterSchuim = GetConstant<float>("RatioWaterSchuim", 4.0f);

        /// <summary>
        /// De benodigde hoeveelheid water / oppervlak, [l/min] / [m2].
        /// </summary>
        public static readonly float QPerA = GetConstant<float>("QPerA", 10.0f / 60000.0f);

        /// <summary>
        /// De brand intensiteit bij een bron brand.
        /// </summary>
        public static readonly float BrandBronSterkte = GetConstant<float>("BrandBronSterkte", 0.1f);

        /// <summary>
        /// De ontsteking's constant k1.
        /// </summary>
        public static readonly float K1Ontsteking = GetConstant<float>("K1Ontsteking", 0.1f);

        /// <summary>
        /// De ontsteking's constant k2.
        /// </summary>
        public static readonly float K2Ontsteking = GetConstant<float>("K2Ontsteking", 0.01f);

        /// <summary>
        /// De tijd interval in seconde die gebruikt wordt voor grote bassins.
        /// </summary>
        public static readonly float TIGroteVolumina = GetConstant<float>("TIGroteVolumina", 60f);

        /// <summary>
        /// De verhouding tussen de diameter van het lek en de leidings diameter.
        /// </summary>
        public static readonly float Lek2DiameterVerhouding = GetConstant<float>("Lek2DiameterVerhouding", 0.1f);

        /// <summary>
        /// De doorstroomcoefficient die gebruikt wordt om de grootte van het lek te
        /// berekenen.
        /// </summary>
        public static readonly float doorstroomcoeff = GetConstant<float>("DoorstroomCoeff", 0.61f);

        /// <summary>
        /// De tijd interval in seconde die gebruikt wordt bij kleine bassins.
        /// </summary>
        public static readonly float TIKleineVolumina = GetConstant<float>("TIKleineVolumina", 10.0f);


        /// <summary>
        /// De sterkte concentratie bij vissen. Ter indicatie voor de sterfte.
        /// </summary>
        public static readonly float LC50Vis = GetConstant<float>("LC50Vis", 2.0f);

        /// <summary>
        /// De sterkte concentratie bij Daphnia. Ter indicatie voor de stijging van de dood.
        /// </summary>
        public static readonly float EC50Daphnia = GetConstant<float>("EC50Daphnia", 2.0f);

        /// <summary>
        /// In de module worden werkingsconcentraties gebruikt om te bepalen de groei of de sterfte aan algen.
        /// Hier kunnen deze concentraties worden aangepast. Met een waardeop 0.0 wordt de groei en de 
        /// sterfte uitgeschakeld voor algen. Deze waarden mogen nooit een andere waarde hebben dan 0.
        /// </summary>
        public static readonly float IC50Alg = GetConstant<float>("IC50Alg", 2.0f);

        /// <summary>
        /// In de module worden werkingsconcentraties gebruikt om te bepalen de groei of de sterfte aan bacterien.
        /// Hier kunnen deze concentraties worden aangepast. Met een waardeop 0.0 wordt de groei en de 
        /// sterfte uitgeschakeld voor bacterien. Deze waarden mogen nooit een andere waarde hebben dan 0.
        /// </summary>
        public static readonly float IC50Bacterie = GetConstant<float>("IC50Bacterie", 2.0f);

        /// <summary>
        /// Dat betekent dat de waarde niet is ingevuld.
        /// </summary>
        public const System.Int32 iNietINgevuld = -1;

        /// <summary>
        /// Dat betekent dat de waarde niet is ingevuld als sring-notatie.
        /// </summary>
        public const System.String sNietINgevuld = "Niet ingevuld";

        // The BWZI constants
        public const string NullableInt = "-2147483646";
        /// <summary>
        /// "-2147483648" is int.MinValue as text, and NullableInt above is int.MinValue + 2. Both
        /// are strings, so they only match string values or values parsed to int first.
        /// </summary>
        public const string NullableInt1 = "-2147483648";
        /// <summary>
        /// Each BWZI text carries its "|" separator at the end.
        /// </summary>
        public const string BWZI_InhibitsText = "BWZI faalt op nitrificatieremming| ";
        public const string BWZI_DoesNotInhibitText = "BWZI faalt NIET op nitrificatieremming| ";
        public const string BWZI_FailsText = "BWZI faalt op overbelasting| ";
        public const string BWZI_DoesNotFailText = "BWZI faalt NIET op overbelasting| ";
        public const string BWZI_SiltPollution = "BWZI faalt op slib verontreiniging|";

        // The RWZI constants
        public const string RWZI_InhibitionBacteria = "|RWZI Inhibition by bacteria";
        /// <summary>
        /// Each RWZI text carries its "|" separator at the start.
        /// </summary>
        public const string RWZI_NoInhibitionBacteria = "|NO RWZI Inhibition by bacteria";
        public const string RWZI_TZVOverload = "|TZV overbelasting RWZI";
        public const string RWZI_NoTZVOverload = "|NO TZV overbelasting RWZI";
        public const string RWZI_SiltPollution = "|Slib verontreiniging RWZI";
        public const string RWZI_NoSiltPollution = "|Geen slib verontreiniging RWZI";
        #endregion

        #region The Routecheck results

        // The routecheck results
        public const int rrOk = 0;

        /// <summary>
        /// Route-check results are plain ints running 0 to 25. Every name needs its own value, or
        /// two results could not be told apart.
        /// </summary>
        public const int rrGeenBev = 1;

        public const int rrGeenTraj = 2;

        public const int rrErrorGV = 3;

        public const int rrErrorRoute = 4;

        public const int rrErrorBev = 5;

        public const int rrCancel = 6;

        public const int rrError = 7;

        public const int rrGereed = 8;

        public const int rrGeenRoute = 9;

        public const int rrMaxBev = 10;

        public const int rrMaxtraject = 11;

        public const int rrMaxLRoute = 12;

        public const int rrMaxNoStoStr = 13;

        public const int rrMaxNoCoord = 14;

        public const int rrErrorUnits = 15;

        public const int rrErrorOpvangUnits = 16;

        public const int rrErrorStoffen = 17;

        public const int rrErrorWaterSys = 18;

        public const int rrEdataUnits = 19;

        public const int rrMissingRelaties = 20;

        public const int rrWrongRelatie = 21;

        public const int rrNoUnits = 22;

        public const int rrNoSubUnits = 23;

        public const int rrNoEffects = 24;

        public const int rrNoWatersysteem = 25;
        #endregion

        #region The Scenario constants

        //The 'cascase event' within a scenario. Ranges from 0..SCE_USERDEF-1.
        //Within Visio these values are equal to the 'order' (could never become less than 0).

        /// <summary>
        /// De waarde voor het Overvullen event.
        /// </summary>
        public const int SCE_OVERVULLEN = 1;

        /// <summary>
        /// De waarde voor het ContinusFalen event.
        /// </summary>
        public const int SCE_CONTINUFALEN = 2;

        /// <summary>
        /// De waarde voor het Instantaanfalen event.
        /// </summary>
        public const int SCE_INSTANTAANFALEN = 3;

        /// <summary>
        /// De waarde voor het Spigot event.
        /// </summary>
        public const int SCE_SPIGOT = 4;

        /// <summary>
        /// De waarde voor het Topping event.
        /// </summary>
        public const int SCE_TOPPING = 5;

        /// <summary>
        /// De waarde voor het Overslag event.
        /// </summary>
        public const int SCE_OVERSLAG = 6;

        /// <summary>
        /// De waarde voor het Overslag Falen van openleiding event.
        /// </summary>
        public const int SCE_OVERSLAGSCHIPFALENVERBINDING = 7;

        /// <summary>
        /// De waarde voor het Overslag Aanvaring onder het waterniveau van gemeerd schip event.
        /// </summary>
        public const int SCE_OVERSLAGSCHIPAANVARINGGEMEERDSCHIP = 8;

        /// <summary>
        /// De waarde voor het Overslag Lekkage van slang event.
        /// </summary>
        public const int SCE_OVERSLAGSCHIPLEKKAGEVERBINDING = 9;
        
        /// <summary>
        /// De waarde voor het Overslag InTank Overvullen scheepstank event.

        /// </summary>
        public const int SCE_OVERSLAGSCHIPOVERVULLENSCHEEPSTANK = 10;

        /// <summary>
        /// De waarde voor het Overslag falen randvs pomp event.
        /// </summary>
        public const int SCE_OVERSLAGSCHIPFALENVERPAKKING = 11;

        /// <summary>
        /// De waarde voor het Overslag falen van overslaginstallatie event.
        /// </summary>
        public const int SCE_OVERSLAGTASKWFALENTA = 12;
        
        /// <summary>
        /// De waarde voor het Overslag falen z'n pompinstallatie bij overslageenheid event.
        /// Was: SCE_OVERSLAGTASKWFALENDINA
        /// </summary>
        public const int SCE_OVERSLAGTASKWFALENOVERSLAGVERBINDINGTA = 13;

        /// <summary>
        /// De waarde voor het Overslag lek aan overslag verbinding event.
        /// Was: SCE_OVERSLAGTASKWLEKDINA
        /// </summary>
        public const int SCE_OVERSLAGTASKWLEKOVERSLAGVERBINDINGTA = 14;

        /// <summary>
        /// De waarde voor het Overslag overvullen van overslag eenheid event.
        /// </summary>
        public const int SCE_OVERSLAGTASKWOVERVULLENTA = 15;

        /// <summary>
        /// De waarde voor het Overslag falen van overslaginstallatie event.
        /// </summary>
        public const int SCE_OVERSLAGTASKWFALENSKW = 16;

        /// <summary>
        /// De waarde voor het Overslag overvullen van overslag eenheid event.
        /// </summary>
        public const int SCE_OVERSLAGTASKWOVERVULLENSKW = 17;

        /// <summary>
        /// De waarde voor het Overslag falen z'n pompinstallatie bij overslageenheid event.
        /// Was: SCE_OVERSLAGTASKWFALENDINASKW
        /// </summary>
        public const int SCE_OVERSLAGTASKWFALENOVERSLAGVERBINDINGSKW = 18;

        /// <summary>
        /// De waarde voor het Overslag lek aan overslag verbinding event.
        /// Was: SCE_OVERSLAGTASKWLEKDINASKW
        /// </summary>
        public const int SCE_OVERSLAGTASKWLEKOVERSLAGVERBINDINGSKW = 19;

        /// <summary>
        /// De waarde voor het Warmtewisselaar Falen van binne leiding event.
        /// </summary>
        public const int SCE_WARMTEWISSELAARINTERNLEK = 20;

        /// <summary>
        /// De waarde voor het Warmtewisselaar Breuk van binne leiding event.
        /// </summary>
        public const int SCE_WARMTEWISSELAARINTERNBREUK = 21;

        /// <summary>
        /// De waarde voor het Warmtewisselaar falen van mantel leiding event.
        /// </summary>
        public const int SCE_WARMTEWISSELAARMANTELLEK = 22;

        /// <summary>
        /// De waarde voor het Warmtewisselaar breuk van mantel leiding event.
        /// </summary>
        public const int SCE_WARMTEWISSELAARMANTELBREUK = 23;

        /// <summary>
        /// De waarde voor het Falen van verbinding event.
        /// </summary>
        public const int SCE_INCORRECTAANSLUITEN = 24;

        /// <summary>
        /// De waarde voor het Klein brand event.
        /// </summary>
        public const int SCE_KLEINEBRAND = 25;

        /// <summary>
        /// De waarde voor het Groot brand event.
        /// </summary>
        public const int SCE_GROTEBRAND = 26;

        /// <summary>
        /// De waarde voor het Domino brand event.
        /// </summary>
        public const int SCE_DOMINOBRAND = 27;

        /// <summary>
        /// De waarde voor het 'maximaal aantal' brand event.
        /// </summary>
        public const int SCE_MAXLOODSBRAND = 28;

        /// <summary>
        /// De waarde voor het Gebruiker gedefineerd event.
        /// </summary>
        public const int SCE_USERDEF = 29;

        /// <summary>
        /// De waarde voor het Overslag Aanvaring onder het waterniveau van gemeerd schip event, kleine lek.
        /// </summary>
        public const int SCE_OVERSLAGSCHIPAANVARINGGEMEERDSCHIPkl = 30;

        /// <summary>
        /// De waarde voor het 'Toppen' brand event.
        /// </summary>
        public const int SCE_TOPPINGBrand = 31;

        /// <summary>
        /// De waarde voor het Leidingbreuk event.
        /// </summary>
        public const int SCE_LEIDINGBREUK = 32;

        /// <summary>
        /// De waarde voor het Leidinglek event.
        /// </summary>
        public const int SCE_LEIDINGLEK = 33;
        #endregion
        
        #region AdvancedSchematisation Constants

        /// <summary>
        /// Het stroomnummer op het 'achterste' overwerken audit-trail pad.
        /// </summary>
        public const int asOverStromen = 0;

        /// <summary>
        /// Het stroomnummer op het 'buffer' overwerken audit-trail pad.
        /// </summary>
        public const int asBufferStromen = 1;

        /// <summary>
        /// Het stroomnummer op het 'doorstromen' overwerken audit-trail pad.
        /// </summary>
        public const int asDoorStromen = 2;

        /// <summary>
        /// Het stroomnummer op het 'basis' audit-trail pad.
        /// </summary>
        public const int asInStromen = 3;

        /// <summary>
        /// Het stroomnummer voor het eerste pad dat wordt doorlopen in de ASGraph.
        /// </summary>
        public const int asStartPad = 3;

        /// <summary>
        /// Het stroomnummer van het laatste pad dat wordt doorlopen in de ASGraph.
        /// </summary>
        public const int asEindPad = 16;

        /// <summary>
        /// Lies outside the stream numbers above (0 to 16), so it cannot be taken for a real path.
        /// </summary>
        public const int asNullPort = 999;
        #endregion

        /// <summary>
        /// More finding properties are given before executing an algorithm.
        /// </summary>
        public const int NROFFUNCTIONGROUPS = 3;

        /// <summary>
        /// Database names for the 2D cascade settings. The lookup lower-cases them, so the casing
        /// stored in the database need not match.
        /// </summary>
        public const string MOD_2D_CASCASE_X_NAME = "mod2dCascadeX";
        public const string MOD_2D_CASCASE_Y_NAME = "mod2dCascadeY";
        public const string MOD_2D_CASCASE_MINTIME_NAME = "mod2dCascadeMinTime";

        /// <summary>
        /// Unlike the readonly fields, these can change at run time through
        /// UpdateMod2dCascadeParameters. The defaults 501, 51 and 60 apply when the database has no
        /// usable row.
        /// </summary>
        private static int mod2dCascadeXValue = GetConstant<int>(MOD_2D_CASCASE_X_NAME, 501);
        private static int mod2dCascadeYValue = GetConstant<int>(MOD_2D_CASCASE_Y_NAME, 51);
        private static int mod2dCascadeMinTime = GetConstant<int>(MOD_2D_CASCASE_MINTIME_NAME, 60);

        /// <summary>
        /// Missing or unreadable names return 0.0, so they cannot be told apart from a stored zero.
        /// </summary>
        public static double GetConstant(string constantName)
        {
            return GetConstant<double>(constantName, 0.0);
        }

        /// <summary>
        /// Returns defaultValue when the name is absent, when the text does not parse, or when the
        /// stored type cannot be converted to T. constantName must not be null, because ToLower
        /// runs outside the try. Example: a row typed "double" with value "50.5", read as int,
        /// becomes 50, because ChangeType rounds to even.
        /// </summary>
        public static T GetConstant<T>(string constantName, T defaultValue)
        {
            Database.Constants temp = null;
            if (!allConstant.TryGetValue(constantName.ToLower(), out temp))
            {
                return defaultValue;
            }
            try
            {
                object value;
                // The stored type is trimmed and lower-cased, so " Float " counts as "float". Any
                // other type name leaves value null.
                switch (temp.ConstantType.Trim().ToLower())
                {
                    case "float":
                        // Parsing uses the import culture, not the user's culture, so stored
                        // numbers must follow its separators. In a culture whose group separator
                        // is ".", "0.61" would read as 61 instead of failing.
                        value = Convert.ToSingle(temp.ConstantValue, AppConfigHelper.GetP2ImportCulture());
                        break;
                    case "double":
                        value = Convert.ToDouble(temp.ConstantValue, AppConfigHelper.GetP2ImportCulture());
                        break;
                    case "int":
                        value = Convert.ToInt32(temp.ConstantValue, AppConfigHelper.GetP2ImportCulture());
                        break;
                    case "string":
                        value = temp.ConstantValue;
                        break;
                    default:
                        value = null;
                        break;
                }
                // For a null value, ChangeType throws for value types, which ends in defaultValue.
                // For a reference type such as string it returns null, so an unknown stored type
                // then gives null rather than the default.
                return (T)Convert.ChangeType(value,typeof(T));
            }
            catch
            {
                // Any exception inside the try falls back to the default and leaves no trace.
                return defaultValue;
            }
        }

        /// <summary>
        /// Runs after every static field initialiser, so BC to TAC are already built when these
        /// tables are filled. Their constructors see all-zero matrices. Rows missing from a table
        /// leave zeros, and any failure here makes the whole type unusable.
        /// </summary>
        static Constant()
        {
            // SN is used as a zero-based row and must be 0 to 2. Value1 to Value6 must be
            // non-null, or .Value throws.
            foreach (OpenAfsluiter afsluiter in DataProvider.ProteusEntities.OpenAfsluiter.ToList())
            {
                AfsluiterFaalKans[afsluiter.SN, 0] = afsluiter.Value1.Value;
                AfsluiterFaalKans[afsluiter.SN, 1] = afsluiter.Value2.Value;
                AfsluiterFaalKans[afsluiter.SN, 2] = afsluiter.Value3.Value;
                AfsluiterFaalKans[afsluiter.SN, 3] = afsluiter.Value4.Value;
                AfsluiterFaalKans[afsluiter.SN, 4] = afsluiter.Value5.Value;
                AfsluiterFaalKans[afsluiter.SN, 5] = afsluiter.Value6.Value;
            }

            // A readonly static may be reassigned in the static constructor. This replaces the
            // array from the initialiser, so a reference taken earlier keeps the old zero array.
            QuestionnaireFrequency = new double[6, 3];
            foreach (Questiongroups questionGroup in DataProvider.ProteusEntities.Questiongroups.ToList())
            {
                // The array has six rows (0 to 5), so groups with a higher ID are skipped.
                if (questionGroup.GroupID <= 5)
                {
                    QuestionnaireFrequency[questionGroup.GroupID, 0] = questionGroup.Frequency1.Value;
                    QuestionnaireFrequency[questionGroup.GroupID, 1] = questionGroup.Frequency2.Value;
                    QuestionnaireFrequency[questionGroup.GroupID, 2] = questionGroup.Frequency3.Value;
                }
            }

            // Only rows named "pompaan" in any case are read. Here SN is one-based, so SN 1 and 2
            // fill rows 0 and 1, unlike AfsluiterFaalKans and GetMatrix, which use SN directly.
            KansPompAan = new double[2, 8];
            foreach (MatrixConstants matrixConstant in DataProvider.ProteusEntities.MatrixConstants.ToList())
            {
                if (matrixConstant.Name.ToLower() == "pompaan")
                {
                    int row = matrixConstant.SN - 1;
                    KansPompAan[row, 0] = matrixConstant.Value1.Value;
                    KansPompAan[row, 1] = matrixConstant.Value2.Value;
                    KansPompAan[row, 2] = matrixConstant.Value3.Value;
                    KansPompAan[row, 3] = matrixConstant.Value4.Value;
                    KansPompAan[row, 4] = matrixConstant.Value5.Value;
                    KansPompAan[row, 5] = matrixConstant.Value6.Value;
                    KansPompAan[row, 6] = matrixConstant.Value7.Value;
                    KansPompAan[row, 7] = matrixConstant.Value8.Value;
                }
            }
        }

        /// <summary>
        /// Read-only views. The values change only through UpdateMod2dCascadeParameters.
        /// </summary>
        public static int Mod2dCascadeXValue => mod2dCascadeXValue;

        public static int Mod2dCascadeYValue => mod2dCascadeYValue;

        public static int Mod2dCascadeMinTime => mod2dCascadeMinTime;

        /// <summary>
        /// The name is matched case-insensitively, and a null name throws. TOSC and TSSC names map
        /// to the same index 1 to 10, index 0 is never returned, and any unknown name returns -1.
        /// </summary>
        public int GetIndexByName(string name) 
        {
            int index = -1;
            // the names are used in user-sim-definitions
            switch (name.ToLower()) {
                case "tosc.zakfalen":
                case "tssc.zakfalen":
                    index = 1;
                    break;
                case "tosc.drumsfalen":
                case "tssc.drumsfalen":
                    index = 2;
                    break;
                case "tosc.bigbagfalen":
                case "tssc.bigbagfalen":
                    index = 3;
                    break;
                case "tosc.ibcfalen":
                case "tssc.ibcfalen":
                    index = 4;
                    break;
                case "tosc.tanktainerlek":
                case "tssc.tanktainerlek":
                    index = 5;
                    break;
                case "tosc.tanktainerfalen":
                case "tssc.tanktainerfalen":
                    index = 6;
                    break;
                case "tosc.palletfalenvast":
                case "tssc.palletfalenvast":
                    index = 7;
                    break;
                case "tosc.palletfalenliq":
                case "tssc.palletfalenliq":
                    index = 8;
                    break;
                case "tosc.boxcontainerfalenvast":
                case "tssc.boxcontainerfalenvast":
                    index = 9;
                    break;
                case "tosc.boxcontainerfalenliq":
                case "tssc.boxcontainerfalenliq":
                    index = 10;
                    break;
            }

            return index;
        }

        /// <summary>
        /// Negative inputs are clamped to zero: (-5, 51, 30) stores 0, 51 and 30. Only the
        /// in-memory fields change.
        /// </summary>
        public static void UpdateMod2dCascadeParameters(int x, int y, int minTime) 
        {
            mod2dCascadeXValue = Math.Max(x, 0);
            mod2dCascadeYValue = Math.Max(y, 0);
            mod2dCascadeMinTime = Math.Max(minTime, 0);
        }

        /// <summary>
        /// Rows are matched by name, ignoring case, and SN is a zero-based row index. A later row
        /// with the same SN overwrites an earlier one. A columnCount above 5 writes columns 5 and
        /// 6, so para then needs at least seven columns. A null Value in a used column throws on
        /// the cast.
        /// </summary>
        protected void GetMatrix(string matrixName,List<MatrixConstants> constants, ref float[,] para,int columnCount)
        {
            int index;
            foreach (MatrixConstants c in constants)
            {
                if ((c.Name.ToLower() == matrixName.ToLower()))
                {
                    index = c.SN;
                    para[index, 0] = (float)c.Value1;
                    para[index, 1] = (float)c.Value2;
                    para[index, 2] = (float)c.Value3;
                    para[index, 3] = (float)c.Value4;
                    para[index, 4] = (float)c.Value5;
                    if(columnCount>5)
                    {
                        para[index, 5] = (float)c.Value6;
                        para[index, 6] = (float)c.Value7;
                    }
                }
            }
        }
    }
}
