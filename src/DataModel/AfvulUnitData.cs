/*
 * Builds the property set of a filling unit and lets the user edit its substance list through an
 * external editor dialog. The editor comes from a static factory that RegisterStoffenEditor must
 * set before the first instance is built while StoffenSubData is still null, because the
 * constructor calls that factory to create the shared data table. The table's row count minus one
 * is shown as the Stoffen value, and showButton adds a "..." button that opens the editor.
 */
using TorvoVo.BaseModel;
using TorvoVo.Model;
using TorvoVo.subgraphing;
using System;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class AfvulUnitData : ProdInstUnitData
    {
        public PropertyDataStruct Diametervuloperning { get; set; }
        public PropertyDataStruct Controle { get; set; }
        public PropertyDataStruct Stoffen { get; set; }
        static Func<IStoffenEditor> CreateStoffenEditor;
        public AfvulUnitData()
        {
            naam = new PropertyDataStruct("Identificatie", "Afvulunit", null, null, null);
            omschrijving = new PropertyDataStruct("Omschrijving", Resources.strings.NoData, null, null, null);
            Diametervuloperning =new PropertyDataStruct("Diameter vulopening", 0.075.ToString(), "m", null, APUData.lengthUnit);
            Controle = new PropertyDataStruct("Controle", TControle.tcNietINgevuld.ToString(), null, APUData.ControleSelectionItems, null, typeof(TControle));
            Stoffen = new PropertyDataStruct("Stoffen", null, null, null, null);
            // The data source is created only once; later instances reuse the existing
            // StoffenSubData.
            if(StoffenSubData == null)
            {
                StoffenSubData = CreateStoffenEditor().CreateDataSource();
            }
            // With four rows in the table this shows "Aantal: 3".
            Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1).ToString();
			StofUnitsType = new string[] { "", "Weight", "" };
		}

        public static void RegisterStoffenEditor(Func<IStoffenEditor> createStoffenEditor)
        {
            CreateStoffenEditor = createStoffenEditor;
        }

        public void showButton()
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Text = "...";
            b.Click += bt_Click;
            Stoffen.propertyButton = b;
            // Read-only means the list can only change through the editor opened by the button.
            Stoffen.propertyReadOnly = true;
        }

        private void bt_Click(object sender, EventArgs e)
        {
            // A new editor is created on each click, but it binds the same StoffenSubData table.
            var frm = CreateStoffenEditor();
            frm.SetDefaultValue(StoffenSubData);
            frm.BindDataSource(StoffenSubData);
            if (frm.ShowEditor())
            {
                // The count is refreshed only when ShowEditor returns true, yet the change event
                // below is raised in either case.
                Stoffen.propertyValue ="Aantal: " + (StoffenSubData.Rows.Count - 1).ToString();
            }
            PropertyChangedEvent?.Invoke("Stoffen", this);
        }
    }
}
