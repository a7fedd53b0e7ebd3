/*
 * Loads the constants of several risk-calculation groups from the database when each class is
 * constructed. Every class inherits Constant and gets its scalar fields from GetConstant, given a
 * key and a default value. These field initializers run before the constructor body. The
 * constructors then read the whole Frequency table into memory. For each record they pick a table
 * by its exact Type string, use Groups as the row, and copy Minimum, Standard and Maximum_ into
 * the columns. StorageSectionConstant, TSSCConstant and ParcelStorageConstant also copy
 * MatrixConstants rows, chosen by name, into arrays. The fields are readonly references, but the
 * contents of the arrays can still be written after construction.
 */
using TorvoVo.Database;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVo.DataModel
{
	/// <summary>
	/// Holds six TTC frequency tables plus the Brand, PDomino, TUitstroming and VrijePlasDikte
	/// settings. Each table is 3 by 3: the row comes from a record's Groups and the columns hold
	/// minimum, standard and maximum.
	/// </summary>
	public class TTCConstant : Constant
	{
		//TTC falen
		public readonly double[,] freqFalen = new double[3, 3];
		//TTC breuk laadarm
		public readonly double[,] freqBreukLaadArm = new double[3, 3];
		//TTC breuk laadslang
		public readonly double[,] freqBreukLaadSlang = new double[3, 3];
		//TTC lek laadarm
		public readonly double[,] freqLekLaadArm = new double[3, 3];
		//TTC lek laadslang
		public readonly double[,] freqLekLaadSlang = new double[3, 3];
		//TTC overvullen
		public readonly double[,] freqOvervullen = new double[3, 3];
		//Brand
		public readonly float BrandGrootA = GetConstant<float>("TTC.Brand.GrootA", 2500);
		/// <summary>
		/// The Brand values come in A and T pairs for Groot, Medium and Klein, each under its own
		/// TTC.Brand key, plus BlustijdMinimaalT and NihilT.
		/// </summary>
		public readonly float BrandGrootT = GetConstant<float>("TTC.Brand.GrootT", 21600);
		public readonly float BrandMediumA = GetConstant<float>("TTC.Brand.MediumA", 900);
		public readonly float BrandMediumT = GetConstant<float>("TTC.Brand.MediumT", 7200);
		public readonly float BrandKleinA = GetConstant<float>("TTC.Brand.KleinA", 300);
		public readonly float BrandKleinT = GetConstant<float>("TTC.Brand.KleinT", 3600);
		public readonly float BlustijdMinimaalT = GetConstant<float>("TTC.Brand.BlustijdMinimaalT", 1800);
		public readonly float BrandNihilT = GetConstant<float>("TTC.Brand.NihilT", 900);

		//PDomino
		public readonly float PDomino = GetConstant<float>("TTC.PDomino", 0.01f);
		//Tuitstroming
		public readonly float TUitstroming = GetConstant<float>("TTC.TUitstroming", 20);
		//VrijePlasdikte
		public readonly float VrijePlasDikte = GetConstant<float>("TTC.VrijePlasDikte", 0.025f);

		/// <summary>
		/// Only records whose Type equals one of six TTC strings exactly are used. The switch
		/// compares case-sensitively and has no default, so every other type, TVC ones included, is
		/// skipped. Cells that no record reaches stay 0.0.
		/// </summary>
		public TTCConstant()
		{
			// Each instance opens its own ProteusEntities context, while the storage classes
			// further down read through DataProvider.ProteusEntities.
			var dbContext = new ProteusEntities();
			// ToList loads the entire Frequency table before any filtering, so every constant
			// class pulls all types and filters them in memory.
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach(var fr in frequencyList)
			{
				switch(fr.Type)
				{
					//TTC falen
					case "TTC.Falen":
						// Groups must be 0, 1 or 2 because the table is 3 by 3; any other value
						// throws IndexOutOfRangeException and the constructor fails. When two
						// records share a type and group, the later one in list order overwrites
						// the earlier one.
						index = fr.Groups;
						// Column 0 is minimum, 1 is standard and 2 is maximum, the same in every 3
						// by 3 table here. For example, a TTC.Falen record with Groups 2 and
						// Standard 1e-5 sets freqFalen[2, 1] to 1e-5.
						freqFalen[index, 0] = fr.Minimum;
						freqFalen[index, 1] = fr.Standard;
						freqFalen[index, 2] = fr.Maximum_;
						break;
					//TTC breuk laadarm
					case "TTC.BreukLaadArm":
						index = fr.Groups;
						freqBreukLaadArm[index, 0] = fr.Minimum;
						freqBreukLaadArm[index, 1] = fr.Standard;
						freqBreukLaadArm[index, 2] = fr.Maximum_;
						break;
					//TTC breuk laadslang
					case "TTC.BreukLaadSlang":
						index = fr.Groups;
						freqBreukLaadSlang[index, 0] = fr.Minimum;
						freqBreukLaadSlang[index, 1] = fr.Standard;
						freqBreukLaadSlang[index, 2] = fr.Maximum_;
						break;
					//TTC lek laadarm
					case "TTC.LekLaadArm":
						index = fr.Groups;
						freqLekLaadArm[index, 0] = fr.Minimum;
						freqLekLaadArm[index, 1] = fr.Standard;
						freqLekLaadArm[index, 2] = fr.Maximum_;
						break;
					//TTC lek laadslang
					case "TTC.LekLaadSlang":
						index = fr.Groups;
						freqLekLaadSlang[index, 0] = fr.Minimum;
						freqLekLaadSlang[index, 1] = fr.Standard;
						freqLekLaadSlang[index, 2] = fr.Maximum_;
						break;
					//TTC overvullen
					case "TTC.Overvullen":
						index = fr.Groups;
						freqOvervullen[index, 0] = fr.Minimum;
						freqOvervullen[index, 1] = fr.Standard;
						freqOvervullen[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}
	/// <summary>
	/// Same layout and loading as TTCConstant, but with keys and types prefixed TVC. The
	/// VrijePlasDikte default is 0.01 here, against 0.025 for TTC.
	/// </summary>
	public class TVCConstant : Constant
	{
		//TVC falen
		public readonly double[,] freqFalen = new double[3, 3];
		//TVC breuk laadarm
		public readonly double[,] freqBreukLaadArm = new double[3, 3];
		//TVC breuk laadslang
		public readonly double[,] freqBreukLaadSlang = new double[3, 3];
		//TVC lek laadarm
		public readonly double[,] freqLekLaadArm = new double[3, 3];
		//TVC lek laadslang
		public readonly double[,] freqLekLaadSlang = new double[3, 3];
		//TVC overvullen
		public readonly double[,] freqOvervullen = new double[3, 3];
		//Brand
		public readonly float BrandGrootA = GetConstant<float>("TVC.Brand.GrootA", 2500);
		public readonly float BrandGrootT = GetConstant<float>("TVC.Brand.GrootT", 21600);
		public readonly float BrandMediumA = GetConstant<float>("TVC.Brand.MediumA", 900);
		public readonly float BrandMediumT = GetConstant<float>("TVC.Brand.MediumT", 7200);
		public readonly float BrandKleinA = GetConstant<float>("TVC.Brand.KleinA", 300);
		public readonly float BrandKleinT = GetConstant<float>("TVC.Brand.KleinT", 3600);
		public readonly float BlustijdMinimaalT = GetConstant<float>("TVC.Brand.BlustijdMinimaalT", 1800);
		public readonly float BrandNihilT = GetConstant<float>("TVC.Brand.NihilT", 900);
		//PDomino
		public readonly float PDomino = GetConstant<float>("TVC.PDomino", 0.01f);
		//Tuitstroming
		public readonly float TUitstroming = GetConstant<float>("TVC.TUitstroming", 20);
		//VrijePlasdikte
		public readonly float VrijePlasDikte = GetConstant<float>("TVC.VrijePlasDikte", 0.01f);
		/// <summary>
		/// Only exact TVC type strings fill the tables; the case-sensitive switch ignores all other
		/// records, and unreached cells stay 0.0.
		/// </summary>
		public TVCConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					//TVC falen
					case "TVC.Falen":
						// The same row rule applies: Groups outside 0 to 2 throws, and a later
						// duplicate overwrites an earlier one.
						index = fr.Groups;
						freqFalen[index, 0] = fr.Minimum;
						freqFalen[index, 1] = fr.Standard;
						freqFalen[index, 2] = fr.Maximum_;
						break;
					//TVC breuk laadarm
					case "TVC.BreukLaadArm":
						index = fr.Groups;
						freqBreukLaadArm[index, 0] = fr.Minimum;
						freqBreukLaadArm[index, 1] = fr.Standard;
						freqBreukLaadArm[index, 2] = fr.Maximum_;
						break;
					//TVC breuk laadslang
					case "TVC.BreukLaadSlang":
						index = fr.Groups;
						freqBreukLaadSlang[index, 0] = fr.Minimum;
						freqBreukLaadSlang[index, 1] = fr.Standard;
						freqBreukLaadSlang[index, 2] = fr.Maximum_;
						break;
					//TVC lek laadarm
					case "TVC.LekLaadArm":
						index = fr.Groups;
						freqLekLaadArm[index, 0] = fr.Minimum;
						freqLekLaadArm[index, 1] = fr.Standard;
						freqLekLaadArm[index, 2] = fr.Maximum_;
						break;
					//TVC lek laadslang
					case "TVC.LekLaadSlang":
						index = fr.Groups;
						freqLekLaadSlang[index, 0] = fr.Minimum;
						freqLekLaadSlang[index, 1] = fr.Standard;
						freqLekLaadSlang[index, 2] = fr.Maximum_;
						break;
					//TVC overvullen
					case "TVC.Overvullen":
						index = fr.Groups;
						freqOvervullen[index, 0] = fr.Minimum;
						freqOvervullen[index, 1] = fr.Standard;
						freqOvervullen[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}
	/// <summary>
	/// Four 3 by 3 tables, WWIL, WWIB, WWML and WWMB, plus Brand values under TPEC.Brand keys
	/// stored in lowercase-named fields. The Brand values pair an A and a T value per size, plus a
	/// NihilT value.
	/// </summary>
	public class TPECConstant : Constant
	{
		public readonly double[,] WWIL = new double[3, 3];	//Weerstand tegen interne lekken
		public readonly double[,] WWIB = new double[3, 3];	//Weerstand tegen interne breuk
		public readonly double[,] WWML = new double[3, 3];	//Weerstand tegen mantellekken
		public readonly double[,] WWMB = new double[3, 3];	//Weerstand tegen externe aanrijdingen
		//Brand
		public readonly float bkleina = GetConstant<float>("TPEC.Brand.KleinA", 300);
		public readonly float bkleint = GetConstant<float>("TPEC.Brand.KleinT", 3600);
		public readonly float bmediuma = GetConstant<float>("TPEC.Brand.MediumA", 900);
		public readonly float bmediumt = GetConstant<float>("TPEC.Brand.MediumT", 7200);
		public readonly float bgroota = GetConstant<float>("TPEC.Brand.GrootA", 2500);
		public readonly float bgroott = GetConstant<float>("TPEC.Brand.GrootT", 21600);
		public readonly float bnihilt = GetConstant<float>("TPEC.Brand.NihilT", 900);
		//VrijePlasdikte
		public readonly float VrijePlasDikte = GetConstant<float>("TPEC.VrijePlasDikte", 0.01f);

		/// <summary>
		/// Fills the four tables from four exact TPEC type strings; any other type is skipped.
		/// </summary>
		public TPECConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					// Groups picks the row (0 to 2), and columns 0, 1 and 2 receive minimum,
					// standard and maximum.
					case "TPEC.InternLek":
						index = fr.Groups;
						WWIL[index, 0] = fr.Minimum;
						WWIL[index, 1] = fr.Standard;
						WWIL[index, 2] = fr.Maximum_;
						break;
					case "TPEC.InternBreuk":
						index = fr.Groups;
						WWIB[index, 0] = fr.Minimum;
						WWIB[index, 1] = fr.Standard;
						WWIB[index, 2] = fr.Maximum_;
						break;
					case "TPEC.MantelLek":
						index = fr.Groups;
						WWML[index, 0] = fr.Minimum;
						WWML[index, 1] = fr.Standard;
						WWML[index, 2] = fr.Maximum_;
						break;
					case "TPEC.LekLaadArm":
						index = fr.Groups;
						WWMB[index, 0] = fr.Minimum;
						WWMB[index, 1] = fr.Standard;
						WWMB[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Two 3 by 3 tables, for continuous and instantaneous failure, plus a hole size and four
	/// reaction times. With their defaults the reaction times rise from 120 through 600 and 900 to
	/// 1800.
	/// </summary>
	public class BPVCConstant : Constant
	{
		public readonly double[,] freqContinuFalen = new double[3, 3];
		public readonly double[,] freqInstantaanFalen = new double[3, 3];
		/// <summary>
		/// This is the only BPVC setting read as double; the other BPVC settings are float.
		/// </summary>
		public readonly double gatGrootte = GetConstant<double>("BPVC.GatGrootte", 0.05);
		public readonly float trmin = GetConstant<float>("BPVC.ReaktieTijd.Minimaal", 120);
		public readonly float trmed = GetConstant<float>("BPVC.ReaktieTijd.Mediaan", 600);
		public readonly float trgroot = GetConstant<float>("BPVC.ReaktieTijd.Groot", 900);
		public readonly float trmax = GetConstant<float>("BPVC.ReaktieTijd.Maximaal", 1800);
		public readonly float mkwlt = GetConstant<float>("BPVC.MaximaleKoelWaterLekTijd", 5);
		/// <summary>
		/// Copies BPVC.ContinuFalen and BPVC.InstantaanFalen records into their tables by Groups
		/// row, and ignores every other type.
		/// </summary>
		public BPVCConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					case "BPVC.ContinuFalen":
						index = fr.Groups;
						freqContinuFalen[index, 0] = fr.Minimum;
						freqContinuFalen[index, 1] = fr.Standard;
						freqContinuFalen[index, 2] = fr.Maximum_;
						break;
					case "BPVC.InstantaanFalen":
						index = fr.Groups;
						freqInstantaanFalen[index, 0] = fr.Minimum;
						freqInstantaanFalen[index, 1] = fr.Standard;
						freqInstantaanFalen[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Same shape as BPVCConstant with CPVC keys, but the cooling-water leak time is stored in
	/// MaximaleKoelwaterLektijd instead of mkwlt.
	/// </summary>
	public class CPVCConstant : Constant
	{
		public readonly double[,] freqContinuFalen = new double[3, 3];
		public readonly double[,] freqInstantaanFalen = new double[3, 3];
		public readonly float trmin = GetConstant<float>("CPVC.ReaktieTijd.Minimaal", 120);
		public readonly float trmed = GetConstant<float>("CPVC.ReaktieTijd.Mediaan", 600);
		public readonly float trgroot = GetConstant<float>("CPVC.ReaktieTijd.Groot", 900);
		public readonly float trmax = GetConstant<float>("CPVC.ReaktieTijd.Maximaal", 1800);
		public readonly double gatGrootte = GetConstant<double>("CPVC.GatGrootte", 0.05);
		public readonly float MaximaleKoelwaterLektijd = GetConstant<float>("CPVC.MaximaleKoelWaterLekTijd", 5);
		/// <summary>
		/// Records whose Type is not exactly one of the two CPVC strings are skipped; unreached
		/// cells stay 0.0.
		/// </summary>
		public CPVCConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					case "CPVC.ContinuFalen":
						index = fr.Groups;
						freqContinuFalen[index, 0] = fr.Minimum;
						freqContinuFalen[index, 1] = fr.Standard;
						freqContinuFalen[index, 2] = fr.Maximum_;
						break;
					case "CPVC.InstantaanFalen":
						index = fr.Groups;
						freqInstantaanFalen[index, 0] = fr.Minimum;
						freqInstantaanFalen[index, 1] = fr.Standard;
						freqInstantaanFalen[index, 2] = fr.Maximum_;
						break;
				}
			}

		}
	}

	/// <summary>
	/// Three 3 by 3 tables, three FFactor values and four reaction times. TAC keys are spelled
	/// ReactieTijd, while BPVC and CPVC use ReaktieTijd; each key string is looked up exactly as
	/// written.
	/// </summary>
	public class TACConstant : Constant
	{
		//TAC instantaan falen
		public readonly double[,] freqInstantaanFalen = new double[3, 3];
		//TAC overvullen
		public readonly double[,] freqOvervullen = new double[3, 3];

		public readonly double[,] freqIncorrectAansluiten = new double[3, 3];
		public readonly float ffan = GetConstant<float>("TAC.FFactor.AutomatischeNiveauControl", 0.01f);
		public readonly float ffva = GetConstant<float>("TAC.FFactor.VolledigAutomatisch", 0.005f);
		public readonly float ffvh = GetConstant<float>("TAC.FFactor.VolledigHandBediend", 0.05f);
		public readonly float trmin = GetConstant<float>("TAC.ReactieTijd.Minimaal", 5);
		public readonly float trmed = GetConstant<float>("TAC.ReactieTijd.Mediaan", 10);
		public readonly float trgroot = GetConstant<float>("TAC.ReactieTijd.Groot", 30);
		public readonly float trmax = GetConstant<float>("TAC.ReactieTijd.Maximaal", 60);
		/// <summary>
		/// Fills the three TAC tables from exact type matches, with Groups as the row; a Groups
		/// value outside 0 to 2 throws.
		/// </summary>
		public TACConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					case "TAC.InstantaanFalen":
						index = fr.Groups;
						freqInstantaanFalen[index, 0] = fr.Minimum;
						freqInstantaanFalen[index, 1] = fr.Standard;
						freqInstantaanFalen[index, 2] = fr.Maximum_;
						break;
					case "TAC.Overvullen":
						index = fr.Groups;
						freqOvervullen[index, 0] = fr.Minimum;
						freqOvervullen[index, 1] = fr.Standard;
						freqOvervullen[index, 2] = fr.Maximum_;
						break;
					case "TAC.IncorrectAansluiten":
						index = fr.Groups;
						freqIncorrectAansluiten[index, 0] = fr.Minimum;
						freqIncorrectAansluiten[index, 1] = fr.Standard;
						freqIncorrectAansluiten[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Five 3 by 3 tables, an outflow time for each of the five scenarios and a discharge-on-ship
	/// fraction for four of them, since Overvullen has none. It also holds the
	/// AanvaringGemeerdSchip values, which come as F, V and T triples for small and large outflow
	/// plus an initial F value.
	/// </summary>
	public class TSBCConstant : Constant
	{
		//TSBC breuk arm
		public readonly double[,] freqBreukArm = new double[3, 3];
		//TSBC breuk slang
		public readonly double[,] freqBreukSlang = new double[3, 3];
		//TSBC lek arm
		public readonly double[,] freqLekArm = new double[3, 3];
		//TSBC lek slang
		public readonly double[,] freqLekSlang = new double[3, 3];
		//TSBC Overvullen
		public readonly double[,] freqOvervullen = new double[3, 3];
		//Tuitstroming
		public readonly float tUitBreukArm = GetConstant<float>("TSBC.BreukArm.TUitstroming", 20);
		public readonly float tUitBreukSlang = GetConstant<float>("TSBC.BreukSlang.TUitstroming", 20);
		public readonly float tUitLekArm = GetConstant<float>("TSBC.LekArm.TUitstroming", 20);
		public readonly float tUitLekSlang = GetConstant<float>("TSBC.LekSlang.TUitstroming", 20);
		public readonly float tUitOvervullen = GetConstant<float>("TSBC.Overvullen.TUitstroming", 20);

		//Fraktie lozing op schip
		public readonly float fracLozingOpSchipBreukArm = GetConstant<float>("TSBC.BreukArm.MFractieLozingOpSchip", 0.5f);
		public readonly float fracLozingOpSchipBreukSlang = GetConstant<float>("TSBC.BreukSlang.MFractieLozingOpSchip", 0.5f);
		public readonly float fracLozingOpSchipLekArm = GetConstant<float>("TSBC.LekArm.MFractieLozingOpSchip", 0.5f);
		public readonly float fracLozingOpSchipLekSlang = GetConstant<float>("TSBC.LekSlang.MFractieLozingOpSchip", 0.5f);

		//Aanvaring Gemeerd Schip
		public readonly float agsfinit = GetConstant<float>("TSBC.AanvaringGemeerdSchip.FInitiele", 0.000000000067f);
		public readonly float agsfklein = GetConstant<float>("TSBC.AanvaringGemeerdSchip.FKleineUitstroming", 0.2f);
		public readonly float agsvklein = GetConstant<float>("TSBC.AanvaringGemeerdSchip.VKleineUitstroming", 30);
		public readonly float agstklein = GetConstant<float>("TSBC.AanvaringGemeerdSchip.TKleineUitstroming", 1800);
		public readonly float agsfgroot = GetConstant<float>("TSBC.AanvaringGemeerdSchip.FGroteUitstroming", 0.1f);
		public readonly float agsvgroot = GetConstant<float>("TSBC.AanvaringGemeerdSchip.VGroteUitstroming", 75);
		public readonly float agstgroot = GetConstant<float>("TSBC.AanvaringGemeerdSchip.TGroteUitstroming", 1800);

		/// <summary>
		/// Reads all Frequency records and copies only the five exact TSBC types into their tables.
		/// </summary>
		public TSBCConstant()
		{
			var dbContext = new ProteusEntities();
			List<Frequency> frequencyList = dbContext.Frequency.ToList();
			var index = 0;
			foreach (var fr in frequencyList)
			{
				switch (fr.Type)
				{
					// Each case stores min, standard and max in columns 0 to 2 of the row given by
					// Groups.
					case "TSBC.BreukArm":
						index = fr.Groups;
						freqBreukArm[index, 0] = fr.Minimum;
						freqBreukArm[index, 1] = fr.Standard;
						freqBreukArm[index, 2] = fr.Maximum_;
						break;
					case "TSBC.BreukSlang":
						index = fr.Groups;
						freqBreukSlang[index, 0] = fr.Minimum;
						freqBreukSlang[index, 1] = fr.Standard;
						freqBreukSlang[index, 2] = fr.Maximum_;
						break;
					case "TSBC.LekArm":
						index = fr.Groups;
						freqLekArm[index, 0] = fr.Minimum;
						freqLekArm[index, 1] = fr.Standard;
						freqLekArm[index, 2] = fr.Maximum_;
						break;
					case "TSBC.LekSlang":
						index = fr.Groups;
						freqLekSlang[index, 0] = fr.Minimum;
						freqLekSlang[index, 1] = fr.Standard;
						freqLekSlang[index, 2] = fr.Maximum_;
						break;
					//TSBC overvullen
					case "TSBC.Overvullen":
						index = fr.Groups;
						freqOvervullen[index, 0] = fr.Minimum;
						freqOvervullen[index, 1] = fr.Standard;
						freqOvervullen[index, 2] = fr.Maximum_;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Holds the TOSC frequency matrices, kept in a list indexed by GetIndexByName, together with
	/// two ten-value arrays read from MatrixConstants.
	/// </summary>
	public class StorageSectionConstant : Constant
	{
		/// <summary>
		/// After construction the list holds 11 matrices at positions 0 to 10, and the position is
		/// the index that GetIndexByName returns.
		/// </summary>
		public readonly List<double[,]> Frequenties = new List<double[,]>();
		/// <summary>
		/// Both arrays have length 11 and are filled at positions 1 to 10 only, so position 0 stays
		/// 0.0.
		/// </summary>
		public readonly double[] fractieVerlading = new double[11];
		public readonly double[] uitstroomtijd = new double[11];

		public StorageSectionConstant()
		{
			// Uses the shared DataProvider.ProteusEntities context instead of creating a new one.
			var frequencyList = DataProvider.ProteusEntities.Frequency.ToList();

			// The counter runs 1 to 11 only to add eleven matrices; it is not used as an index.
			for (int i = 1; i <= 11; i++)
			{
				// Each matrix is 4 by 4 and zero-initialised, so column 0 and every cell that no
				// record reaches stay 0.0.
				Frequenties.Add(new double[4, 4]);
			}


			foreach (var fr in frequencyList)
			{
				// The prefix test is case-sensitive. Inside it, GetIndexByName maps the full type
				// name to a list position, and only results of 1 or more are used.
				if (fr.Type.StartsWith("TOSC."))
				{
					var index = GetIndexByName(fr.Type);
					if (index >= 1)
					{
						// Groups picks the row, which the 4 by 4 matrix allows from 0 to 3.
						var rowIndex = fr.Groups;
						{
							// Minimum, standard and maximum go to columns 1, 2 and 3, one column
							// to the right of the 3 by 3 tables. Column 0 is not written.
							Frequenties[index][rowIndex, 1] = fr.Minimum;
							Frequenties[index][rowIndex, 2] = fr.Standard;
							Frequenties[index][rowIndex, 3] = fr.Maximum_;
						}
					}
				}
			}

			// All MatrixConstants rows are loaded, and only names with the TOSC. prefix are
			// considered.
			var matrixConstants = DataProvider.ProteusEntities.MatrixConstants.ToList();
			foreach(var matrix in matrixConstants)
			{
				// The prefix test is case-sensitive, but the name comparisons inside it use
				// ToLower. So "TOSC.UitstroomTijd" matches, while "tosc.uitstroomtijd" fails the
				// prefix test.
				if(matrix.Name.StartsWith("TOSC."))
				{
					if(matrix.Name.ToLower() == "tosc.uitstroomtijd")
					{
						// Value1 to Value10 go to positions 1 to 10. Reading .Value throws
						// InvalidOperationException if any of them is null, and a later row with
						// the same name overwrites earlier values.
						uitstroomtijd[1] = matrix.Value1.Value;
						uitstroomtijd[2] = matrix.Value2.Value;
						uitstroomtijd[3] = matrix.Value3.Value;
						uitstroomtijd[4] = matrix.Value4.Value;
						uitstroomtijd[5] = matrix.Value5.Value;
						uitstroomtijd[6] = matrix.Value6.Value;
						uitstroomtijd[7] = matrix.Value7.Value;
						uitstroomtijd[8] = matrix.Value8.Value;
						uitstroomtijd[9] = matrix.Value9.Value;
						uitstroomtijd[10] = matrix.Value10.Value;
					}
					else if(matrix.Name.ToLower() == "tosc.fractieverlading")
					{
						fractieVerlading[1] = matrix.Value1.Value;
						fractieVerlading[2] = matrix.Value2.Value;
						fractieVerlading[3] = matrix.Value3.Value;
						fractieVerlading[4] = matrix.Value4.Value;
						fractieVerlading[5] = matrix.Value5.Value;
						fractieVerlading[6] = matrix.Value6.Value;
						fractieVerlading[7] = matrix.Value7.Value;
						fractieVerlading[8] = matrix.Value8.Value;
						fractieVerlading[9] = matrix.Value9.Value;
						fractieVerlading[10] = matrix.Value10.Value;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same loading as StorageSectionConstant, with the TSSC prefix for both frequencies and
	/// matrices, plus one fraction read under an Algemeen key.
	/// </summary>
	public class TSSCConstant : Constant
	{

		public readonly List<double[,]> freqFalenVerpakking = new List<double[,]>();
		public readonly double[] fractieVerlading = new double[11];
		public readonly double[] uitstroomtijd = new double[11];
		public readonly float SgPfractieLozingOpSchip = GetConstant<float>("Algemeen.PFractieLozingOpSchip", 0.5f);

		public TSSCConstant()
		{
			var frequencyList = DataProvider.ProteusEntities.Frequency.ToList();

			// Adds eleven zeroed 4 by 4 matrices so that the indices returned by GetIndexByName up
			// to 10 refer to existing entries.
			for (int i = 1; i <= 11; i++)
			{
				freqFalenVerpakking.Add(new double[4, 4]);
			}

			foreach (var fr in frequencyList)
			{
				// Only types that start with TSSC. (case-sensitive) reach GetIndexByName; results
				// below 1 are skipped.
				if (fr.Type.StartsWith("TSSC."))
				{
					var index = GetIndexByName(fr.Type);
					if (index >= 1)
					{
						var rowIndex = fr.Groups;
						{
							// Columns 1 to 3 receive minimum, standard and maximum in the row
							// given by Groups; column 0 stays 0.0.
							freqFalenVerpakking[index][rowIndex, 1] = fr.Minimum;
							freqFalenVerpakking[index][rowIndex, 2] = fr.Standard;
							freqFalenVerpakking[index][rowIndex, 3] = fr.Maximum_;
						}
					}
				}
			}

			var matrixConstants = DataProvider.ProteusEntities.MatrixConstants.ToList();
			foreach (var matrix in matrixConstants)
			{
				if (matrix.Name.StartsWith("TSSC."))
				{
					if (matrix.Name.ToLower() == "tssc.uitstroomtijd")
					{
						// Position 0 is left at 0.0, and any null Value throws when .Value is
						// read.
						uitstroomtijd[1] = matrix.Value1.Value;
						uitstroomtijd[2] = matrix.Value2.Value;
						uitstroomtijd[3] = matrix.Value3.Value;
						uitstroomtijd[4] = matrix.Value4.Value;
						uitstroomtijd[5] = matrix.Value5.Value;
						uitstroomtijd[6] = matrix.Value6.Value;
						uitstroomtijd[7] = matrix.Value7.Value;
						uitstroomtijd[8] = matrix.Value8.Value;
						uitstroomtijd[9] = matrix.Value9.Value;
						uitstroomtijd[10] = matrix.Value10.Value;
					}
					else if (matrix.Name.ToLower() == "tssc.fractieverlading")
					{
						fractieVerlading[1] = matrix.Value1.Value;
						fractieVerlading[2] = matrix.Value2.Value;
						fractieVerlading[3] = matrix.Value3.Value;
						fractieVerlading[4] = matrix.Value4.Value;
						fractieVerlading[5] = matrix.Value5.Value;
						fractieVerlading[6] = matrix.Value6.Value;
						fractieVerlading[7] = matrix.Value7.Value;
						fractieVerlading[8] = matrix.Value8.Value;
						fractieVerlading[9] = matrix.Value9.Value;
						fractieVerlading[10] = matrix.Value10.Value;
					}
				}
			}
		}
	}

	/// <summary>
	/// Holds fire-related settings read in the constructor, a seven-value BO array, a six-value IBF
	/// array and four 11 by 7 float matrices.
	/// </summary>
	public class ParcelStorageConstant : Constant
	{
		public readonly float[] BO = new float[7];
		public readonly float[] IBF = new float[6];
		public readonly float[,] BS_FM = new float[11, 7];
		public readonly float[,] BS_VB = new float[11, 7];
		public readonly float[,] BS_TB = new float[11, 7];
		public readonly float[,] BS_PO = new float[11, 7];
		public readonly float KZB_VB;
		public readonly float KZB_BO;
		public readonly float KZB_GD;
		public readonly float KZB_AD;
		public readonly float KZB_NAD;
		public readonly float KZB_AL;
		public readonly float KZB_NAL;
		public readonly float BOZB;
		public readonly float ZV_pkg;

		/// <summary>
		/// The KZB and BOZB values are assigned in the constructor body instead of in field
		/// initializers. Their keys have no group prefix, unlike those of the other classes.
		/// </summary>
		public ParcelStorageConstant()
		{
			KZB_VB = GetConstant<float>("BrandSnelheid", 0.025f);
			KZB_BO = GetConstant<float>("BuitenOpslag", 0.0f);
			KZB_GD = GetConstant<float>("GeenDeuren", 0.0f);
			KZB_AD = GetConstant<float>("AutomatischeDeuren", 0.98f);
			KZB_NAD = GetConstant<float>("NietAutomatischeDeuren", 0.9f);
			KZB_AL = GetConstant<float>("AutomatischeLuiken", 0.98f);
			KZB_NAL = GetConstant<float>("NietAutomatischeLuiken", 0.0f);
			BOZB = GetConstant<float>("BrandOppervlakZuurstofBeperking", 300f);

			// Loads MatrixConstants once and passes the same list to every GetMatrix call, so the
			// table is read a single time.
			var matrix = DataProvider.ProteusEntities.MatrixConstants.ToList();
			// With columnCount 7 and startIndex 0, Value1 to Value7 fill BO[0] to BO[6].
			GetMatrix("SGOC.BrandOppervlak", matrix, ref BO, 7);
			// With columnCount 5 and startIndex 1, Value1 to Value5 fill IBF[1] to IBF[5], and
			// IBF[0] stays 0.
			GetMatrix("SGOC.InitieleBrandFrequentie", matrix, ref IBF, 5, 1);
			GetMatrix("SGOC.FractieM", matrix, ref BS_FM, 7);
			GetMatrix("SGOC.VBlusWater", matrix, ref BS_VB, 7);
			GetMatrix("SGOC.TBlus", matrix, ref BS_TB, 7);
			GetMatrix("SGOC.POntwikkeling", matrix, ref BS_PO, 7);
}

		/// <summary>
		/// Scans every constant and compares names with ToLower on both sides, so case does not
		/// matter. A match copies Value1 to Value5 into para from startIndex on, and Value6 and
		/// Value7 as well when columnCount is above 5. No match leaves para unchanged, and a later
		/// match overwrites an earlier one.
		/// </summary>
		protected void GetMatrix(string matrixName, List<Database.MatrixConstants> constants, ref float[] para, int columnCount, int startIndex = 0)
		{
			foreach(var c in constants)
			{
				if(c.Name.ToLower() == matrixName.ToLower())
				{
					// Casting a null Value to float throws InvalidOperationException, which stops
					// construction.
					para[0 + startIndex] = (float)c.Value1;
					para[1 + startIndex] = (float)c.Value2;
					para[2 + startIndex] = (float)c.Value3;
					para[3 + startIndex] = (float)c.Value4;
					para[4 + startIndex] = (float)c.Value5;
					// The check is only against 5, so any columnCount above 5 writes exactly seven
					// entries; 6 behaves the same as 7.
					if (columnCount > 5)
					{
						para[5 + startIndex] = (float)c.Value6;
						para[6 + startIndex] = (float)c.Value7;
					}
				}
			}
		}
	}
}
