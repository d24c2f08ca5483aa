// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: accessors (typed, possibly strided,
// normalised or sparse arrays in buffer views). Values come out as stored (glTF axes); the mesh, node and skin
// steps convert them to Unity's axes.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>glTF component types (the GL enum values).</summary>
    public enum GLType
    {
        BYTE = 5120,
        UNSIGNED_BYTE = 5121,
        SHORT = 5122,
        UNSIGNED_SHORT = 5123,
        UNSIGNED_INT = 5125,
        FLOAT = 5126
    }

    /// <summary>A typed view of a buffer view: <c>count</c> elements of <c>type</c> (SCALAR, VEC2..4,
    /// MAT2..4), each made of components of <c>componentType</c>.</summary>
    public class GLTFAccessor
    {
        [JsonProperty("bufferView")] public int? bufferView;
        [JsonProperty("byteOffset")] public int byteOffset;
        [JsonProperty("componentType", Required = Required.Always)] public GLType componentType;
        [JsonProperty("normalized")] public bool normalized;
        [JsonProperty("count", Required = Required.Always)] public int count;
        [JsonProperty("type", Required = Required.Always)] public string type;
        [JsonProperty("sparse")] public Sparse sparse;

        /// <summary>Elements that replace some of the dense ones (or of zeros without a buffer view).</summary>
        public class Sparse
        {
            [JsonProperty("count", Required = Required.Always)] public int count;
            [JsonProperty("indices", Required = Required.Always)] public Indices indices;
            [JsonProperty("values", Required = Required.Always)] public Values values;

            public class Indices
            {
                [JsonProperty("bufferView", Required = Required.Always)] public int bufferView;
                [JsonProperty("byteOffset")] public int byteOffset;
                [JsonProperty("componentType", Required = Required.Always)] public GLType componentType;
            }

            public class Values
            {
                [JsonProperty("bufferView", Required = Required.Always)] public int bufferView;
                [JsonProperty("byteOffset")] public int byteOffset;
            }
        }

        /// <summary>Number of components of an element of the given accessor type.</summary>
        public static int ComponentCount(string type)
        {
            switch (type)
            {
                case "SCALAR": return 1;
                case "VEC2": return 2;
                case "VEC3": return 3;
                case "VEC4": return 4;
                case "MAT2": return 4;
                case "MAT3": return 9;
                case "MAT4": return 16;
                default: throw new NotSupportedException("Accessor type " + type);
            }
        }

        /// <summary>Size in bytes of one component.</summary>
        public static int ComponentSize(GLType componentType)
        {
            switch (componentType)
            {
                case GLType.BYTE:
                case GLType.UNSIGNED_BYTE: return 1;
                case GLType.SHORT:
                case GLType.UNSIGNED_SHORT: return 2;
                default: return 4;
            }
        }

        /// <summary>A readable accessor: its data source resolved, values decoded on demand.</summary>
        public class ImportResult
        {
            public readonly int count;
            public readonly int components;
            public readonly GLType componentType;
            public readonly bool normalized;
            public readonly string type;
            private readonly byte[] _bytes;
            private readonly int _offset;
            private readonly int _stride;
            private readonly int[] _sparseSlot;
            private readonly byte[] _sparseBytes;
            private readonly int _sparseOffset;

            public ImportResult(GLTFAccessor accessor, GLTFBufferView.ImportResult[] views)
            {
                count = accessor.count;
                type = accessor.type;
                components = ComponentCount(accessor.type);
                componentType = accessor.componentType;
                normalized = accessor.normalized;
                int elementSize = components * ComponentSize(componentType);
                if (accessor.bufferView.HasValue)
                {
                    GLTFBufferView.ImportResult view = views[accessor.bufferView.Value];
                    _bytes = view.bytes;
                    _offset = view.byteOffset + accessor.byteOffset;
                    _stride = view.byteStride.GetValueOrDefault() > 0 ? view.byteStride.Value : elementSize;
                }
                if (accessor.sparse != null)
                {
                    Sparse sparse = accessor.sparse;
                    GLTFBufferView.ImportResult indexView = views[sparse.indices.bufferView];
                    GLTFBufferView.ImportResult valueView = views[sparse.values.bufferView];
                    _sparseSlot = new int[count];
                    for (int i = 0; i < count; i++) _sparseSlot[i] = -1;
                    int indexSize = ComponentSize(sparse.indices.componentType);
                    int indexOffset = indexView.byteOffset + sparse.indices.byteOffset;
                    for (int s = 0; s < sparse.count; s++)
                    {
                        long target = (long)ReadComponent(indexView.bytes, indexOffset + s * indexSize, sparse.indices.componentType, false);
                        if (target >= 0 && target < count) _sparseSlot[target] = s;
                    }
                    _sparseBytes = valueView.bytes;
                    _sparseOffset = valueView.byteOffset + sparse.values.byteOffset;
                }
            }

            /// <summary>Component <paramref name="c"/> of element <paramref name="i"/> (normalised
            /// integers mapped to [0, 1] or [-1, 1]).</summary>
            public double Get(int i, int c)
            {
                int size = ComponentSize(componentType);
                if (_sparseSlot != null && _sparseSlot[i] >= 0)
                {
                    return ReadComponent(_sparseBytes, _sparseOffset + (_sparseSlot[i] * components + c) * size, componentType, normalized);
                }
                if (_bytes == null) return 0.0;
                return ReadComponent(_bytes, _offset + i * _stride + c * size, componentType, normalized);
            }

            /// <summary>The first component of each element as an integer (indices, joints).</summary>
            public int[] ReadInt()
            {
                int[] values = new int[count];
                for (int i = 0; i < count; i++) values[i] = (int)(long)Get(i, 0);
                return values;
            }

            public Vector2[] ReadVec2()
            {
                Vector2[] values = new Vector2[count];
                for (int i = 0; i < count; i++) values[i] = new Vector2((float)Get(i, 0), (float)Get(i, 1));
                return values;
            }

            public Vector3[] ReadVec3()
            {
                Vector3[] values = new Vector3[count];
                for (int i = 0; i < count; i++) values[i] = new Vector3((float)Get(i, 0), (float)Get(i, 1), (float)Get(i, 2));
                return values;
            }

            public Vector4[] ReadVec4()
            {
                Vector4[] values = new Vector4[count];
                for (int i = 0; i < count; i++)
                {
                    values[i] = new Vector4((float)Get(i, 0), (float)Get(i, 1), (float)Get(i, 2), (float)Get(i, 3));
                }
                return values;
            }

            /// <summary>Colours from VEC3 (alpha 1) or VEC4 elements.</summary>
            public Color[] ReadColor()
            {
                Color[] values = new Color[count];
                for (int i = 0; i < count; i++)
                {
                    float a = components > 3 ? (float)Get(i, 3) : 1f;
                    values[i] = new Color((float)Get(i, 0), (float)Get(i, 1), (float)Get(i, 2), a);
                }
                return values;
            }

            /// <summary>MAT4 elements as column-major float[16] arrays.</summary>
            public float[][] ReadMatrix4x4()
            {
                float[][] values = new float[count][];
                for (int i = 0; i < count; i++)
                {
                    values[i] = new float[16];
                    for (int c = 0; c < 16; c++) values[i][c] = (float)Get(i, c);
                }
                return values;
            }

            private static double ReadComponent(byte[] b, int o, GLType t, bool norm)
            {
                switch (t)
                {
                    case GLType.BYTE:
                        return norm ? Math.Max((sbyte)b[o] / 127.0, -1.0) : (sbyte)b[o];
                    case GLType.UNSIGNED_BYTE:
                        return norm ? b[o] / 255.0 : b[o];
                    case GLType.SHORT:
                        short s = BitConverter.ToInt16(b, o);
                        return norm ? Math.Max(s / 32767.0, -1.0) : s;
                    case GLType.UNSIGNED_SHORT:
                        ushort us = BitConverter.ToUInt16(b, o);
                        return norm ? us / 65535.0 : us;
                    case GLType.UNSIGNED_INT:
                        uint ui = BitConverter.ToUInt32(b, o);
                        return norm ? ui / 4294967295.0 : ui;
                    case GLType.FLOAT:
                        return BitConverter.ToSingle(b, o);
                    default:
                        throw new NotSupportedException("Component type " + t);
                }
            }
        }

        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFAccessor> accessors, GLTFBufferView.ImportTask bufferViewTask) : base(bufferViewTask)
            {
                task = CreateTask(() =>
                {
                    int n = accessors?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++) Result[i] = new ImportResult(accessors[i], bufferViewTask.Result);
                });
            }
        }
    }
}
