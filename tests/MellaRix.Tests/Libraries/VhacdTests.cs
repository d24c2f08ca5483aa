/*
 * Feeds a unit cube plus one interior point to VHACD and checks that the decomposition is a single
 * hull equal to the cube, then that Clean empties the hull list.
 */
using System.Linq;
using VHACD_Sharp;
using Xunit;

namespace MellaRix.Tests.Libraries
{
    /// <summary>
    /// VHACDSharp through the native stand-in of VHACD.
    /// </summary>
    public class VhacdTests
    {
        [Fact]
        public void UnitCubeGivesOneHullOfEightPointsAndTwelveTriangles()
        {
            // The cube's corners, one extra point inside, and its 12 triangles.
            float[] points =
            {
                0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 0, 1, 1, 0.5f, 0.5f, 0.5f,
            };
            // Indices reach only 0 to 7, so the ninth point at the centre belongs to no triangle,
            // yet it is still counted in the 9 points passed in.
            uint[] triangles =
            {
                0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4,
                1, 2, 6, 1, 6, 5, 2, 3, 7, 2, 7, 6, 3, 0, 4, 3, 4, 7,
            };

            using var parameters = new Parameters();
            using var vhacd = new VHACD();
            Assert.True(vhacd.Compute(points, 9, triangles, 12, parameters));
            Assert.Equal(1u, vhacd.GetNConvexHulls());

            using (ConvexHull hull = vhacd.GetConvexHull(0))
            {
                // Eight points, all at 0 or 1, and every index 0 to 7 used: the centre point is
                // dropped from the hull.
                Assert.Equal(8u, hull.NPoints);
                Assert.Equal(12u, hull.NTriangles);
                Assert.Equal(1.0, hull.Volume, 6);
                Assert.All(hull.Center, c => Assert.Equal(0.5, c, 6));
                Assert.All(hull.Points, c => Assert.True(c == 0 || c == 1));
                Assert.Equal(Enumerable.Range(0, 8).Select(i => (uint)i), hull.Triangles.Distinct().OrderBy(i => i));
            }
            vhacd.Clean();
            Assert.Equal(0u, vhacd.GetNConvexHulls());
        }
    }
}
