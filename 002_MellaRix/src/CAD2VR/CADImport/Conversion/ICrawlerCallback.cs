/*
 * Declares callbacks that take a VirtualNode for per-node work, one that takes a finished
 * VirtualComponent, one with no arguments for the whole tree, and one for exceptions.
 */
using System;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;

namespace CAD2VR.CADImport.Conversion
{
    public interface ICrawlerCallback
    {
        void ConstructionTreeProcessed();
        void ProcessNode(VirtualNode vNode);
        void TesselateBodies(VirtualNode vNode);
        void ConvertToInternalTree(VirtualNode vNode);
        void ComponentFinished(VirtualComponent virtualComponent);
        void ReportException(Exception err);
    }
}
