/*
 * Holds the properties of a storage tank unit and its list of stored substances. The substance
 * table comes from a static editor factory, which must be registered through RegisterStoffenEditor
 * before any instance is constructed. showButton puts a "..." button on the Stoffen property, and
 * clicking it opens the substance editor on that table. The click then refreshes the "Aantal"
 * count and raises PropertyChangedEvent. LiquidLevelAtFillingDegree derives a liquid height from
 * the floor height and the tank height.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class OpslagTankData : RisicoUnitData
    {
        /// <summary>
        /// Static and shared by all tanks; it stays null until RegisterStoffenEditor is called.
        /// </summary>
        private static Func<BaseModel.IStoffenEditor> CreateStoffenEditor;

        public PropertyDataStruct TypeOpslagtank { get; set; }

        public PropertyDataStruct Frequency { get; set; }

        public PropertyDataStruct Volume { get; set; }

        public PropertyDataStruct HoogteVanDeTank { get; set; }

        public PropertyDataStruct HoogteGrondvlak { get; set; }

        public PropertyDataStruct Stoffen { get; set; }

        public PropertyDataStruct DiameterGrootsteAansluiting { get; set; }

        public PropertyDataStruct BrandbeveiligingsSysteem { get; set; }

        public PropertyDataStruct Toezicht { get; set; }

        public PropertyDataStruct Overvulbeveiliging { get; set; }

        public static void RegisterStoffenEditor(Func<BaseModel.IStoffenEditor> createStoffenEditor)
        {
            CreateStoffenEditor = createStoffenEditor;
        }

        public OpslagTankData()
        {
            naam = new PropertyDataStruct("Identificatie", "Opslagtank 1");
            omschrijving = new PropertyDataStruct("Omschrijving", Resources.strings.NoData);
            // Enum-backed choice properties start at their "not filled in" member and take their
            // options from the matching APUData selection list.
            TypeOpslagtank = new PropertyDataStruct("TypeOpslagtank", TOpslagType.otNietIngevuld.ToString(), null, APUData.TypeOpslagtankSelectionItems, null, typeof(TOpslagType));
            Volume = new PropertyDataStruct("Volume", 20.ToString(), "m3", null, APUData.volumeUnit);
            HoogteVanDeTank = new PropertyDataStruct("Hoogte van de tank", Resources.strings.NoData, "m", null, APUData.lengthUnit);
            HoogteGrondvlak = new PropertyDataStruct("Hoogte grondvlak", Resources.strings.NoData, "m", null, APUData.lengthUnit);
            DiameterGrootsteAansluiting = new PropertyDataStruct("Diameter van de grootste aansluiting", Resources.strings.NoData, "m", null, APUData.lengthUnit);
            BrandbeveiligingsSysteem = new PropertyDataStruct("BrandbeveiligingsSysteem", TBrandBeveiligingsSysteem.bbsNietinGevuld.ToString(),
               null, APUData.BrandbeveiligingsSysteemSelectionItems, null, typeof(TBrandBeveiligingsSysteem));
            Toezicht = new PropertyDataStruct("Toezicht", TToezicht.tzNietINgevuld.ToString(), null, APUData.ToezichtSelectionItems, null, typeof(TToezicht));
            Overvulbeveiliging = new PropertyDataStruct("Overvulbeveiliging", TOvervulBeveiliging.obNietIngevuld.ToString(), null, APUData.OvervulbeveiligingSelectionItems, null, typeof(TOvervulBeveiliging));

            Frequency = new PropertyDataStruct("Frequentie", Resources.strings.NoData, "1/jaar", null, APUData.frequencyUnit, false);
            // Built with only a label; its value is set below from the table row count.
            Stoffen = new PropertyDataStruct("Stoffen");

            // The editor factory must already be registered here, or this call throws a
            // NullReferenceException.
            if (StoffenSubData == null)
            {
                StoffenSubData = CreateStoffenEditor().CreateDataSource();
            }

            //minus one, because of the row with the default values
            Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
            StofUnitsType = new string[] { "", "Chance", "Chance" };
        }


        public void showButton()
        {
            Button bt = new Button();
            bt.Text = "...";
            bt.Click += bt_Click;
            Stoffen.propertyButton = bt;

            Stoffen.propertyReadOnly = true;
        }

        void bt_Click(object sender, EventArgs e)
        {
            // A new editor is created on each click, but it is bound to the same StoffenSubData
            // table, so edits persist between clicks.
            var stfEditor = CreateStoffenEditor();
            stfEditor.SetDefaultValue(StoffenSubData);
            stfEditor.BindDataSource(StoffenSubData);

            if (stfEditor.ShowEditor())
            {
                //minus one, because of the row with the default values
                Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
            }
            // Raised even when ShowEditor returns false.
            if (PropertyChangedEvent != null) PropertyChangedEvent("Stoffen", this);
        }

        /// <summary>
        /// Adds the filled part of the tank height to the floor height; for example, with a floor
        /// height of 1.0, a tank height of 4.0 and a filling degree of 0.5, the level is 1.0 + 0.5
        /// * 4.0 = 3.0 m.
        /// </summary>
        public double LiquidLevelAtFillingDegree(double vullingsGraad)
        {
            return HoogteGrondvlak.ToDouble() + vullingsGraad * HoogteVanDeTank.ToDouble();
        }
    }
}
