// Stand-in for the CAD host's API (Autodesk.AutoCAD.GraphicsInterface): transient graphics are printed, not drawn.
using System;
using System.Globalization;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable
    {
    }

    public enum TransientDrawingMode
    {
        DirectShortTerm,
        Highlight,
        DirectTopmost,
        Main,
        Contrast
    }

    public class TransientManager
    {
        public static TransientManager CurrentTransientManager { get; } = new TransientManager();

        /// <summary>
        /// Prints the drawable and returns true, ignoring the mode, sub-mode and viewports; AutoCAD
        /// instead draws it as transient graphics in those viewports.
        /// </summary>
        public bool AddTransient(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
        {
            Console.Out.WriteLine("Transient added: " + Describe(drawable));
            return true;
        }

        public void EraseTransient(Drawable drawable, IntegerCollection viewportNumbers)
        {
            Console.Out.WriteLine("Transient erased: " + Describe(drawable));
        }

        private static string Describe(Drawable drawable)
        {
            var text = new StringBuilder(drawable.GetType().Name);
            if (drawable is Entity entity)
            {
                text.Append(' ').Append(entity.Color);
                foreach (Point3d p in entity.Vertices())
                {
                    text.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.000},{1:0.000},{2:0.000})", p.X, p.Y, p.Z));
                }
            }
            return text.ToString();
        }
    }
}
