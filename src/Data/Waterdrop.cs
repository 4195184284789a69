/*
 * Traces where water runs off a TIN surface from one 2D start point and shows the result as
 * transient graphics. The constructor stores the database, an open transaction, the surface and
 * the point, then calls ProcessWaterdrop. That method asks the surface analysis for a 3D-polyline
 * waterdrop path, copies its vertex positions into Point3dListDrip and erases the created polyline
 * again. Afterwards a blue polyline is drawn through the points, or a red cross at the start point
 * when none were found. IsValid tells whether a path was obtained.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    public class Waterdrop
    {
        protected Database db;
        protected Transaction trans;
        protected Point2d pt;
        protected TinSurface tinSurface;
        public List<Point3d> Point3dListDrip;
        public Polyline3d Poly3dDrip;
        public ObjectId Poly3dDripId;
        public bool IsValid;

        protected TransientGraphics tempGraphics;

        /// <summary>
        /// Leaves every field at its default; WaterdropCalc uses this constructor and sets the
        /// fields it needs itself.
        /// </summary>
        public Waterdrop()
        {
        }

        /// <summary>
        /// The caller must have started the transaction and must keep it open, because vertices are
        /// read through it and the path polyline is opened through the database's top transaction.
        /// </summary>
        public Waterdrop(Database db, Transaction trans, TinSurface tinSurface, Point2d pt)
        {
            this.db = db;
            this.trans = trans;
            this.tinSurface = tinSurface;
            this.pt = pt;

            Point3dListDrip = new List<Point3d>();
            tempGraphics = new TransientGraphics();

            IsValid = false;

            ProcessWaterdrop();

            if(Point3dListDrip != null && Point3dListDrip.Count > 0)
            {
                AddTransientGraphicsPolyline();
            } else
            {
                AddTransientGraphicsRedCross();
            }          
        }

        /// <summary>
        /// Creates a profile rendering for each waterdrop
        /// </summary>
        public void ProcessWaterdrop()
        {
            ObjectIdCollection flowpath;

            try
            {
                flowpath = tinSurface.Analysis.CreateWaterdrop(pt, WaterdropObjectType.Polyline3D);
            }
            catch (Exception)
            {
                IsValid = false;
                return;
            }
            

            // Only the first returned path is used; an empty collection counts as no flowpath.
            var flowpathId = flowpath.Count > 0 ? flowpath[0] : ObjectId.Null;

            // ObjectId.Null has a zero handle, so an empty result from CreateWaterdrop lands in
            // the else branch.
            if (flowpathId.Handle.Value != 0)
            {
                Poly3dDripId = flowpathId;
                Poly3dDrip = flowpathId.GetObject(OpenMode.ForRead) as Polyline3d;

                foreach (ObjectId oid in Poly3dDrip)
                {
                    var v = trans.GetObject(oid, OpenMode.ForRead) as PolylineVertex3d;
                    var p = new Point3d(v.Position.X, v.Position.Y, v.Position.Z);
                    Point3dListDrip.Add(p);
                }
            }
            else
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("No flowpath found.");
                IsValid = false;
                return;
            }

            // The path polyline is needed only for its vertices. Once they are copied it is erased
            // and disposed, and Poly3dDripId is left pointing at an erased object.
            IsValid = true;
            
            Poly3dDrip.UpgradeOpen();
            Poly3dDrip.Erase();
            Poly3dDrip.Dispose();
        }
        
        public void AddTransientGraphicsLines()
        {
            tempGraphics.AddTransientGraphicsLines(
                            db,
                            Point3dListDrip,
                            Autodesk.AutoCAD.Colors.Color.FromRgb(0, 50, 255),
                            LineWeight.LineWeight060);
        }

        public void AddTransientGraphicsPolyline()
        {
            tempGraphics.AddTransientGraphicsPolyline(
                            db,
                            Point3dListDrip,
                            Autodesk.AutoCAD.Colors.Color.FromRgb(0, 50, 255),
                            LineWeight.LineWeight060);
        }

        public void AddTransientGraphicsRedCross()
        {
            tempGraphics.AddTransientGraphicsCross(
                            db,
                            pt,
                            Autodesk.AutoCAD.Colors.Color.FromRgb(255, 50, 0),
                            LineWeight.LineWeight070);
        }

        public void ClearTransientGraphics()
        {
            tempGraphics.ClearTransientGraphics(tempGraphics.Markers);
        }
    }
}
