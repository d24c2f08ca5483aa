// Stand-in for the GPU Improved Perlin Noise asset (namespace ImprovedPerlinNoise; not rebuilt):
// builds the seeded permutation and gradient lookup textures that its shaders read.
using UnityEngine;

namespace ImprovedPerlinNoise
{
    /// <summary>Lookup textures for improved Perlin noise, from a seed.</summary>
    public class GPUPerlinNoise
    {
        private static readonly int[,] Gradients =
        {
            { 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
            { 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
            { 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 },
        };

        private readonly int[] _perm = new int[256];

        public Texture2D PermutationTable2D { get; private set; }

        public Texture2D Gradient3D { get; private set; }

        public GPUPerlinNoise(int seed)
        {
            for (int i = 0; i < 256; i++)
            {
                _perm[i] = i;
            }
            System.Random random = new System.Random(seed);
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                (_perm[i], _perm[j]) = (_perm[j], _perm[i]);
            }
        }

        /// <summary>Builds the 256x256 permutation table and the 12-entry gradient texture.</summary>
        public void LoadResourcesFor3DNoise()
        {
            PermutationTable2D = new Texture2D(256, 256);
            for (int x = 0; x < 256; x++)
            {
                for (int y = 0; y < 256; y++)
                {
                    int a = _perm[x] + y;
                    int b = _perm[(x + 1) & 255] + y;
                    PermutationTable2D.SetPixel(x, y, new Color(_perm[a & 255] / 255f, _perm[(a + 1) & 255] / 255f,
                        _perm[b & 255] / 255f, _perm[(b + 1) & 255] / 255f));
                }
            }
            PermutationTable2D.Apply();

            Gradient3D = new Texture2D(12, 1);
            for (int i = 0; i < 12; i++)
            {
                Gradient3D.SetPixel(i, 0, new Color((Gradients[i, 0] + 1) * 0.5f, (Gradients[i, 1] + 1) * 0.5f,
                    (Gradients[i, 2] + 1) * 0.5f, 1f));
            }
            Gradient3D.Apply();
        }
    }
}
