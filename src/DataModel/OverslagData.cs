/*
 * Holds the editable properties of an abstract transshipment unit, each as a PropertyDataStruct
 * with a label, a default text and optional unit and selection lists. The constructor builds these
 * and gets a substance table in StoffenSubData from the subclass's CreateStoffenEditor,
 * summarising its rows in the Stoffen property. showButton gives Stoffen a "..." button. Clicking
 * it opens a fresh editor on that same table, refreshes the summary when the editor is accepted,
 * and then notifies PropertyChangedEvent listeners.
 */
namespace TorvoVo.DataModel {
    using System;
    using System.Windows.Forms;
    using TorvoVo.BaseModel;
    using TorvoVo.subgraphing;
    using TorvoVo.Resources;
    
    [Serializable()]
    public abstract class OverslagData : ProteusUnitData {

        protected abstract IStoffenEditor CreateStoffenEditor();

        public TorvoVo.subgraphing.PropertyDataStruct Oppervlak { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct BlusStof { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct Diameteroverslagverbinding { get; set; }

        public TorvoVo.subgraphing.PropertyDataStruct Stoffen { get; set; }

        public OverslagData() {
            afsluiterBufferen.propertyVisible = false;
            omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData, null, null, null);
            Oppervlak = new PropertyDataStruct("Oppervlak", strings.NoData, "m2", null, APUData.areaUnit);
            BlusStof = new PropertyDataStruct("Blusstof", TBlusStof.bsNietIngevuld.ToString(), null, APUData.BlusstofSelectionItems, null, typeof(TBlusStof));
            Diameteroverslagverbinding = new PropertyDataStruct("Diameter overslagverbinding", strings.NoData, "m", null, APUData.lengthUnit);
            // The table is created only when none exists yet, so an existing StoffenSubData is
            // kept and summarised as is.
            if ((this.StoffenSubData == null)) {
                this.StoffenSubData = this.CreateStoffenEditor().CreateDataSource();
            }
            // The summary shows one less than the row count, so a table with 4 rows reads "Aantal:
            // 3"; bt_Click uses the same formula.
            string value = String.Format("Aantal: {0}", (this.StoffenSubData.Rows.Count - 1));
            Stoffen = new PropertyDataStruct("Stofregister", value, null, null, null);
            this.StofUnitsType = new String[] {
                    "",
                    "",
                    "Weight",
                    "Weight",
                    "Time"};
        }
        
        public void showButton() {
            Button bt = new Button();
            bt.Text = "...";
            bt.Click += bt_Click;
            Stoffen.propertyButton = bt;
            // Read-only, so the summary text changes only through the button's editor.
            Stoffen.propertyReadOnly = true;
        }
        
        private void bt_Click(object sender, EventArgs e) {
            IStoffenEditor editor = this.CreateStoffenEditor();
            editor.SetTitle(("Stoffen " + naam.propertyValue));
            editor.SetDefaultValue(this.StoffenSubData);
            editor.BindDataSource(this.StoffenSubData);
            bool result = editor.ShowEditor();
            if (result) {
                this.Stoffen.propertyValue = "Aantal: " + (this.StoffenSubData.Rows.Count - 1).ToString();
            }
            // Raised whether or not the editor was accepted, with "Stoffen" and this unit as
            // arguments.
            if ((this.PropertyChangedEvent != null)) {
                this.PropertyChangedEvent.Invoke("Stoffen", this);
            }
        }
    }
}
