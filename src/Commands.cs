/*
 * Registers an AutoCAD command that opens a modeless window, using a static counter so a repeated
 * call does nothing while the counter is nonzero.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System.Transactions;
using Autodesk.AutoCAD.Colors;



namespace Autodesk.Consulting.C3D.Aquaplaning
{
    public class Commands : IExtensionApplication
    {
        public static int counter;

        public void Initialize()
        {

        }

        public void Terminate()
        {

        }

        /// <summary>
        /// The Session flag runs the command in the application context rather than inside one
        /// document.
        /// </summary>
        [CommandMethod("Aquaplaning", CommandFlags.Session)]
        public void CmdDrip()
        {
            // An empty active-document name ends the command before any window is created.
            if (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Name == "") return;
            frmDrip frmDripMain;
            {
                // The counter is static and frmDrip resets it when it closes, so only one window
                // is open at a time.
                if (counter == 0)
                {
                    frmDripMain = new frmDrip();
                    counter++;
                }
                else return;
            }
            // Being modeless, the window stays open after this call returns.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(frmDripMain);
        }
    }
}
