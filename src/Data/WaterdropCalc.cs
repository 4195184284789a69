/*
 * Cuts a waterdrop path short at its crossings with a feature line. The constructor intersects the
 * drip polyline with the feature-line polyline. It then keeps the drip from its start up to the
 * crossing numbered by intersect, counted along the drip, and stores the kept points and a new 3D
 * polyline built from them. The whole drip is kept when there is no crossing or when intersect is
 * 0.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    public class WaterdropCalc : Waterdrop
    {
        public List<Point3d> Point3dListDripCalc;
        public Polyline3d Poly3dDripCalc;
        Polyline3d poly3DDrip;
        Polyline3d poly3DFeatureline;
        int intersect;

        public Point3dCollection intPoints;

        public WaterdropCalc()
        {
        }

        public WaterdropCalc(Polyline3d curve, Polyline3d entity, int intersect)
        {
            poly3DDrip = curve; 
            poly3DFeatureline = entity;
            this.intersect = intersect;

            IsValid = false;

            Point3dListDrip = new List<Point3d>();
            tempGraphics = new TransientGraphics();

            GetPolyline3dIntersections(curve, entity);
            GetWaterdropCalcPolyline();
        }

        void GetPolyline3dIntersections(Polyline3d curve, Polyline3d entity)
        {
            intPoints = new Point3dCollection();

            curve.IntersectWith(entity, Intersect.OnBothOperands, intPoints, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        void GetWaterdropCalcPolyline()
        {
            Poly3dDripCalc = new Polyline3d();
            Point3dListDripCalc = new List<Point3d>();

            // No intersections found
            if (intPoints.Count == 0 || intersect == 0)
            {
                Poly3dDripCalc = poly3DDrip;
                Point3dListDripCalc = PolylineUtils.GetPolyline3dPoints(poly3DDrip);
                IsValid = true;
                return;
            }

            // At least one intersection
            if (intPoints.Count > 0)
            {
                List<double> intParameters = new List<double>();

                foreach (Point3d pt in intPoints)
                {
                    // Each crossing is snapped onto the drip before its parameter is looked up, so
                    // the lookup is given a point on the curve.
                    intParameters.Add(poly3DDrip.GetParameterAtPoint(poly3DDrip.GetClosestPointTo(pt, false)));
                }

                if(intParameters.Count == 0)
                {
                    IsValid = false;
                    return;
                }

                intParameters.Sort();

                int i = 0;

                // Example: crossings at parameters 1.2, 2.5 and 4.0 with intersect 2 split the
                // drip into four pieces. The loop keeps the first two, which is the drip from its
                // start to the crossing at 2.5.
                DBObjectCollection curveSegments = poly3DDrip.GetSplitCurves(new Autodesk.AutoCAD.Geometry.DoubleCollection(intParameters.ToArray()));

                while (i < intersect && i < curveSegments.Count)
                {
                    List<Point3d> ptsCalc = PolylineUtils.GetPolyline3dPoints(curveSegments[i] as Polyline3d);
                    Point3dListDripCalc = Point3dListDripCalc.Concat(ptsCalc).ToList();
                    i++;
                }
                foreach (DBObject segment in curveSegments) { segment.Dispose(); }
                // Neighbouring pieces share their split point, so duplicate points are removed
                // before the polyline is built.
                Point3dListDripCalc = Point3dListDripCalc.Distinct().ToList();

                Poly3dDripCalc = PolylineUtils.Create3DPolylineFromPointList(Point3dListDripCalc);
                IsValid = true; 
            }
        }
    }
}
