/*
 * Fills in each VirtualNode produced by ComponentCrawler, chosen by the Dtk node's type. Body and
 * mesh nodes get converted meshes, level-of-detail meshes first where the node carries them. Fdt
 * nodes get converted texts and a transform. Body nodes keep their Dtk body only when the mesh
 * path reports false. Work runs under a lock with maxThreads at 1, and every item decrements its
 * component's node counter, which BuildVirtualTree raised once per node.
 */
using MellaRix.Configuration;
using MellaRix.Data;
using MellaRix.Data.Import;
using MellaRix;
using LorneNex;
using UnityEngine;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Util;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler
{
    /// <summary>
    /// Crawler that handles the node level tesselation
    /// </summary>
    public class NodeCrawler : CrawlerAbstract<VirtualNode>
    {
        /// <summary>
        /// Values of GetNodeType known here; Process dispatches on the first three, and any other
        /// type, TextNodeType included, is only counted down.
        /// </summary>
        private const int BodyNodeType = 1;
        private const int MeshNodeType = 2;
        private const int FdtNodeType = 4;
        private const int TextNodeType = 5;

        #region crawler specific variables

        private readonly object _locker = new object();
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="callbacks">Attach a callback handler.</param>
        /// <param name="suppressThreading">If true, it will suppress crawler from threading.</param>
        public NodeCrawler(ICrawlerCallback callbacks, bool suppressThreading = false) : base(callbacks,
            suppressThreading)
        {
            State = "N/A";
            maxThreads = 1;
        }

        /// <summary>
        /// Inherited from CrawlerAbstract
        /// </summary>
        /// <param name="item"></param>
        protected override void Process(VirtualNode item)
        {
            lock (_locker)
            {
                //check the node type
                //decide which way the node should be handled
                var type = item.DtkNode.GetNodeType();
                State = "Processing node type: " + type.ToString();
                switch (type)
                {
                    case BodyNodeType:
                        ProcessBodyType(item);
                        break;
                    case MeshNodeType:
                        ProcessMeshType(item);
                        break;
                    case FdtNodeType:
                        ProcessFdtType(item);
                        break;
                }
            }
            // Called for every item outside the lock, whatever its type and whether or not
            // anything was converted.
            item.VirtualComponent.DecrementNumberOfNodes();

            // activeThreads comes from the base class; State goes back to N/A only while it reads
            // 1.
            if (activeThreads == 1)
            {
                State = "N/A";
            }
        }

        private void ProcessBodyType(VirtualNode item)
        {
            // ProcessBody runs only when ProcessMeshType returns false.
            if (!ProcessMeshType(item))
            {
                State = "Processing Body";
                ProcessBody(item);
            }
        }

        private bool ProcessMeshType(VirtualNode item)
        {
            State = "Processing LOD Meshes";
            // The single mesh is read only when ProcessLODMeshes returns false: no _DTK_NBLOD
            // attribute, a count of 0 or less, or an abort.
            var success = ProcessLODMeshes(item);
            if (!success)
            {
                State = "Processing Mesh";
                success = ProcessMesh(item);
            }

            return success;
        }

        private void ProcessFdtType(VirtualNode item)
        {
            // Fdt nodes are skipped when the configuration has no entry for the current format.
            if (ConfigManager.Instance.Import.Format(Singleton<ModelImportBase>.Instance.CurrentFormat.ID) == null)
                return;
            State = "Processing Fdt";
            IDtk_Fdt nodeFdt = item.DtkNode.GetDtk_Fdt();
            DatakitTextConverter converter = new DatakitTextConverter();
            item.Texts = converter.ConvertText(nodeFdt);

            var matrix = nodeFdt.TransformationMatrix();
            item.PMITransform = new TransformConverter(matrix);
        }

        /// <summary>
        /// Stores the Dtk body on the node, takes its color if the body info has one, and counts it
        /// on the component; an abort or null body returns false and leaves the node unchanged.
        /// </summary>
        private bool ProcessBody(VirtualNode item)
        {
            if (_abortInProgress)
                return false;
            bool success = false;
            IDtk_Body body = null;

            State = "Getting Body";
            ImportTimer.Instance.Watch("GetDtk_Body", () => { body = item.DtkNode.GetDtk_Body(); });

            State = "Retrieve information from body";
            if (!body.IsNull())
            {
                success = true;
                item.DtkBody = body;

                IDtk_Info info = item.DtkBody.GetInfos();
                if (!info.IsNull())
                {
                    using (IDtk_RGB color = info.GetColor())
                    {
                        if (color.HasColor())
                            item.Color = color.GetAsArray();
                    }
                }

                info.Dispose();

                item.VirtualComponent.IncrementNumberOfBodies();
            }

            return success;
        }

        private bool ProcessMesh(VirtualNode item)
        {
            if (_abortInProgress)
                return false;
            bool success = false;
            IDtk_Mesh mesh = null;

            State = "Getting Mesh";
            ImportTimer.Instance.Watch("GetDtk_Mesh", () => { mesh = item.DtkNode.GetDtk_Mesh(); });

            State = "Retrieving mesh information";
            // A mesh with no facets is handled like a missing one and returns false; for a body
            // node that leads on to ProcessBody.
            if (!mesh.IsNull() && mesh.get_nb_facets() > 0)
            {
                success = true;
                // A mesh color, when present, overwrites a color already set on the node from its
                // info.
                using (IDtk_RGB color = mesh.GetMeshColor())
                {
                    if (color.HasColor())
                        item.Color = color.GetAsArray();
                }

                VirtualMesh[] meshes = null;

                State = "Converting Mesh - " + mesh.get_nb_vertices().ToString();
                ImportTimer.Instance.Watch("ConvertDatakitMesh", () =>
                {
                    //convert the datakit object into the unity object
                    var m = new DatakitMeshConverter();
                    meshes = m.ConvertFromDatakit(mesh, false);
                });
                
                State = "Meshes converted: " + meshes.Length.ToString();
                // All converted arrays from this mesh are appended as one entry of item.Meshes.
                item.Meshes.Add(meshes);
            }

            mesh.Dispose();

            return success;
        }

        /// <summary>
        /// Reads the node's _DTK_NBLOD attribute as the level count, then for each level fetches
        /// the mesh again and appends one converted array per non-null mesh.
        /// </summary>
        private bool ProcessLODMeshes(VirtualNode item)
        {
            if (_abortInProgress)
                return false;
            IDtk_Node node = item.DtkNode;
            bool success = false;

            //test if the current faceted node has LOD (level of detail) or has only a single face
            IDtk_Info nodeInfo = node.GetInfos();

            IDtk_Val val = new Dtk_Val();
            using (IDtk_String key = new Dtk_String())
            {
                try
                {
                    key.SetValue("_DTK_NBLOD");
                    nodeInfo.FindAttribute(key, ref val);
                }
                catch (Dtk_Exception dex)
                {
                    val.Dispose();
                    // A missing _DTK_NBLOD attribute returns false; any other Dtk error is
                    // rethrown.
                    if (dex.ErrorCode == (int) DtkErrorStatus.dtkErrorAttributeNotFound)
                        return false;
                    throw;
                }
            }

            success = false;
            int lodCount = val.GetInt();
            // success depends only on the count: with lodCount 2 it is true even if both fetched
            // meshes are null.
            success = lodCount > 0;

            Dtk_String nodeKeyUseLod = new Dtk_String();
            nodeKeyUseLod.SetValue("_DTK_USELOD");

            //for each LOD, we extract a mesh object
            for (int i = 0; i < lodCount; i++)
            {
                Dtk_Val nodeValLod = new Dtk_Val(i);
                // Writing _DTK_USELOD = i into the node info before GetDtk_Mesh goes with the
                // level being fetched; for lodCount 3 the loop fetches with 0, 1 and 2, so
                // item.Meshes gets entries in that order.
                nodeInfo.AddAttribute(nodeKeyUseLod, nodeValLod);
                nodeValLod.Dispose();

                if (_abortInProgress)
                    return false;

                IDtk_Mesh mesh = null;

                ImportTimer.Instance.Watch("GetDtk_Mesh", () => { mesh = node.GetDtk_Mesh(); });

                if (!mesh.IsNull())
                {
                    using (IDtk_RGB color = mesh.GetMeshColor())
                    {
                        // Each level's color overwrites the node's, so the last level that has a
                        // color wins.
                        if (color.HasColor())
                            item.Color = color.GetAsArray();
                    }

                    VirtualMesh[] meshes = null;
                    ImportTimer.Instance.Watch("ConvertDatakitMesh", () =>
                    {
                        //convert the datakit object into the unity object
                        var m = new DatakitMeshConverter();
                        meshes = m.ConvertFromDatakit(mesh);
                    });
                    item.Meshes.Add(meshes);
                }

                mesh.Dispose();
            }

            nodeKeyUseLod.Dispose();
            val.Dispose();
            nodeInfo.Dispose();

            return success;
        }

        private bool IsNodeTypeRelevant(Dtk_Node dtkNode)
        {
            if (_abortInProgress)
                return false;
            int type = dtkNode.GetNodeType();
            return (type == BodyNodeType || type == MeshNodeType || type == FdtNodeType ||
                    type == TextNodeType);
        }
    }
}
