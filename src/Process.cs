/*
 * Holds shared state as static fields: two flags that start false, plus references to Windows
 * Forms labels, text boxes and a combo box. The control fields stay null until they are assigned.
 * All values last as long as the loaded assembly and are shared by every caller.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.Consulting.C3D.Aquaplaning.Data;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;
using System.Diagnostics;
using Autodesk.Civil;
using System.Drawing.Design;

namespace Autodesk.Consulting.C3D.Aquaplaning
{
    internal static class Process
    {
        public static bool isWaterDropProcessSuccessful = false;
        public static bool terminateWaterdrop = false;
        public static Label lblWarnings = null;
        public static TextBox txtTerminator;
        public static TextBox txtIntersect;
        public static Label lblAquaplaningResult;
        public static Label lblAquaplaningCalcs1;
        public static Label lblAquaplaningCalcs2;
        public static TextBox txtTextureDepth;
        public static TextBox txtIntensity;
        public static ComboBox cmbDesignSpeed;
        public static TextBox txtLimit;
    }
}
