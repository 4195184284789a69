/*
 * Builds the ordered 3D point list of a drainage path from an entity the user picked, either a
 * Civil 3D corridor or a feature line. CreatePointListFactory checks the object's runtime type and
 * delegates. A feature line yields its elevation points directly. For a corridor, its feature
 * lines are tested against a small square around the pick point, and the one under it, or one
 * chosen in a dialog, supplies the points. The same call records the corridor, site and feature
 * line names and the IsCorridor flag in this instance's properties, so these hold only after it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Consulting.C3D.Aquaplaning.Data;

namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    /// <summary>
    /// ProfileUtils:  methods to determine the profile point list from supplied data
    /// </summary>
    public class ProfileUtils
    {
        /// <summary>
        /// Supply either a corridor or a featureline object,
        /// display list of Featurelines to be chosen from
        /// </summary>
        /// <param name="per"></param>
        public List<Point3d> CreatePointListFactory(PromptEntityResult per)
        {
            List<Point3d> ptList = new List<Point3d>();
            CorridorName = "";
            SiteName = "";
            FeaturelineName = "<none>";

            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager;
            // Used only to read the picked object and its site; it is never committed, so
            // disposing it ends it without changes, and the helper methods start their own
            // transactions inside it.
            using (Transaction trans = tm.StartTransaction())
            {
                DBObject dbObj = trans.GetObject(per.ObjectId, OpenMode.ForRead);
                // Matches the full runtime type name; any other type leaves the list empty and
                // IsCorridor as an earlier call set it.
                switch (dbObj.GetType().ToString())
                {
                    case "Autodesk.Civil.DatabaseServices.Corridor":
                        ptList = GetCorridorFeatureLinePoints(per);
                        Autodesk.Civil.DatabaseServices.Corridor corr = dbObj as Autodesk.Civil.DatabaseServices.Corridor;
                        CorridorName = corr.Name;
                        IsCorridor = true;
                        break;
                    case "Autodesk.Civil.DatabaseServices.FeatureLine":
                        ptList = GetFeatureLinePoints(per);
                        Autodesk.Civil.DatabaseServices.FeatureLine fl = dbObj as Autodesk.Civil.DatabaseServices.FeatureLine;
                        // A feature line that belongs to no site keeps the empty site name.
                        if (!fl.SiteId.IsNull)
                        {
                            Autodesk.Civil.DatabaseServices.Site site = trans.GetObject(fl.SiteId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Site;
                            SiteName = site.Name;
                        }
                        IsCorridor = false;
                        break;
                }
            }
            return ptList;
        }

        /// <summary>
        /// Get corridor featureline list
        /// </summary>
        /// <param name="per"></param>
        /// <returns></returns>
        public List<Point3d> GetCorridorFeatureLinePoints(PromptEntityResult per)
        {
            List<Point3d> ptList = new List<Point3d>();

            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            FeatureLineInstanceRepository flr = new FeatureLineInstanceRepository();
            // The loop below reads its candidate feature lines from flr.FeatureLineRepository
            // after this call.
            flr.ExtractFeatureLines(per.ObjectId, db, ed);
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Point3d pt = per.PickedPoint;

                //Retrive the set system varaibles
                int pickBox = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("PICKBOX"));
                // PICKBOX gives the pick box size in pixels and CVPORT the current viewport
                // number; both are needed to map the pick point to and from screen coordinates.
                int viewport = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("cvport"));

                Point3dCollection ptCol = new Point3dCollection();

                // Transform screen coords to world coords
                System.Windows.Point p0 = ed.PointToScreen(pt, viewport);
                // The corners are offset by PICKBOX pixels in screen space, so the square's size
                // in the drawing follows the zoom. Example: a pick at screen (500, 400) with
                // PICKBOX 3 gives (497, 397), (503, 397), (503, 403) and (497, 403), stored as
                // top-left, top-right, bottom-right and bottom-left.
                System.Windows.Point topLeft = new System.Windows.Point(p0.X - pickBox, p0.Y - pickBox);
                Point3d worldPoint = ed.PointToWorld(topLeft, viewport);
                ptCol.Add(worldPoint);

                System.Windows.Point topRight = new System.Windows.Point(p0.X + pickBox, p0.Y - pickBox);
                worldPoint = ed.PointToWorld(topRight, viewport);
                ptCol.Add(worldPoint);

                System.Windows.Point bottomRight = new System.Windows.Point(p0.X + pickBox, p0.Y + pickBox);
                worldPoint = ed.PointToWorld(bottomRight, viewport);
                ptCol.Add(worldPoint);

                System.Windows.Point bottomLeft = new System.Windows.Point(p0.X - pickBox, p0.Y + pickBox);
                worldPoint = ed.PointToWorld(bottomLeft, viewport);
                ptCol.Add(worldPoint);

                //Line extending from top left to bottom right
                Polyline pline = new Polyline();
                using (pline)
                {
                    pline.AddVertexAt(0, new Point2d(ptCol[0].X, ptCol[0].Y), 0, 0, 0);
                    pline.AddVertexAt(1, new Point2d(ptCol[1].X, ptCol[1].Y), 0, 0, 0);
                    pline.AddVertexAt(2, new Point2d(ptCol[2].X, ptCol[2].Y), 0, 0, 0);
                    pline.AddVertexAt(3, new Point2d(ptCol[3].X, ptCol[3].Y), 0, 0, 0);
                }

                // The square's two diagonals, flattened to Z 0; a feature line counts as picked
                // when one of its plan segments crosses either diagonal.
                Line line = new Line(new Point3d(ptCol[0].X, ptCol[0].Y, 0), new Point3d(ptCol[2].X, ptCol[2].Y, 0));
                Line line2 = new Line(new Point3d(ptCol[1].X, ptCol[1].Y, 0), new Point3d(ptCol[3].X, ptCol[3].Y, 0));

                foreach (FeatureLineInstance fl in flr.FeatureLineRepository)
                {
                    bool boolSelected = false;
                    // A feature line with fewer than two points runs no test and is never picked.
                    for (var i = 0; i < fl.Points.Count - 1; i++)
                    {
                        Point3d pt1 = new Point3d(fl.Points[i].X, fl.Points[i].Y, 0);
                        Point3d pt2 = new Point3d(fl.Points[i + 1].X, fl.Points[i + 1].Y, 0);
                        Line line3 = new Line(pt1, pt2);

                        PointXYZ ptIntersection = new PointXYZ();

                        // Short-circuiting skips the remaining tests once a hit is found.
                        boolSelected = boolSelected || DoLinesIntersect(line, line3, ref ptIntersection);
                        boolSelected = boolSelected || DoLinesIntersect(line2, line3, ref ptIntersection);
                        line3.Dispose();

                        if (boolSelected)
                        {
                            flr.FeatureLineUnderPickbox.Add(fl);
                            // Stops at the first hit, so each feature line is added at most once.
                            break;
                        }
                    }
                }
                line.Dispose();
                line2.Dispose();

                if (flr.FeatureLineUnderPickbox.Count == 1)
                {
                    ed.WriteMessage("Featureline selected: " + flr.FeatureLineUnderPickbox[0].Name + "\n");
                    var flinst = flr.FeatureLineUnderPickbox[0];
                    FeaturelineName = flinst.Name;
                    if (flinst.Points.Count > 0)
                    {
                        double totalLength = 0;
                        for (var i = 0; i < flinst.Points.Count; i++)
                        {
                            var point = flinst.Points[i];
                            if (i > 0)
                            {
                                var ptlast = flinst.Points[i - 1];
                                var delX = ptlast.X - point.X;
                                var delY = ptlast.Y - point.Y;
                                Double length = Math.Sqrt(Math.Pow(delX, 2) + Math.Pow(delY, 2));
                                totalLength += length;
                            }
                            // Copies the vertices in their stored order and keeps Z for the
                            // profile.
                            Point3d pt3d = new Point3d(point.X, point.Y, point.Z);
                            ptList.Add(pt3d);
                        }
                    }
                }
                else if (flr.FeatureLineUnderPickbox.Count > 1)
                {
                    // With several hits the user chooses one in a modal dialog, and its
                    // FeatureLineSelected supplies the name and points.
                    frmSelectFeatureLine frmSelectFL = new frmSelectFeatureLine(flr.FeatureLineUnderPickbox);
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frmSelectFL);
                    var featureline = frmSelectFL.FeatureLineSelected;
                    FeaturelineName = featureline.Name;
                    if (featureline.Points.Count > 0)
                    {
                        double totalLength = 0;
                        for (var i = 0; i < featureline.Points.Count; i++)
                        {
                            var point = featureline.Points[i];
                            if (i > 0)
                            {
                                var ptlast = featureline.Points[i - 1];
                                var delX = ptlast.X - point.X;
                                var delY = ptlast.Y - point.Y;
                                Double length = Math.Sqrt(Math.Pow(delX, 2) + Math.Pow(delY, 2));
                                totalLength += length;
                            }
                            Point3d pt3d = new Point3d(point.X, point.Y, point.Z);
                            ptList.Add(pt3d);
                        }
                    }
                }
                trans.Commit();
            }
            return ptList;
        }

        /// <summary>
        /// Get featureline list
        /// </summary>
        /// <param name="per"></param>
        /// <returns></returns>
        public List<Point3d> GetFeatureLinePoints(PromptEntityResult per)
        {
            ObjectId id = per.ObjectId;

            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            List<Point3d> featurelinePoints = new List<Point3d>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    Autodesk.Civil.DatabaseServices.FeatureLine fl = tr.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.FeatureLine;
                    // Asks for the feature line's elevation points, which are copied into the list
                    // with their Z values.
                    var pts = fl.GetPoints(Autodesk.Civil.FeatureLinePointType.ElevationPoint);

                    if (fl.PointsCount > 0)
                    {
                        double totalLength = 0;
                        for (var i = 0; i < pts.Count; i++)
                        {
                            var point = pts[i];
                            if (i > 0)
                            {
                                var ptlast = pts[i - 1];
                                var delX = ptlast.X - point.X;
                                var delY = ptlast.Y - point.Y;
                                Double length = Math.Sqrt(Math.Pow(delX, 2) + Math.Pow(delY, 2));
                                totalLength += length;
                            }
                            Point3d pt3d = new Point3d(point.X, point.Y, point.Z);
                            featurelinePoints.Add(pt3d);
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Only AutoCAD runtime exceptions are reported on the command line instead of
                    // being rethrown; the method then returns the points gathered so far.
                    ed.WriteMessage("/n Exception message :" + ex.Message);
                }
            }
            return featurelinePoints;
        }

        /// <summary>
        /// Tests two segments in plan using only their XY coordinates: ua and ub are the fractions
        /// along L1 and L2 where the infinite lines meet, and both must lie in 0..1, ends included.
        /// Parallel or collinear segments give a zero denominator and count as not intersecting,
        /// even when they overlap.
        /// </summary>
        public static bool DoLinesIntersect(Line L1, Line L2, ref PointXYZ ptIntersection)
        {
            double denominator = (L2.EndPoint.Y - L2.StartPoint.Y) * (L1.EndPoint.X - L1.StartPoint.X) - (L2.EndPoint.X - L2.StartPoint.X) * (L1.EndPoint.Y - L1.StartPoint.Y);
            double ua_numerator = (L2.EndPoint.X - L2.StartPoint.X) * (L1.StartPoint.Y - L2.StartPoint.Y) - (L2.EndPoint.Y - L2.StartPoint.Y) * (L1.StartPoint.X - L2.StartPoint.X);
            double ub_numerator = (L1.EndPoint.X - L1.StartPoint.X) * (L1.StartPoint.Y - L2.StartPoint.Y) - (L1.EndPoint.Y - L1.StartPoint.Y) * (L1.StartPoint.X - L2.StartPoint.X);

            if (denominator == 0) return false;
            // Example: L1 from (0,0) to (2,2) and L2 from (0,2) to (2,0) give a denominator of -8
            // and both numerators of -4, so ua = ub = 0.5 and the crossing lies at (1, 1).
            double ua = ua_numerator / denominator;
            double ub = ub_numerator / denominator;

            if (ua >= 0 && ua <= 1 && ub >= 0 && ub <= 1)
            {
                // Only X and Y are written; the Z of ptIntersection keeps its previous value.
                ptIntersection.X = L1.StartPoint.X + (ua * (L1.EndPoint.X - L1.StartPoint.X));
                ptIntersection.Y = L1.StartPoint.Y + (ua * (L1.EndPoint.Y - L1.StartPoint.Y));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set by CreatePointListFactory; CorridorName is assigned only for a corridor pick, and
        /// SiteName only for a feature line that belongs to a site.
        /// </summary>
        public string CorridorName { get; set; }
        public string SiteName { get; set; }
        public string FeaturelineName { get; set; }
        public bool IsCorridor { get; set; }
    }
}
