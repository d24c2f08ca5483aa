using MellaRix.Selection;
using Xunit;

namespace MellaRix.Tests.Tools
{
    public class SelectionToolTests : ToolSceneHost
    {
        [Fact]
        public void Explore()
        {
            LoadModel();
            Assert.NotNull(A);
            Assert.NotNull(B);
            Assert.NotNull(Root);
        }
    }
}
