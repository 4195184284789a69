/*
 * Prompts the user to pick a corridor or a feature line and, on success, stores the prompt result,
 * object id, pick point and runtime type in static fields for later use.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System;

namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    static class SelectionUtils
    {
        #region Fields
        /// <summary>
        /// Shared by all callers; after a failed or cancelled prompt only resFL is replaced and the
        /// other fields keep earlier values.
        /// </summary>
        public static ObjectId featureOId;
        public static Point3d featurePoint;
        public static Type featureType;
        public static PromptEntityResult resFL;
        #endregion

        /// <summary>
        /// Select a valid might be Corridor or Feature Line object
        /// </summary>
        /// <returns>If any selection was success</returns>
        public static bool SelectValidFeatureLine()
        {
            #region variable
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            #endregion

            #region Select Feature
            PromptEntityOptions PEOFL = new PromptEntityOptions("\nSelect CorridorFeatureLine or FeatureLine: ");
            // AutoCAD requires the reject message to be set before any allowed class is added.
            PEOFL.SetRejectMessage("Only a CorridorFeatureLine or FeatureLine Object is allowed. \n");

            // Passing true admits only these exact classes, not types derived from them.
            PEOFL.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.Corridor), true);
            PEOFL.AddAllowedClass(typeof(Autodesk.Civil.DatabaseServices.FeatureLine), true);

            resFL = ed.GetEntity(PEOFL);
            #endregion

            #region Validate selection (Not a valid featue)
            if (resFL.Status != PromptStatus.OK)
                return false;
            #endregion

            #region Initialize static variable
            featureOId = resFL.ObjectId;
            featurePoint = resFL.PickedPoint;
            using (Transaction tr = featureOId.Database.TransactionManager.StartOpenCloseTransaction())
            {
                featureType = tr.GetObject(featureOId, OpenMode.ForRead).GetType();
            }
            #endregion
            return true;
        }
    }
}
