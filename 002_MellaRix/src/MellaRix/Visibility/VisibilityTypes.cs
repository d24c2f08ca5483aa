using System;

namespace MellaRix.Visibility
{
    /// <summary>
    /// A cell of the occlusion culling grid: the camera position divided by the grid size and
    /// rounded. Used as key of the visibility cache and as element of the render queues.
    /// </summary>
    public struct GridCell : IEquatable<GridCell>
    {
        public int x;
        public int y;
        public int z;

        /// <summary>The cell at the origin.</summary>
        public static GridCell Zero => new GridCell(0, 0, 0);

        public GridCell(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool Equals(GridCell other)
        {
            return x == other.x && y == other.y && z == other.z;
        }

        public override bool Equals(object obj)
        {
            return obj is GridCell other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public static bool operator ==(GridCell a, GridCell b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(GridCell a, GridCell b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return $"({x}, {y}, {z})";
        }
    }

    /// <summary>The six view directions rendered from a grid cell.</summary>
    public enum CellType
    {
        forward,
        back,
        left,
        right,
        up,
        down
    }

    /// <summary>
    /// How culled objects are hidden: Default moves them to the "VisibilityCulled" layer (and
    /// visible ones to layer 0); Custom uses the functions set by the caller.
    /// </summary>
    public enum LayerCullMode
    {
        Default,
        Custom
    }

    /// <summary>Edge length in pixels of the visibility textures; Default keeps the platform's size.</summary>
    public enum TextureResolution
    {
        Default = 0,
        Res64 = 64,
        Res128 = 128,
        Res256 = 256,
        Res512 = 512,
        Res1024 = 1024,
        Res2048 = 2048
    }
}
