/*
 * Holds the editable properties of a batch reactor unit, each as a PropertyDataStruct with a
 * label, a default value and, where relevant, a unit and its unit list. The recipe and substance
 * tables come from editor factories that are stored in static fields through
 * RegisterReceptenEditor and RegisterStoffenEditor. Both factories must be registered before the
 * first instance is built, because the constructor calls them. showButton attaches a "..." button
 * to the Recepten property. Clicking it opens the recipe editor on the shared tables, refreshes
 * the recipe count text and raises PropertyChangedEvent.
 */
using System;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class BatchReactorData : ProdInstUnitData, IReactorData
    {
        /// <summary>
        /// Static factory, so every instance shares it; it stays null until RegisterReceptenEditor
        /// runs, and the constructor and bt_Click both call it.
        /// </summary>
        private static Func<BaseModel.IReceptenEditor> CreateReceptenEditor;

        private static Func<BaseModel.IStoffenEditor> CreateStoffenEditor;

        public PropertyDataStruct Volume { get; set; }

        public PropertyDataStruct Hoogte { get; set; }

        public PropertyDataStruct Diameter { get; set; }

        public PropertyDataStruct Brandbeveiligingssysteem { get; set; }

        public PropertyDataStruct Recepten { get; set; }

        public BatchReactorData()
        {
            naam = new PropertyDataStruct("Identificatie", "Batchreactor");
            omschrijving = new PropertyDataStruct("Omschrijving", Resources.strings.NoData);
            Volume = new PropertyDataStruct("Volume", 20.ToString(), "m3", null, APUData.volumeUnit);//nu met default 20 m3
            // Stored as text; double.ToString uses the current culture, so 2.5 may be written with
            // a comma decimal separator.
            Hoogte = new PropertyDataStruct("Hoogte van de tank", (5.0/2.0).ToString(), "m", null, APUData.lengthUnit);
            Diameter = new PropertyDataStruct("Diameter pijp(warmtewisselaar)", (0.075).ToString(), "m", null, APUData.lengthUnit);
            Brandbeveiligingssysteem = new PropertyDataStruct("BrandbeveiligingsSysteem", TBrandBeveiligingsSysteem.bbsNietinGevuld.ToString(),
                null, APUData.BrandbeveiligingsSysteemSelectionItems, null, typeof(TBrandBeveiligingsSysteem));
            
            Recepten = new PropertyDataStruct("Recepten", Resources.strings.NoData);

            // Tables are created only when ReceptenSubData is still null; the substance register
            // is then added under key "1", and both factories must already be registered.
            if (ReceptenSubData == null)
            {
                ReceptenSubData = CreateReceptenEditor().CreateDataSource();

                StofRegisters.Add(new KeyValuePair<string, System.Data.DataTable>("1", CreateStoffenEditor().CreateDataSource()));
            }

            //minus one, because of the row with the default values
            Recepten.propertyValue = "Recepten: " + (ReceptenSubData.Rows.Count - 1);

            ReceptenUnitsType = new string[] { "", "Frequency", "Time", "Chance", "Pressure", "", "" };
            StofUnitsType = new string[] { "", "Weight", "Chance" };
        }

        public static void RegisterStoffenEditor(Func<BaseModel.IStoffenEditor> createStoffenEditor)
        {
            CreateStoffenEditor = createStoffenEditor;
        }
        public static void RegisterReceptenEditor(Func<BaseModel.IReceptenEditor> createReceptenEditor)
        {
            CreateReceptenEditor = createReceptenEditor;
        }

        /// <summary>
        /// Gives the editor the defaults, the recipe table, the substance registers and the tank
        /// volume, in that order, before showing it.
        /// </summary>
        void bt_Click(object sender, EventArgs e)
        {
            var rcpEditor = CreateReceptenEditor();
            rcpEditor.SetDefaultValue(ReceptenSubData);
            rcpEditor.BindDataSource(ReceptenSubData);
            rcpEditor.SetStofenRegisters(StofRegisters);

            // double.Parse uses the current culture and throws FormatException if the standard
            // value is not numeric text.
            rcpEditor.Volume = double.Parse(Volume.propertyStandardValue);

            if (rcpEditor.ShowEditor())
            {
                //minus one, because of the row with the default values
                Recepten.propertyValue = "Recepten: " + (ReceptenSubData.Rows.Count - 1);
            }
            // Raised whether or not the editor returned true, so listeners are told even after a
            // cancelled edit.
            if (PropertyChangedEvent != null) PropertyChangedEvent("Recepten", this);
        }

        public void showButton()
        {
            Button bt = new Button();
            bt.Text = "...";
            bt.Click += bt_Click;
            // The property is made read-only so that the recipe text can be changed only through
            // this button.
            Recepten.propertyButton = bt;

            Recepten.propertyReadOnly = true;
        }
    }
}
