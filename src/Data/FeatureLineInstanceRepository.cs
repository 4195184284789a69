/*
 * Reads a Civil 3D corridor by object id and turns the main-baseline feature lines of each of its
 * baselines into FeatureLineInstance objects. Each object holds the feature line's code name and a
 * copy of its point positions. ExtractFeatureLines does all the work inside one transaction and
 * fills FeatureLineRepository, which callers read after the call.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    public class FeatureLineInstanceRepository
    {
        public List<FeatureLineInstance> FeatureLineRepository { get; set; }
        public List<FeatureLineInstance> FeatureLineUnderPickbox { get; set; }

        public FeatureLineInstanceRepository()
        {
        }
        /// <summary>
        /// Both lists are replaced at the start of every call, so the results of an earlier call
        /// are lost. If the id turns out not to be a corridor, the method returns with both lists
        /// empty.
        /// </summary>
        public void ExtractFeatureLines(ObjectId oId, Database db, Editor ed)
        {
            FeatureLineRepository = new List<FeatureLineInstance>();
            FeatureLineUnderPickbox = new List<FeatureLineInstance>();

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    var obj = trans.GetObject(oId, OpenMode.ForRead);

                    // The check is on the exact runtime type, so an object of any type derived
                    // from Corridor is skipped as well.
                    if (obj.GetType() != typeof(Corridor)) return;

                    var corridor = obj as Corridor;
                    var blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    trans.GetObject(blockTable[BlockTableRecord.ModelSpace],
                                                OpenMode.ForWrite);

                    foreach (var baseline in corridor.Baselines)
                    {
                        // Extract all MAIN features
                        foreach (FeatureLineCollection mainFeatures in baseline.MainBaselineFeatureLines.FeatureLineCollectionMap)
                        {
                            foreach (CorridorFeatureLine mainFeature in mainFeatures)
                            {
                                var pointcollection = mainFeature.FeatureLinePoints;
                                var points = new Point3dCollection();

                                foreach (FeatureLinePoint item in pointcollection)
                                {
                                    var p = new Point3d(item.XYZ.X, item.XYZ.Y, item.XYZ.Z);
                                    points.Add(p);
                                }

                                var feature = new FeatureLineInstance();
                                // Entries are appended as they are found, with no check for an
                                // existing Name, so two feature lines with the same code each get
                                // their own entry.
                                feature.Name = mainFeature.CodeName;
                                feature.Points = points;

                                FeatureLineRepository.Add(feature);
                            }
                        }
                    }
                }
                catch
                {
                    trans.Commit();
                }
            }
        }
    }
}
