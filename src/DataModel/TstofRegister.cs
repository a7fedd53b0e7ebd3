/*
 * Holds a named list of substance entries, plus an optional mass of added water, and derives one
 * mixture substance from them. Reading Voorbeeldstof runs the whole calculation again. It logs the
 * attributes of each input, computes mass and volume percentages for every entry and passes the
 * component data with mass fractions to the CalculateMixture function. It then checks the result,
 * copies it into a new TStof and logs the outcome. Register must be called before Voorbeeldstof is
 * read. The mass and volume totals skip entries whose Opslag rounds to -1 and add the water. All
 * output goes to the static CalculationLog.
 */
using TorvoVo.Database;
using TorvoVo.DataUtils;
using System;
using System.Linq;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class Tstofregister : TOIBaseList<TStofstRoomData>
    {
        /// <summary>
        /// Static, so one mixing function serves all registers; while it is null, reading
        /// Voorbeeldstof fails at the mixing step after the log lines have been written.
        /// </summary>
        private static Func<TorvoVo.Database.Components[], double[], TorvoVo.Database.Components> CalculateMixture;

        public static void Register(Func<TorvoVo.Database.Components[], double[], TorvoVo.Database.Components> calculateMixture)
        {
            CalculateMixture = calculateMixture;
        }

        /// <summary>
        /// Not cached: every read appends a full calculation block to CalculationLog.
        /// </summary>
        public TStof Voorbeeldstof => GetVoorbeeldStof();

        /// <summary>
        /// Totals add this value whatever its sign, while the water percentage and log lines are
        /// produced only when it is above zero.
        /// </summary>
        public double AddedWater { get; set; } // Water (in kg)

        /// <summary>
        /// Both totals enumerate the whole list again on every read.
        /// </summary>
        public double TotaalMassa => GetTotaalMassa();
        public double TotaalVolume => GetTotaalVolume();

        /// <summary>
        /// Builds a water entry used only for logging its attributes; it is never added to the list
        /// or passed to the mixing function.
        /// </summary>
        private TStofstRoomData CreateWaterStofstRoomData()
        {
            var water = new TStof
            {
                ComponentName = "Water (toegevoegd)",
                Dichtheid = Constant.ro_water,  // kg/m³
                Vlampunt = "N/A",
                Oplosbaarheid = 1000,
                LC50Vis = 10000,
                EC50Daphnia = 10000,
                IC50Alg = 10000,
                IC50Bact = 10000,
                BZV = 0,
                Dampdruk = 1,
                Molmassa = 18      // g/mol for water
            };

            return new TStofstRoomData()
            {
                stof = water,
                Opslag = AddedWater,
                vullingsGraad = 1.0,
                tijdfractie = 1.0
            };
        }

        /// <summary>
        /// Reached through Voorbeeldstof with no arguments, so the names passed on to
        /// CheckMixingResult are "onbekend" on that path.
        /// </summary>
        private TStof GetVoorbeeldStof(string unitNaam = "onbekend", string unitIdentificatie = "onbekend")
        {
            var result = new TStof
            {
                Kenmerk = TAlgKenmerk.akCalc,  // Set mixing calculation marker
                Massa = TotaalMassa            // Set to total weight
            };

            // Log the attributes of every stof in the mixture
            LogMainStofAttributes();

            // Write formulas into the log
            LogFormulas();

            // These sums feed only the log; the mixing function gets just the component array and
            // the fractions.
            double sumLm = 0;
            double sumLv = 0;
            // Both arrays have one slot per list entry, including entries the totals leave out
            // because their Opslag rounds to -1.
            double[] percentList = new double[Count];
            Components[] componentList = new Components[Count];

            // Process each stof
            HandleStoffen(percentList, componentList, ref sumLm, ref sumLv);

            // Handle addition of water (if present)
            HandleAddedWater(ref sumLm, ref sumLv);

            // Log sums and totals
            LogSummary(sumLm, sumLv);

            // Log the summed masses and volumes
            LogSums();

            // Example: two entries of 30 kg and 70 kg with no water give fractions 0.3 and 0.7;
            // with 100 kg of water added, the total is 200 kg, so the fractions become 0.15 and
            // 0.35, and water has no slot of its own.
            var componentResult = CalculateMixture(componentList, percentList);
            APUData.CheckMixingResult(componentResult, unitNaam, unitIdentificatie);
            APUData.BindValueFromComponentToStof(componentResult, result);
            // Set again after binding, so these values win over anything the binding step wrote
            // into result.
            result.Kenmerk = TAlgKenmerk.akCalc;  // Set mixing calculation marker
            result.Massa = TotaalMassa;           // Set to total weight

            // Log results of mixing calculation
            LogMixtureProperties(result);

            return result;
        }

        private static void LogFormulas()
        {
            CalculationLog.Add("--- Massa- en volumepercentages (lm en lv) ---");
            CalculationLog.Add("Formule: lm = (Massa_Stof / Massa_totaal) * 100%");
            CalculationLog.Add("Formule: lv = (Volume_Stof / Volume_totaal) * 100%");
        }

        // Process each stof and accumulate sum of lm/lv
        private void HandleStoffen(double[] percentList, Components[] componentList, ref double sumLm, ref double sumLv)
        {
            // Each pass reads TotaalMassa and TotaalVolume, which sum the whole list again, so the
            // work grows with the square of Count.
            for (int i = 0; i < Count; i++)
            {
                TStofstRoomData ss = this[i];

                // Map stof properties
                var component = new TorvoVo.Database.Components();
                APUData.BindValueFromStofToComponent(ss.stof, component);
                componentList[i] = component;

                // Calculate percentages for each stof
                double lm = 100 * ss.Mass() / TotaalMassa;
                double lv = 100 * ss.Volume() / TotaalVolume;

                // Stored as a fraction between 0 and 1, unlike lm, which is scaled by 100 for the
                // log.
                percentList[i] = ss.Mass() / TotaalMassa;
                sumLm += lm;
                sumLv += lv;

                // Log per-stof data
                LogStofData(ss, i, lm, lv);
            }
        }

        // Handle added water in calculation
        private void HandleAddedWater(ref double sumLm, ref double sumLv)
        {
            if (AddedWater > 0)
            {
                // The volume comes from the mass divided by the water density, the same conversion
                // GetTotaalVolume uses, so the water share matches the totals.
                double waterVolume = AddedWater / Constant.ro_water; // Convert kg to m³
                double waterLm = 100 * AddedWater / TotaalMassa;
                double waterLv = 100 * waterVolume / TotaalVolume;

                sumLm += waterLm;
                sumLv += waterLv;

                // Log the added water data to the calculation log
                LogAddedWater(waterVolume, waterLm, waterLv);
            }
        }

        private void LogMainStofAttributes()
        {
            CalculationLog.Add("=== Start Mengsel Berekening ===");
            CalculationLog.Add($"Aantal stoffen in mengsel: {Count}");

            if (AddedWater > 0)
            {
                CalculationLog.Add($"Toegevoegd water: {AddedWater} kg");
            }

            CalculationLog.Add("--- Attributen van aanwezige stoffen ---");

            // Loop through each stof and log its properties
            for (int i = 0; i < Count; i++)
            {
                TStofstRoomData ss = this[i];
                LogStofAttributes(ss, i + 1);
            }

            // Log attributes for added water separately (if present)
            if (AddedWater > 0)
            {
                // Water is logged as the next number after the last list entry.
                TStofstRoomData water = CreateWaterStofstRoomData();
                LogStofAttributes(water, Count + 1);
            }
        }

        // Logging summary data
        private void LogSummary(double sumLm, double sumLv)
        {
            CalculationLog.Add("--- Gesommeerde percentages ---");
            CalculationLog.Add($"Som massapercentages (lm): {sumLm}%");
            CalculationLog.Add($"Som volumepercentages (lv): {sumLv}%");

            // Log volumes per stof into CalculationLog
            CalculationLog.Add("--- Volumes per stof ---");

            // Connected stoffen
            for (int i = 0; i < Count; i++)
            {
                TStofstRoomData ss = this[i];
                CalculationLog.Add($"Stof {i + 1} ({ss.stof.ComponentName}): Massa = {ss.Mass()} kg, Volume = {ss.Volume()} m³");
            }

            // Water stof if present
            if (AddedWater > 0)
            {
                // Recomputed here rather than passed in, so it repeats the conversion in
                // HandleAddedWater.
                double waterVolume = AddedWater / Constant.ro_water; // Convert kg to m³
                CalculationLog.Add($"Stof {Count + 1} (Water (toegevoegd)): Massa = {AddedWater} kg, Volume = {waterVolume} m³");
            }

            // Log the final totals
            CalculationLog.Add($"--- Totalen resulterende mengsel ---");
            CalculationLog.Add($"Totale massa: {TotaalMassa} kg");
            CalculationLog.Add($"Totaal volume: {TotaalVolume} m³");
        }

        // Logging final result properties
        private static void LogMixtureProperties(TStof result)
        {
            CalculationLog.Add("--- Resulterende mengsel eigenschappen ---");
            CalculationLog.Add($"Dichtheid: {result.Dichtheid} kg/m³");
            CalculationLog.Add($"LC50Vis: {result.LC50Vis} kg/m³");
            CalculationLog.Add($"EC50Daphnia: {result.EC50Daphnia} kg/m³");
            CalculationLog.Add($"IC50Alg: {result.IC50Alg} kg/m³");
            CalculationLog.Add($"IC50Bact: {result.IC50Bact} kg/m³");
            CalculationLog.Add($"BZV: {result.BZV}");
            CalculationLog.Add($"Oplosbaarheid: {result.Oplosbaarheid} kg/m³");
            CalculationLog.Add($"Dampdruk: {result.Dampdruk}");
            CalculationLog.Add($"Molmassa: {result.Molmassa}");
        }

        // Log the total mass and volume of the mixture
        private void LogSums()
        {
            CalculationLog.Add($"Som ingevoerde gemiddelde massa's: {TotaalMassa} kg");
            CalculationLog.Add($"Som ingevoerde volumes: {TotaalVolume} m³");
            CalculationLog.Add("=== Einde Mengsel Berekening ===");
        }

        // Logging stof data
        private static void LogStofData(TStofstRoomData ss, int i, double lm, double lv)
        {
            CalculationLog.Add($"Stof {i + 1}: {ss.stof.ComponentName}");
            CalculationLog.Add($"Ingevoerde gemiddelde massa: {ss.Mass()} kg");
            CalculationLog.Add($"Berekend volume: {ss.Volume()} m³");
            CalculationLog.Add($"Massapercentage (lm): {lm}%");
            CalculationLog.Add($"Volumepercentage (lv): {lv}%");
        }

        // Function for logging added water
        private void LogAddedWater(double waterVolume, double waterLm, double waterLv)
        {
            CalculationLog.Add($"Stof {Count + 1}: Water (toegevoegd)");
            CalculationLog.Add($"Ingevoerde gemiddelde massa: {AddedWater} kg");
            CalculationLog.Add($"Berekend volume: {waterVolume} m³");
            CalculationLog.Add($"Massapercentage (lm): {waterLm}%");
            CalculationLog.Add($"Volumepercentage (lv): {waterLv}%");
        }

        // Logging the stof attributes
        private void LogStofAttributes(TStofstRoomData ss, int index)
        {
            TStof stof = ss.stof;
            CalculationLog.Add($"Stof {index}: {stof.ComponentName}");
            CalculationLog.Add($"Opslag (gemiddelde massa invoer): {ss.Opslag} kg");
            CalculationLog.Add($"Vullingsgraad: {ss.vullingsGraad}");
            CalculationLog.Add($"Tijdfractie: {ss.tijdfractie}");
            CalculationLog.Add($"Dichtheid: {stof.Dichtheid} kg/m³");
            // A null flash point is written as "N/A".
            CalculationLog.Add($"Vlampunt: {stof.Vlampunt ?? "N/A"}");
            CalculationLog.Add($"Oplosbaarheid: {stof.Oplosbaarheid} kg/m³");
            CalculationLog.Add($"LC50Vis: {stof.LC50Vis} kg/m³");
            CalculationLog.Add($"EC50Daphnia: {stof.EC50Daphnia} kg/m³");
            CalculationLog.Add($"IC50Alg: {stof.IC50Alg} kg/m³");
            CalculationLog.Add($"IC50Bact: {stof.IC50Bact} kg/m³");
            CalculationLog.Add($"BZV: {stof.BZV}");
            CalculationLog.Add($"Dampdruk: {stof.Dampdruk}");
            CalculationLog.Add($"Molmassa: {stof.Molmassa}");
            CalculationLog.Add($"Oploskenmerk: {stof.oploskenmerk}");
        }

        private double GetTotaalMassa()
        {
            // Math.Round uses banker's rounding, so only Opslag values strictly between -1.5 and
            // -0.5 are left out; for example, -0.8 and -1 are excluded, while -1.5 rounds to -2
            // and stays in.
            return this
                .Where(ss => Math.Round(ss.Opslag) != -1) // Filter out stoffen with "opslag" being -1
                .Sum(ss => ss.Mass())
                + AddedWater;
        }

        private double GetTotaalVolume()
        {
            // Uses the same filter as GetTotaalMassa, so the mass and volume totals cover the same
            // entries.
            return this
                .Where(ss => Math.Round(ss.Opslag) != -1) // Filter out stoffen with "opslag" being -1
                .Sum(ss => ss.Volume())
                + (AddedWater / Constant.ro_water); //conversion from mass to volume
        }
    }
}
