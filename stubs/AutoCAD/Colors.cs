// Stand-in for the CAD host's API (Autodesk.AutoCAD.Colors): an index or true colour.
namespace Autodesk.AutoCAD.Colors
{
    /// <summary>
    /// Values here count from 0; AutoCAD's start ByLayer at 192.
    /// </summary>
    public enum ColorMethod
    {
        ByLayer,
        ByBlock,
        ByColor,
        ByAci,
        None
    }

    public class Color
    {
        private bool isRgb;

        public ColorMethod ColorMethod { get; private set; }
        public short ColorIndex { get; private set; }
        public byte Red { get; private set; }
        public byte Green { get; private set; }
        public byte Blue { get; private set; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color { ColorMethod = colorMethod, ColorIndex = colorIndex };
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color { ColorMethod = ColorMethod.ByColor, isRgb = true, Red = red, Green = green, Blue = blue };
        }

        public override string ToString()
        {
            if (isRgb)
            {
                return "RGB " + Red + "," + Green + "," + Blue;
            }
            if (ColorMethod == ColorMethod.ByLayer || ColorMethod == ColorMethod.ByBlock)
            {
                return ColorMethod.ToString().ToUpperInvariant();
            }
            return "ACI " + ColorIndex;
        }
    }
}
