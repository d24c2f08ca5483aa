/*
 * Points, line weight and optional colour of one polyline, filled by TesselationCrawler.
 */
namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public struct VirtualPolyline
    {
        public float[][] Points { get; set; }
        public float LineWeight { get; set; }
        public int[] Color { get; set; }
    }
}
