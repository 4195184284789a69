using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;

namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    /// <summary>
    /// Static helpers that build and read polylines; heights are dropped wherever a 2D polyline or
    /// a plan length is produced.
    /// </summary>
    public static class PolylineUtils

    {
        /// <summary>
        /// Create a 2D polyline from supplied point list
        /// </summary>
        public static Polyline Create2DPolylineFromPointList(Database db, List<Point3d> ptList)
        {
            Polyline pline = new Polyline();
            // The polyline is appended to model space and the transaction committed, so the
            // returned entity is in the drawing.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                for (var i = 0; i < ptList.Count; i++)
                {
                    // Only X and Y are kept, so the vertex heights are lost, and every vertex is
                    // given zero bulge and zero width.
                    pline.AddVertexAt(i, new Point2d(ptList[i].X, ptList[i].Y), 0, 0, 0);
                }
                btr.AppendEntity(pline);
                trans.AddNewlyCreatedDBObject(pline, true);
                trans.Commit();
                return pline;
            }
        }

        /// <summary>
        /// Get passed in polyline object id
        /// </summary>
        /// <param name="db"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Polyline GetPolyline(Database db, ObjectId id)
        {
            Polyline pline = null;
            // An open-close transaction closes the object when it ends, so a copy is returned that
            // the caller can still read.
            using (Transaction tr = db.TransactionManager.StartOpenCloseTransaction())
            {
                // The result is null when the id refers to something other than a Polyline.
                pline = tr.GetObject(id, OpenMode.ForRead).Clone() as Polyline;
                tr.Commit();
            }
            return pline;
        }

        /// <summary>
        /// Get polyline 2D length
        /// </summary>
        /// <param name="poly3d"></param>
        /// <returns></returns>
        public static string GetPolyline2dLength(Polyline3d poly3d)
        {
            List<Point3d> ptList = GetPolyline3dPoints(poly3d);
            double length;
            double totalLength = 0;
            // Only plan length is summed and Z is ignored, so a segment from (0,0,0) to (3,4,10)
            // adds 5. For fewer than two vertices the result is "0.000".
            for (var i = 0; i < ptList.Count - 1; i++)
            {
                var p1 = ptList[i];
                var p2 = ptList[i + 1];

                length = Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
                totalLength += length;
            }
            return totalLength.ToString("0.000");
        }

        /// <summary>
        /// Create a 3D polyline from supplied point list
        /// </summary>
        /// <param name="ptList"></param>
        /// <returns></returns>
        public static Polyline3d Create3DPolylineFromPointList(List<Point3d> ptList)
        {
            Polyline3d pline = new Polyline3d();
            Point3dCollection ptCol = new Point3dCollection();

            for (var i = 0; i < ptList.Count; i++)
            {
                ptCol.Add(new Point3d(ptList[i].X, ptList[i].Y, ptList[i].Z));
            }
            // The collection is passed to a new SimplePoly, open (not closed), that is not added
            // to any database.
            Polyline3d pl3d = new Polyline3d(Poly3dType.SimplePoly, ptCol, false);
            return pl3d;
        }

        /// <summary>
        /// Get 3d polyline point list
        /// </summary>
        /// <param name="poly3d"></param>
        /// <returns></returns>
        public static List<Point3d> GetPolyline3dPoints(Polyline3d poly3d)
        {
            List<Point3d> ptList = new List<Point3d>();
            // A polyline in a database yields its vertex ids, which are opened in the caller's
            // transaction; one outside a database yields the vertices themselves.
            foreach (object item in poly3d)
            {
                var v = item as PolylineVertex3d ?? (PolylineVertex3d)((ObjectId)item).GetObject(OpenMode.ForRead);
                var pt = new Point3d(v.Position.X, v.Position.Y, v.Position.Z);
                ptList.Add(pt);
            }
            return ptList;
        }
    }
}
