/*
 * Visits every node of a virtual tree using an explicit stack instead of recursion, and does
 * nothing for a null root.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CAD2VR.CADImport.Util
{
    public class Util
    {
        public static void DoInVirtualTree(VirtualNode rootNode, Action<VirtualNode> action)
        {
            if (rootNode == null)
            {
                return;
            }

            Stack<VirtualNode> openNodes = new Stack<VirtualNode>();
            openNodes.Push(rootNode);
            while (openNodes.Count > 0)
            {
                VirtualNode current = openNodes.Pop();

                // Children are pushed before the action runs, so each parent is handled before its
                // children, and siblings come in the reverse of GetChildren order.
                foreach (var item in current.GetChildren())
                {
                    openNodes.Push(item);
                }

                action(current);
            }
        }
    }
}
