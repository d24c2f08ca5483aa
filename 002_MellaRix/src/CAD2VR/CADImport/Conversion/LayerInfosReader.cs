/*
 * Finds the first layer-info set under a document's root component by a depth-first search with an
 * explicit stack, and throws when none is found.
 */
using LorneNex;
using System;
using System.Collections.Generic;

namespace CAD2VR.CADImport.Conversion
{
    public class LayerInfosReader
    {
        private IDtk_API _api;

        public LayerInfosReader(IDtk_API api)
        {
            _api = api;
        }

        /// <summary>
        /// Children are pushed in order and popped in reverse, so the last child is searched first,
        /// and the search stops at the first match. EndComponent runs whether or not a match was
        /// found, before the result is checked.
        /// </summary>
        public IDtk_LayerInfosSet SearchLayerInfos(IDtk_MainDoc document)
        {
            IDtk_Component rootComponent = document.RootComponent();

            IDtk_Node rootNode = _api.ReadComponent(rootComponent);
            IDtk_LayerInfosSet layerInfos = null;

            Stack<IDtk_Node> todo = new Stack<IDtk_Node>();
            todo.Push(rootNode);
            while (todo.Count > 0)
            {
                IDtk_Node node = todo.Pop();
                if (node.GetNodeType() == (int) IDtk_Node.DtkObjectID.DTK_LAYERINFOSSET)
                {
                    layerInfos = node.GetDtk_LayerInfosSet();
                    break;
                }

                int nb = node.GetNumChildren();
                for (int i = 0; i < nb; i++)
                {
                    todo.Push(node.GetChild(i));
                }
            }

            _api.EndComponent(rootComponent);

            if (layerInfos == null || layerInfos.IsNull())
            {
                throw new Exception("No valid layer infos found!");
            }

            return layerInfos;
        }
    }
}
