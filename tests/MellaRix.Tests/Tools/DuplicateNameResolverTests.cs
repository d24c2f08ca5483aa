using CAD2VR.CADImport;
using CAD2VR.DataModel;
using MellaRix.Tools;
using Xunit;

namespace MellaRix.Tests.Tools
{
    /// <summary>The names that a duplicate gets: one more than the highest copy counter among its siblings of the same name.</summary>
    public class DuplicateNameResolverTests : AppHost
    {
        // The factory numbers its items past the ids that the scene's objects hold (UnityObjectManager).
        public DuplicateNameResolverTests() { Load(MellaRix.Player.Scenes.Main, 1); }

        [Theory]
        [InlineData(new[] { "A" }, "A", "A Copy-1")]
        [InlineData(new[] { "A", "A Copy", "A Copy-4", "A Copy-2" }, "A", "A Copy-5")]
        [InlineData(new[] { "A", "A Copy-1" }, "A Copy-1", "A Copy-2")]
        // Another part whose name ends in the same text does not count.
        [InlineData(new[] { "A", "BA Copy-7" }, "A", "A Copy-1")]
        public void TheCopyCounterFollowsTheSiblingsOfTheSameName(string[] siblings, string original, string expected)
        {
            var factory = new SceneFactory();
            int tree = factory.AddAssemblyTree("model.step", new[] { 0f, 0f, 0f, 1f }, ScaleUnit.Meter);
            int root = factory.AddComponent("Root", ComponentType.Assembly, true, tree);
            int originalId = -1;
            foreach (string name in siblings)
            {
                int id = factory.AddComponent(name, ComponentType.Assembly, true, root);
                if (name == original) originalId = id;
            }

            Assert.Equal(expected, new DuplicateNameResolver(factory, " Copy").ResolveName(originalId, root));
        }

        [Fact]
        public void ACopyOfAModelRootCountsAgainstTheRootsOfEveryTree()
        {
            var factory = new SceneFactory();
            foreach (string name in new[] { "Model", "Model Copy-1" })
            {
                factory.AddComponent(name, ComponentType.Assembly, true, factory.AddAssemblyTree("m.step", new[] { 0f, 0f, 0f, 1f }, ScaleUnit.Meter));
            }
            var scene = (CAD2VR.DataModel.Data.InternalScene)factory.GetScene();
            var first = scene.AssemblyTrees[0];

            Assert.Equal("Model Copy-2", new DuplicateNameResolver(factory, " Copy").ResolveName(first.Root.AssemblyID, first.AssemblyID));
        }
    }
}
