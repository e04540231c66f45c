using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 005 Melrevio.CZGLib, src/CZG: the older configuration model. The configurator's create and
    /// open dialogs (022) list the configuration types by title and take the chosen type back from
    /// the title, so every type must come back from its own title.
    /// </summary>
    public class CzgModelTests
    {
        [Fact]
        public void EveryConfigTypeComesBackFromItsTitleAndAnUnknownTitleIsNoType()
        {
            var types = Enum.GetValues(typeof(CzgConfigType)).Cast<CzgConfigType>().ToList();
            var titles = types.Select(CzgConfigTypeManager.GetCZGConfigTypeTitle).ToList();

            Assert.Equal(titles.Count, titles.Distinct().Count());
            foreach (var type in types)
                Assert.Equal(type, CzgConfigTypeManager.GetCzgConfigTypeFromTitle(CzgConfigTypeManager.GetCZGConfigTypeTitle(type)));
            Assert.Equal((CzgConfigType)(-1), CzgConfigTypeManager.GetCzgConfigTypeFromTitle("no such type"));
        }
    }
}
