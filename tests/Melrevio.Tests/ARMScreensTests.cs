using Melrevio.ARM.ARMGraph;
using Xunit;
using ZGraphFactory2 = Melrevio.ARM.ARMGraph2.ZGraphFactory;

namespace Melrevio.Tests
{
    /// <summary> 011 terminal screens: the calculations behind the hodograph and protection graphs. </summary>
    public class ARMScreensTests
    {
        /// <summary> Hodograph (old terminals): a protection has a Z locus by its 1-based code, asked with the 0-based LZGProtect.Index. </summary>
        [Fact]
        public void HodographPicksZProtectionsByZeroBasedIndex()
        {
            Assert.True(ZGraphFactory.IsZ(ZGraphFactory.Z1Index - 1));
            Assert.True(ZGraphFactory.IsZ(ZGraphFactory.ZLIndex - 1));
            Assert.False(ZGraphFactory.IsZ(ZGraphFactory.ZLIndex));   // code 48: no Z protection
            Assert.False(ZGraphFactory.IsZ(0));
        }

        /// <summary> Hodograph (E3 terminals): a protection has a Z locus by its base name, in any letter case. </summary>
        [Fact]
        public void HodographPicksE3ZProtectionsByBaseName()
        {
            Assert.True(ZGraphFactory2.IsZ("b_3z<_i"));
            Assert.False(ZGraphFactory2.IsZ("B_I>"));
        }

        /// <summary> Workstation window: the tree's image list comes from MainForm's resources with one image per key the designer names. </summary>
        [Fact]
        public void MainFormImageListHoldsAnImageForEveryDesignerKey()
        {
            var manager = new System.Resources.ResourceManager("Melrevio.ARM.MainForm", typeof(Melrevio.ARM.CZGHelper).Assembly);
            using (var imageList = new System.Windows.Forms.ImageList())
            {
                imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)manager.GetObject("imageList.ImageStream");
                Assert.Equal(28, imageList.Images.Count);
                imageList.Images.SetKeyName(27, "on.png");
                Assert.Equal("on.png", imageList.Images.Keys[27]);
            }
        }
    }
}
