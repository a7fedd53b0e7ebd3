/*
 * Checks that EnumHelper turns the TAfsluiterSet enum into selection lists with descriptions as
 * values, keyed either by the member's number or by its name. It also checks that the string Parse
 * extension returns the matching member, or the given default when the text matches nothing or is
 * null.
 */
using System.Collections.Generic;
using TorvoVo.DataModel;
using Xunit;

namespace TorvoVo.Tests
{
    public class EnumHelperTests
    {
        [Fact]
        public void SelectionListsMapEnumValuesToTheirDescriptions()
        {
            var byValue = new Dictionary<string, string>();
            EnumHelper.FetchDictionaryWithInt(typeof(TAfsluiterSet), byValue);
            Assert.Equal("Handbediend (gesloten)", byValue["2"]);
            // The count pins the list to exactly six entries.
            Assert.Equal(6, byValue.Count);

            var byName = new Dictionary<string, string>();
            EnumHelper.FetchDictionary(typeof(TAfsluiterSet), byName);
            Assert.Equal("Automatisch", byName["AutoAfsluiter"]);

            Assert.Equal("Afvoer zonder afsluiter", EnumHelper.GetEnumDescriptionByValue(typeof(TAfsluiterSet), "AfvoerOpen"));
        }

        [Fact]
        public void ParseFallsBackToTheDefaultOnUnknownText()
        {
            // Lower-case text still finds the member, so the match ignores case.
            Assert.Equal(TAfsluiterSet.GeenAfvoer, "geenafvoer".Parse(TAfsluiterSet.NietIngevuld));
            Assert.Equal(TAfsluiterSet.NietIngevuld, "onbekend".Parse(TAfsluiterSet.NietIngevuld));
            // A null string goes into the extension method without throwing and yields the
            // default.
            Assert.Equal(TAfsluiterSet.NietIngevuld, ((string)null).Parse(TAfsluiterSet.NietIngevuld));
        }
    }
}
