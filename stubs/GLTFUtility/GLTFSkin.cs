// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: skins (joints and inverse bind
// matrices are read; skinned rendering is not done: skinned meshes show in their bind pose).
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Converters;
using Siccity.GLTFUtility.Importer;

namespace Siccity.GLTFUtility
{
    /// <summary>A skin: joint nodes and their inverse bind matrices.</summary>
    public class GLTFSkin
    {
        [JsonProperty("inverseBindMatrices")] public int? inverseBindMatrices;
        [JsonProperty("joints", Required = Required.Always)] public int[] joints;
        [JsonProperty("skeleton")] public int? skeleton;

        /// <summary>Joints and their inverse bind matrices (column-major, in Unity's axes).</summary>
        public class ImportResult
        {
            public int[] joints;
            public float[][] inverseBindMatrices;
            public int? skeleton;
        }

        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFSkin> skins, GLTFAccessor.ImportTask accessorTask) : base(accessorTask)
            {
                task = CreateTask(() =>
                {
                    int n = skins?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++)
                    {
                        GLTFSkin skin = skins[i];
                        float[][] matrices = skin.inverseBindMatrices.HasValue ? accessorTask.Result[skin.inverseBindMatrices.Value].ReadMatrix4x4() : new float[0][];
                        for (int m = 0; m < matrices.Length; m++) matrices[m] = GLTFHandedness.Matrix(matrices[m]);
                        Result[i] = new ImportResult { joints = skin.joints, inverseBindMatrices = matrices, skeleton = skin.skeleton };
                    }
                });
            }
        }
    }
}
