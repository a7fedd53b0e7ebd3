/*
 * Checks that the static Constant tables load from the template copy that DatabaseTestBase
 * prepares. Also checks that the 2D cascade parameters are written to the open project file and
 * read back from it.
 */
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.nodes;
using Xunit;

namespace TorvoVo.Tests
{
    [Collection("Database")]
    public class DatabaseConstantsTests : DatabaseTestBase
    {
        public DatabaseConstantsTests()
        {
            // The base constructor runs first and has already pointed DataDirectory at the fresh
            // copy, so the default ProteusEntities opens that file.
            DataProvider.ProteusEntities = new ProteusEntities();
            DataProvider.FilePath = DataProvider.ProteusEntities.Connection.DataSource;
        }

        [Fact]
        public void TheConstantsLoadFromTheTemplate()
        {
            Assert.Equal(9.81, Constant.GetConstant("Gravity"));
            Assert.Equal(1, Constant.AfsluiterFaalKans[2, 5]);
            Assert.Equal(1, Constant.QuestionnaireFrequency[5, 2]);
            Assert.Equal(0.9, Constant.KansPompAan[1, 2]);
            Assert.Equal(0.00001, Constant.TTC.freqOvervullen[2, 1]);
            Assert.Equal(0.00001, Constant.TSSC.freqFalenVerpakking[10][2, 2]);
            Assert.Equal(10000f, Constant.SGOC.BO[6]);
            Assert.Equal(0.01f, Constant.SGOC.BS_PO[10, 6]);
            Assert.Equal(600, Constant.TOSC.uitstroomtijd[10]);
        }

        [Fact]
        public void CascadeParametersAreStoredInTheProjectFile()
        {
            Mod2DCascade.UpdateMod2dCascadeParameters(300, 40, 30);
            Mod2DCascade.UpdateMod2dCascadeParameters(301, 41, 31);
            // The in-memory values are zeroed before the reload, so 301, 41 and 31 can only come
            // from the file, where the second update replaced the first.
            Constant.UpdateMod2dCascadeParameters(0, 0, 0);

            Mod2DCascade.ReloadMod2dCascadeParameters();

            Assert.Equal(301, Constant.Mod2dCascadeXValue);
            Assert.Equal(41, Constant.Mod2dCascadeYValue);
            Assert.Equal(31, Constant.Mod2dCascadeMinTime);
        }
    }
}
