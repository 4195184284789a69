// Stand-in for Excel's interop (Microsoft.Office.Core): text frame types and enums used by
// text boxes and chart titles. They keep what is set on them and draw nothing.
namespace Microsoft.Office.Core
{
    public enum MsoTextOrientation { msoTextOrientationHorizontal }
    public enum MsoVerticalAnchor { msoAnchorMiddle }
    public enum MsoHorizontalAnchor { msoAnchorCenter }
    public enum MsoChartElementType { msoElementLegendNone }

    public class TextFrame2
    {
        public MsoVerticalAnchor VerticalAnchor { get; set; }
        public MsoHorizontalAnchor HorizontalAnchor { get; set; }
        public TextRange2 TextRange { get; } = new TextRange2();
    }

    public class TextRange2
    {
        public Font2 Font { get; } = new Font2();
        public TextRange2 Characters => this;
        public string Text { get; set; }
    }

    public class Font2
    {
        public float Size { get; set; }
    }
}
