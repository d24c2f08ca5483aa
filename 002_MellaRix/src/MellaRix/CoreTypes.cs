/*
 * Defines the shared contracts between importers, exporters, scene data and runtime objects. An
 * importer is initialized with a MonoBehaviour owner and started on a path. It then reports
 * through its callbacks either an ISceneReader or an exception, and exporters follow the same
 * pattern. Scene data is reached through ISceneReader by integer ids, and ISceneFactory extends it
 * with methods that add items and return ints. IPostImporter runs once the scene objects exist and
 * calls back when it is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CAD2VR.CADImport;
using CAD2VR.DataModel.Data.Rendered;
using UnityEngine;

namespace MellaRix
{
    public enum Chirality
    {
        Left = 0,
        Right = 1
    }

    /// <summary>
    /// Call Initialize before StartExport. Both result callbacks pass the exporter itself, so one
    /// handler can serve several exporters.
    /// </summary>
    public interface I3DExporter
    {
        void Initialize(MonoBehaviour owner, object dataInfo, string path = "");
        void StartExport();
        Action<I3DExporter, string> ExportSuccessful { get; set; }
        Action<I3DExporter, Exception> ExportFailed { get; set; }
        void Abort();
    }

    /// <summary>
    /// ModelImportManager gets one of these per file, together with its success and failure
    /// handlers, and waits until one of them runs.
    /// </summary>
    public interface I3DImporter
    {
        void Initialize(MonoBehaviour owner);
        void StartImport(string path);
        Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        Action<I3DImporter, Exception> ImportFailed { get; set; }
        void Abort();
    }

    public interface IAssemblyTreeScript
    {
        Bounds Bounds { get; }
        List<MeshRenderer> MeshRenderers { get; }
        void RecalculateBounds();
    }

    public interface ICamera
    {
        Camera Camera { get; }
        Camera CreateEffectCamera(string name);
    }

    public interface IData
    {
        int AssemblyID { get; set; }
    }

    public interface IPoolable
    {
        void OnSpawn();
        void OnRecycle();
    }

    /// <summary>
    /// ModelImportManager calls Execute with PostImportFlag.ALL and the number of files in the
    /// environment, and it raises import success only from the callback.
    /// </summary>
    public interface IPostImporter
    {
        void Execute(MonoBehaviour owner, ISceneScript scene, PostImportFlag flags, int fileCount, Action callback);
        void AssemblyTreeExecute(int assemblyID);
        void Clear();
    }

    public interface IRemotePointer
    {
        LayerMask LayerMask { get; }
        Chirality Chirality { get; set; }
        void Activate();
        void Deactivate();
    }

    /// <summary>
    /// Each Add method returns an int, and later calls take ints as parent, node, texture or
    /// LOD-group arguments. Vectors are float arrays and colours are int arrays.
    /// </summary>
    public interface ISceneFactory : ISceneReader
    {
        void MergeScene(IData scene);
        int AddAssemblyTree(string cadFilePath, float[] defaultRotation, ScaleUnit scaleFactor);
        int AddComponent(string name, int componentType, bool isVisible, int parentId);
        int AddComponent(string name, float[] position, float[] rotation, float[] scale, int[] color, int componentType, bool isVisible, int parentId);
        int AddNode(string name, int[] parentComponentId);
        int AddNode(string name, int[] parentComponentId, int parentNodeId);
        int AddMesh(float[][] vertices, int[] tris, float[][] normals, float[][] uvs, int[] color, int textureId, bool isSolid, int parentLODGroupId);
        int AddLight(int parentAssemblyID, LightType type, float[] position, float[] rotation, int[] color, float intensity, float spotAngle, float radius);
        int AddTexture(int width, int height, int[][] colors, float[] scale, float[] offset);
        int AddLODGroup(int internalNodeId);
        int AddPolyline(float[][] points, float lineWeight, int lodGroupId, int[] color);
        void AddText(string text, int[] color, float height, int justification, float[] rotation, string font, int fontStyle, float[] location, float[] boundsCenter, float[] boundsSize, int anchorType, int internalNodeId);
        int AddTexture(int width, int height, byte[] fileData, int fileType, float[] scale, float[] offset);
        InternalTexture GetTexture(int textureID);
        void RemoveEmptyCatalogChildren(int startID);
    }

    /// <summary>
    /// ModelImportManager reads ComponentCount to reject an empty scene and to set the progress
    /// total. It visits every item with DoInAssemblyCoroutine, whose action receives two IData
    /// values that it uses as item and parent.
    /// </summary>
    public interface ISceneReader
    {
        int ComponentCount { get; }
        IData GetScene();
        T GetById<T>(int id) where T : IData;
        IData GetById(int id);
        void DoInPart(int componentAssemblyID, Action<IData, IData, IData> action);
        IEnumerator DoInPartCoroutine(int componentAssemblyID, Action<IData, IData> action);
        void DoInAssembly(Action<IData, IData> action);
        IEnumerator DoInAssemblyCoroutine(Action<IData, IData> action);
        Dictionary<int, IData> GetDataMap();
    }

    public interface ISceneScript
    {
        List<IAssemblyTreeScript> Assemblies { get; }
    }

    /// <summary>
    /// Each call names its requester, so a suspension can be begun and ended per requester.
    /// </summary>
    public interface ISuspendable
    {
        void BeginSuspension(object requester);
        void EndSuspension(object requester);
    }

    public interface ISynchronizable
    {
        void Synchronize(int actorNumber);
    }

    /// <summary>
    /// TRANSFORM to AUDIO_ANNOTATION are the single bits 2 to 16 and can be OR-combined, for
    /// example 2 | 8 = 10. ALL is the separate bit 1, not their union, and the enum carries no
    /// Flags attribute.
    /// </summary>
    public enum PostImportFlag
    {
        NOTHING = 0,
        ALL = 1,
        TRANSFORM = 2,
        ENABLE_DISABLE = 4,
        COLOR_ANNOTATION = 8,
        AUDIO_ANNOTATION = 16
    }

    /// <summary>
    /// Unknown at -1, Windows at 999 and None at 1000 sit outside the 0 to 5 device range.
    /// </summary>
    public enum XRPlatform
    {
        Unknown = -1,
        Meta = 0,
        WindowsMixedReality = 1,
        OpenVR = 2,
        Pico = 3,
        Vive = 4,
        PCVR = 5,
        Windows = 999,
        None = 1000
    }
}
