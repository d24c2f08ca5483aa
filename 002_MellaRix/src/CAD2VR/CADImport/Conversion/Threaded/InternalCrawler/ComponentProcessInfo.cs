/*
 * Holds an InternalComponent and a Dtk_Component side by side as two public fields, both set by
 * the constructor.
 */
using LorneNex;
using CAD2VR.DataModel.Data.AssemblyTree;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler
{
    /// <summary>
    /// Pairs an internal component with its datakit component.
    /// </summary>
    public struct ComponentProcessInfo
    {
        public InternalComponent internalComponent;
        public Dtk_Component dtkComponent;

        public ComponentProcessInfo(InternalComponent internalComponent, Dtk_Component dtkComponent)
        {
            this.internalComponent = internalComponent;
            this.dtkComponent = dtkComponent;
        }
    }
}
