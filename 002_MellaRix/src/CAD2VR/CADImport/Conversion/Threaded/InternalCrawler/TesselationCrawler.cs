/*
 * Worker that turns the body of each VirtualNode into VirtualMesh arrays, and into polylines for
 * DWG input, once per level of detail; a single level with tolerance 0.1 is configured. Setting
 * up, using and ending the tesselation kernel all happen inside one lock on _locker, so only one
 * node tesselates at a time even across threads. Each kernel call also takes ModelImportBase's
 * GlobalLock. Bodies are normally split into shells and tesselated shell by shell. DWG input,
 * bodies without shells and the empty-lump error instead use whole-body tesselation. The results
 * are appended to the node, the component's body counter is decremented, and the node goes on to
 * tree conversion.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Util;
using MellaRix;
using MellaRix.Data.Import;
using static MellaRix.FileFormat;
using LorneNex;
using UnityEngine;
using Util = CAD2VR.CADImport.Util.Util;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler
{
    public class TesselationCrawler : CrawlerAbstract<VirtualNode>
    {
        private readonly object _locker = new object();

        public TesselationCrawler(ICrawlerCallback callbacks, bool suppressThreading = false) : base(callbacks,
            suppressThreading)
        {
            maxThreads = 5;
            State = "N/A";
        }

        protected override void Process(VirtualNode item)
        {
            // One entry per level of detail; each value is the linear tolerance passed to
            // InitTesselation and ToPolyline, and the array length sizes both result arrays.
            double[] lodSettings =
            {
                0.1
            };
            var lodMeshes = new VirtualMesh[lodSettings.Length][];
            var lodPolylines = new VirtualPolyline[lodSettings.Length][];
            // Levels are processed from the last index to the first; with one entry only lod 0
            // runs.
            for (var lod = lodSettings.Length - 1; lod >= 0; lod--)
            {
                State = "Waiting for internal lock";
                // The lock covers init, tesselation and end together, so the tolerance set by one
                // thread's InitTesselation is not replaced by another thread while a body is being
                // tesselated.
                lock (_locker) //lock tesselationkernel
                {
                    State = "locked";
                    ImportTimer.Instance.Watch("Tesselation", () =>
                    {
                        InitTesselation(lodSettings[lod]);
                        try
                        {
                            State = "Tesselating body";
                            lodMeshes[lod] = TesselateBody(item.DtkBody);
                            State = "Getting Polylines";
                            lodPolylines[lod] = ExtractPolylines(item.DtkBody, lodSettings[lod]);
                        }
                        finally
                        {
                            // Runs even when tesselation throws, so the kernel is ended before the
                            // exception leaves Process; an exception from InitTesselation is
                            // raised before this try block.
                            lock (ModelImportBase.Instance.GlobalLock) Dtk_TesselationKernel.EndTesselation();
                        }
                    });
                }
            }

            // Appends one mesh array per level in index order; TreeConversionCrawler makes one LOD
            // group for each entry.
            item.Meshes.AddRange(lodMeshes);
            item.Polylines.AddRange(lodPolylines);
            // The decrement comes before this node is queued; on the last body it also dispatches
            // the component's body-less nodes to conversion.
            item.VirtualComponent.DecrementNumberOfBodies();
            _callbacks.ConvertToInternalTree(item);
            // The state text is reset only by the last running thread.
            if (activeThreads == 1) State = "N/A";
        }

        private VirtualPolyline[] ExtractPolylines(IDtk_Body dtkBody, double tolerance)
        {
            // Polylines are produced only for a present body that has wire geometry while the
            // current format is DWG; every other case gets an empty array.
            if (dtkBody.IsNull() || !dtkBody.HasWire() || ModelImportBase.Instance.CurrentFormat.ID != FormatID.Dwg)
                return new VirtualPolyline[0];
            var curves = dtkBody.GetAllCurves();
            var lines = new VirtualPolyline[curves.Length];
            for (var i = 0; i < curves.Length; i++)
            {
                var line = curves[i].ToPolyline(tolerance);
                var points = line.GetAllPoints();
                var floatPoints = new float[points.Length][];
                // Points are copied in reverse order and scaled by 0.001 with X negated. For
                // example, the last point (1000, 2000, 3000) becomes the first entry (-1, 2, 3).
                for (int j = floatPoints.Length, k = 0; k < j; k++)
                {
                    var values = points[j - 1 - k].GetValues();
                    floatPoints[k] = new[]
                    {
                        -(float) (values[0] * 0.001f),
                        (float) (values[1] * 0.001f),
                        (float) (values[2] * 0.001f)
                    };
                }

                // Colour stays null when the curve has no info; TreeConversionCrawler then falls
                // back to the node's colour.
                int[] color = null;
                var lineWeight = 0.0f;
                var info = line.GetInfo();
                if (!info.IsNull())
                {
                    color = info.GetColor().GetAsArray();
                    // Thickness is converted from millimetres by multiplying by 0.001, so 0.5
                    // becomes 0.0005; negative results are clamped to 0.
                    lineWeight = (float) info.GetCurveThicknessInMM() * 0.001f;
                    if (lineWeight < 0)
                        lineWeight = 0;
                }

                lines[i] = new VirtualPolyline
                {
                    Points = floatPoints,
                    LineWeight = lineWeight,
                    Color = color
                };
            }

            return lines;
        }

        protected static void InitTesselation(double linearTolerance)
        {
            int err;
            lock (ModelImportBase.Instance.GlobalLock)
            {
                err = Dtk_TesselationKernel.InitTesselation("tmp", linearTolerance);
            }

            // A nonzero return code becomes an exception, which ends Process for this node.
            if (err != 0) throw new Exception("Dtk_TesselationKernel failed to start with error code " + err);
        }

        private VirtualMesh[] TesselateBody(IDtk_Body body)
        {
            if (body.IsNull()) return new VirtualMesh[0];

            var meshBuilder = new MeshBuilder();

            // DWG input always takes the whole-body path.
            bool fallback =
                ModelImportBase.Instance.CurrentFormat ==
                Dwg; // Fallback for empty body tesselation
            if (!fallback)
                try
                {
                    State = "Collecting Shells";
                    var shells = CollectShells(body);
                    // A body with no shells at all falls through to whole-body tesselation.
                    fallback = shells.Length == 0;

                    for (var i = 0; i < shells.Length; i++)
                        try
                        {
                            State = "Tesselate shell";
                            var meshes = TesselateShell(shells[i]);
                            State = "Add to MeshBuilder";
                            for (var j = 0; j < meshes.Length; j++) meshBuilder.AddMesh(meshes[j]);
                            // The shell is disposed only after its meshes have been added to the
                            // builder.
                            shells[i].Dispose();
                        }
                        catch (Dtk_Exception dEx)
                        {
                            // Error code 4000 from one shell is swallowed, so only that shell is
                            // skipped; any other kernel error is rethrown to the outer handler.
                            if (dEx.ErrorCode != 4000) throw;
                        }
                }
                catch (Dtk_Exception ex)
                {
                    // Only -100 switches to the fallback; every other code propagates out of
                    // Process.
                    switch (ex.ErrorCode)
                    {
                        case -100: // An empty lump is set
                            fallback = true;
                            break;
                        default:
                            throw;
                    }
                }

            if (fallback)
            {
                IDtk_Tab<IDtk_Mesh> meshes = new Dtk_Tab<IDtk_Mesh>();
                // The two tables are parallel: element j of fallbacks flags mesh j.
                IDtk_Tab<IDtk_Int32> fallbacks = new Dtk_Tab<IDtk_Int32>(); // 1 if type of a mesh is fallback, 0 otherwise

                State = "Fallback tesselate body";
                lock (ModelImportBase.Instance.GlobalLock)
                {
                    Dtk_TesselationKernel.BodyToMeshes(ref body, ref meshes, ref fallbacks);
                }

                for (int i = meshes.GetSize(), j = 0; j < i; j++)
                {
                    var curMesh = meshes.GetElement(j);
                    var curFallback = fallbacks.GetElement(j);
                    if (curMesh.IsNull())
                        Debug.Log("A Mesh is null");
                    else
                    {
                        // A fallback value of 1 is what is passed as the isSolid argument of
                        // ConvertMesh.
                        var vmeshes = ConvertMesh(curMesh, curFallback.GetValue() == 1);
                        for (int k = 0; k < vmeshes.Length; k++)
                        {
                            meshBuilder.AddMesh(vmeshes[k]);
                        }
                    }

                    // Both elements are disposed every time, including when the mesh was null.
                    curFallback.Dispose();
                    curMesh.Dispose();
                }
            }

            State = "MeshBuilder.GetMeshes";
            return meshBuilder.GetMeshes();
        }

        /// <summary>
        /// Walks lumps, then volumes, then shells, and disposes each volume and lump once its
        /// shells are collected. Open shells are appended after the shells of the lumps. The shells
        /// themselves are left for the caller to dispose.
        /// </summary>
        private IDtk_Shell[] CollectShells(IDtk_Body body)
        {
            var shells = new List<IDtk_Shell>();
            for (int lumpCount = body.GetNumLumps(), lumpCounter = 0; lumpCounter < lumpCount; lumpCounter++)
            {
                var dtkLump = body.GetLump(lumpCounter);
                for (int volumeCount = dtkLump.GetNumVolumes(), volumeCounter = 0;
                    volumeCounter < volumeCount;
                    volumeCounter++)
                {
                    var dtkVolume = dtkLump.GetVolume(volumeCounter);
                    for (int shellCount = dtkVolume.GetNumShells(), shellCounter = 0;
                        shellCounter < shellCount;
                        shellCounter++)
                    {
                        var dtkShell = dtkVolume.GetShell(shellCounter);
                        shells.Add(dtkShell);
                    }

                    dtkVolume.Dispose();
                }

                dtkLump.Dispose();
            }

            for (int openShellCount = body.GetNumOpenShells(), openShellCounter = 0;
                openShellCounter < openShellCount;
                openShellCounter++)
            {
                IDtk_Shell dtkShell = new Dtk_Shell();
                body.GetOpenShell(openShellCounter, ref dtkShell);
                shells.Add(dtkShell);
            }

            return shells.ToArray();
        }

        private VirtualMesh[] TesselateShell(IDtk_Shell shell)
        {
            IDtk_Mesh mesh = new Dtk_Mesh();
            IDtk_Int32 fallback = new Dtk_Int32(); // 1 if conversion is fallback, 0 otherwise
            // The kernel call is serialised with other importer calls through GlobalLock.
            lock (ModelImportBase.Instance.GlobalLock)
            {
                Dtk_TesselationKernel.ShellToMesh(ref shell, ref mesh, ref fallback);
            }

            VirtualMesh[] vmeshes = new VirtualMesh[0];
            if (!mesh.IsNull())
            {
                var isFallback = fallback.GetValue() == 1;
                State = "Converting meshes";
                // When reached from Process this thread already holds _locker, and re-entering it
                // succeeds because Monitor locks are reentrant.
                lock (_locker)
                    vmeshes = ConvertMesh(mesh, isFallback);
            }

            // The kernel mesh and flag are disposed whether or not conversion ran; a null mesh
            // yields an empty array.
            mesh.Dispose();
            fallback.Dispose();

            return vmeshes;
        }

        /// <summary>
        /// A new converter is created for every call.
        /// </summary>
        private static VirtualMesh[] ConvertMesh(IDtk_Mesh mesh, bool isSolid)
        {
            var converter = new DatakitMeshConverter();
            return converter.ConvertFromDatakit(mesh, isSolid);
        }
    }
}
