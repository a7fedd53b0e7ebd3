using System.Drawing;
using Northwoods.Go;
using TorvoVo.nodes;
using Xunit;

namespace TorvoVo.Tests
{
    public class ResourceIconTests
    {
        public ResourceIconTests()
        {
            TestProgram.Start();
        }

        /// <summary>
        /// A unit's constructor points GoImage at the images resources and names its icon there.
        /// </summary>
        [Fact]
        public void UnitIconLoadsThroughTheDefaultResourceManager()
        {
            var node = new RivierNode();

            Assert.Equal("MR_RIVIER", node.Image.Name);
            Assert.IsAssignableFrom<Image>(GoImage.DefaultResourceManager.GetObject(node.Image.Name));
        }
    }
}
