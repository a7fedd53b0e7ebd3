/*
 * Tests unit data edited through a ProteusPropertyBrowser on a shown form, which Show wires to the
 * data's validating, validated and selection handlers. Each property appears as a one-row grid
 * found by its caption, with the unit in column 1 and the value in column 2. TestUi's Edit, Type
 * and Choose work those cells as a user would. The constructor runs the program's start steps, so
 * the template database and default values are loaded.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using Xunit;
using static TorvoVo.Tests.TestUi;

namespace TorvoVo.Tests
{
    /// <summary>
    /// A unit's data shown and edited in the property browser, joined as MainForm joins them
    /// (SetUnitProperties), with the template database behind the unit lists.
    /// </summary>
    public class PropertyBrowserTests
    {
        public PropertyBrowserTests()
        {
            TestProgram.Start();
        }

        [Fact]
        public void AValueInAnotherUnitIsStoredAndReadInTheStandardUnit()
        {
            var sloot = new SlootData();
            var grid = sloot.getDataGridViewByName(Show(sloot).myGrids, "Lengte");

            // After switching to km the value reads 0.5, so the stored number is rewritten in the
            // new unit.
            Choose(grid, 1, LengthUnitEnum.km);
            Assert.Equal(LengthUnitEnum.km, sloot.lengte.propertyUnit);
            // 0.5.ToString() uses the current culture's decimal separator, as the stored text
            // does.
            Assert.Equal(0.5.ToString(), sloot.lengte.propertyValue);

            // Stored as the unit data's validating handler rewrites the number.
            Assert.True(Type(grid, "2e0"));
            Assert.Equal("2", sloot.lengte.propertyValue);
            Assert.Equal(2000, sloot.lengte.ToDouble(), 6);
        }

        [Fact]
        public void AnInvalidEntryIsRefusedWithTheUnitDataMessage()
        {
            var sloot = new SlootData();
            var grid = sloot.getDataGridViewByName(Show(sloot).myGrids, "Breedte");
            string message = null;
            // The refusal shows a modal message; this timer reads its text and closes it, so
            // EndEdit can return.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    message = DialogText(dialog);
                    dialog.Close();
                }
            };
            timer.Start();

            // The refused entry leaves the default value 3 in place.
            Assert.False(Type(grid, "drie"));
            timer.Dispose();
            Assert.Equal("3", sloot.breedte.propertyValue);
            // The expected text comes from the GeneralForm resources in the data model's assembly,
            // so it matches the current culture.
            Assert.Contains(new ResourceManager("TorvoVo.Resources.GeneralForm", typeof(APUData).Assembly).GetString("MSG_InvalidInput"), message);
        }

        [Fact]
        public void ASelectionListShowsTheEnumDescriptions()
        {
            var rivier = new RivierData();
            var grid = rivier.getDataGridViewByName(Show(rivier).myGrids, "Haven aanwezig");
            // Column 2 holds the value; for a selection it is a combo cell listing the
            // descriptions.
            var cell = (DataGridViewComboBoxCell)grid.Rows[0].Cells[2];
            Assert.Equal(new[] { "Nee", "Ja" }, cell.Items.Cast<string>());
            Assert.Equal("Nee", cell.FormattedValue);

            Choose(grid, 2, "Ja");
            // The stored value is the enum member's name, while the description is what is shown.
            Assert.Equal(TTrueFalse.True.ToString(), rivier.haven.propertyValue);
            Assert.Equal("Ja", rivier.haven.PropertyValueDescription);
        }

        [Fact]
        public void UnitDataWithAButtonIsCopiedWithoutIt()
        {
            var sloot = new SlootData();
            sloot.breedte.propertyButton = new Button();
            // The deep copy keeps the value but leaves the button null.
            var copy = DataUtil.DeepCopy<APUData>(sloot) as SlootData;
            Assert.Equal("3", copy.breedte.propertyValue);
            Assert.Null(copy.breedte.propertyButton);
        }

        private static ProteusPropertyBrowser Show(APUData data)
        {
            var form = new Form();
            var browser = new ProteusPropertyBrowser { Dock = DockStyle.Fill };
            form.Controls.Add(browser);
            // Shown, so the grid controls exist and can take focus and edits.
            form.Show();
            browser.SelectedObject = data;
            browser.validating += data.PropertyValueValidating;
            browser.validated += data.PropertyValueValidated;
            browser.UnitSelectedIndexChanged += data.UnitSelectedIndexChanged;
            browser.PropertySelectedIndexChanged += data.PropertySelectedIndexChanged;
            return browser;
        }
    }
}
