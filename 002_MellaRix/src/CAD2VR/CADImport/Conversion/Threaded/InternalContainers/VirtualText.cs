/*
 * Plain holder for one text annotation: string, height, placement, rotation, bounds, font, style,
 * anchor and colour. TreeConversionCrawler passes each field on to ISceneFactory.AddText.
 */
namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public struct VirtualText
    {
        public string Text { get; set; }
        public float Height { get; set; }
        public float[] Location { get; set; }
        public float[] Rotation { get; set; }
        public int Justification { get; set; }
        public float[] BoundsCenter { get; set; }
        public float[] BoundsSize { get; set; }
        public string Font { get; set; }
        public int FontStyle { get; set; }
        public int AnchorType { get; set; }
        public int[] Color { get; set; }
    }
}
