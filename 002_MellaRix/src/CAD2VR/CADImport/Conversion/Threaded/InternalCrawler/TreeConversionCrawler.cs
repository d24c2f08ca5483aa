/*
 * Worker that sends a VirtualNode's meshes, polylines and texts to ISceneFactory under the node's
 * InternalNodeId, then decrements the component's conversion counter and disposes the node. Each
 * level-of-detail index gets its own group from AddLODGroup. The renderer id of that group is
 * passed with every mesh and polyline of that index. Colour falls back from mesh or polyline to
 * the node. A texture falls back from the mesh to the parent component's texture id.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Util;
using MellaRix;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler
{
    public class TreeConversionCrawler : CrawlerAbstract<VirtualNode>
    {
        private readonly ISceneFactory _sceneFactory;

        public TreeConversionCrawler(ISceneFactory sceneFactory, ICrawlerCallback callbacks,
            bool suppressThreading = false) : base(callbacks, suppressThreading)
        {
            State = "N/A";
            maxThreads = 5;
            _sceneFactory = sceneFactory;
        }

        protected override void Process(VirtualNode item)
        {
            // Both state values are set back to back; no lock is taken here.
            State = "waiting for lock";
            State = "locked";
            // A node with null Meshes returns without decrementing the conversion counter or being
            // disposed.
            if (item.Meshes == null) return;
            var nbLODs = item.Meshes.Count;
            var componentTextureID = -1;
            var hasComponentTexture = false;
            // Only a component with a parent can inherit a texture, and -1 in the parent means
            // none.
            if (item.VirtualComponent.Parent != null)
            {
                componentTextureID = item.VirtualComponent.Parent.TextureID;
                hasComponentTexture = componentTextureID != -1;
            }

            State = "Performing conversion";
            ImportTimer.Instance.Watch("TreeConversion", () =>
            {
                for (var i = 0; i < nbLODs; i++)
                {
                    var rendererID = _sceneFactory.AddLODGroup(item.InternalNodeId);

                    for (var j = 0; j < item.Meshes[i].Length; j++)

                    {
                        var virtualMesh = item.Meshes[i][j];

                        if (virtualMesh == null) continue;

                        var color = virtualMesh.Color;
                        // The mesh colour wins unless it is null, empty or starts with -1; in
                        // those cases the node colour is used.
                        if (color == null || color.Length == 0 || color[0] == -1)
                        {
                            color = item.Color;
                        }

                        var TexMesh = -1;
                        // Texture choice in order: file bytes when Colors is null, then the colour
                        // grid, then the parent's texture id, and otherwise -1.
                        if (virtualMesh.Texture != null && virtualMesh.Texture.Colors == null)
                            TexMesh = _sceneFactory.AddTexture(virtualMesh.Texture.Width, virtualMesh.Texture.Height,
                                virtualMesh.Texture.FileData, virtualMesh.Texture.FileType, virtualMesh.Texture.Scale,
                                virtualMesh.Texture.Offset);
                        else if (virtualMesh.Texture != null)
                            TexMesh = _sceneFactory.AddTexture(virtualMesh.Texture.Width, virtualMesh.Texture.Height,
                                virtualMesh.Texture.Colors, virtualMesh.Texture.Scale, virtualMesh.Texture.Offset);
                        else if (hasComponentTexture)
                            TexMesh = componentTextureID;

                        _sceneFactory.AddMesh(virtualMesh.Vertices, virtualMesh.Tris, virtualMesh.Normals,
                            virtualMesh.UVs, color, TexMesh, virtualMesh.IsSolid, rendererID);
                    }

                    // The polyline list may be shorter than the mesh list, so the index is checked
                    // before use.
                    if (item.Polylines.Count > i && item.Polylines[i] != null)
                    {
                        for (var j = 0; j < item.Polylines[i].Length; j++)
                        {
                            var polyline = item.Polylines[i][j];
                            var color = item.Color;
                            var polylineColor = polyline.Color;
                            // A polyline colour replaces the node colour unless it is null or its
                            // first element is -1.
                            if (polylineColor != null && polylineColor[0] != -1)
                                color = polylineColor;
                            _sceneFactory.AddPolyline(polyline.Points, polyline.LineWeight, rendererID, color);
                        }
                    }
                }
            });
            // Texts are added once per node, outside the level loop, and are attached to the node
            // id rather than to a renderer.
            if (item.Texts != null)
                for (var lt = 0; lt < item.Texts.Length; lt++)
                    _sceneFactory.AddText(item.Texts[lt].Text, item.Texts[lt].Color, item.Texts[lt].Height,
                        item.Texts[lt].Justification,
                        item.Texts[lt].Rotation, item.Texts[lt].Font, item.Texts[lt].FontStyle, item.Texts[lt].Location,
                        item.Texts[lt].BoundsCenter, item.Texts[lt].BoundsSize, item.Texts[lt].AnchorType,
                        item.InternalNodeId);
            // This may complete the component through Finish; the node is disposed only after its
            // share of the counter has been taken off.
            item.VirtualComponent.DecrementNumberOfConversions();
            item.Dispose();
            if (activeThreads == 1) State = "N/A";
        }
    }
}
