using IEC61850TreeModel.Enums;
using Melrevio.CZGForms;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>SCL tree pictures of the configurator (031 ImageIndexes).</summary>
    public class CzgFormsIec61850Tests
    {
        [Fact]
        public void Picture_depends_on_the_mandatory_flag_and_missing_types_get_minus_one()
        {
            // The tables build at first use (a repeated key would throw there).
            Assert.Equal(7, ImageIndexes.GetImageIndexByType(Node61850Type.LN, true));
            Assert.Equal(11, ImageIndexes.GetImageIndexByType(Node61850Type.LN, false));
            Assert.Equal(6, ImageIndexes.GetImageIndexByType(Node61850Type.LD));
            Assert.Equal(13, ImageIndexes.GetImageIndexByType(Node61850Type.LD, false));
            // The data set folder is only in the optional table.
            Assert.Equal(0, ImageIndexes.GetImageIndexByType(Node61850Type.DS, false));
            Assert.Equal(-1, ImageIndexes.GetImageIndexByType(Node61850Type.DS, true));
            Assert.Equal(-1, ImageIndexes.GetImageIndexByType(Node61850Type.MMS_IED, true));
        }
    }
}
