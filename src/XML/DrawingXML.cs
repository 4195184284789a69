namespace Autodesk.Consulting.C3D.Aquaplaning.XML
{
    /// <summary>
    /// The saved form inputs of one drawing, keyed by the drawing's full name.
    /// </summary>
    public class DrawingXML
    {
        public string DrawingName { get; set; }
        public string XCoord { get; set; }
        public string YCoord { get; set; }
        public string Terminator { get; set; }
        public string Intersection { get; set; }
        public string TextureDepth { get; set; }
        public string Intensity { get; set; }
        public string DesignSpeed { get; set; }
        public string Limit { get; set; }
        public bool Friction { get; set; }
    }
}
