// Stand-in for the CAD host's API (Autodesk.AutoCAD.DatabaseServices): the 3D polyline and its curve queries.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Poly3dType
    {
        SimplePoly,
        QuadSplinePoly,
        CubicSplinePoly
    }

    public class Polyline3d : Entity, IEnumerable
    {
        internal readonly List<PolylineVertex3d> VertexList = new List<PolylineVertex3d>();
        private readonly bool closed;

        public Polyline3d()
        {
        }

        public Polyline3d(Poly3dType polyType, Point3dCollection vertices, bool closed)
        {
            foreach (Point3d p in vertices)
            {
                VertexList.Add(new PolylineVertex3d(p));
            }
            this.closed = closed;
        }

        // In a database the vertices are read by id, otherwise they are the vertex objects themselves.
        public IEnumerator GetEnumerator()
        {
            foreach (var vertex in VertexList.ToArray())
            {
                if (ObjectId.IsNull)
                {
                    yield return vertex;
                }
                else
                {
                    yield return vertex.ObjectId;
                }
            }
        }

        internal override IList<Point3d> Vertices()
        {
            var pts = VertexList.ConvertAll(v => v.Position);
            if (closed && pts.Count > 1)
            {
                pts.Add(pts[0]);
            }
            return pts;
        }

        // Adds each plan crossing of the two entities, with its height taken on this polyline.
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            var a = Vertices();
            var b = entityPointer.Vertices();
            const double eps = 1e-9;
            for (int i = 0; i + 1 < a.Count; i++)
            {
                double rx = a[i + 1].X - a[i].X, ry = a[i + 1].Y - a[i].Y;
                for (int j = 0; j + 1 < b.Count; j++)
                {
                    double sx = b[j + 1].X - b[j].X, sy = b[j + 1].Y - b[j].Y;
                    double den = rx * sy - ry * sx;
                    if (Math.Abs(den) < 1e-12)
                    {
                        continue;
                    }
                    double qx = b[j].X - a[i].X, qy = b[j].Y - a[i].Y;
                    double t = (qx * sy - qy * sx) / den;
                    double u = (qx * ry - qy * rx) / den;
                    if (t < -eps || t > 1 + eps || u < -eps || u > 1 + eps)
                    {
                        continue;
                    }
                    var p = new Point3d(a[i].X + t * rx, a[i].Y + t * ry, a[i].Z + t * (a[i + 1].Z - a[i].Z));
                    bool seen = false;
                    foreach (Point3d q in points)
                    {
                        seen |= Math.Abs(q.X - p.X) < 1e-7 && Math.Abs(q.Y - p.Y) < 1e-7;
                    }
                    if (!seen)
                    {
                        points.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// extend is ignored and only the polyline itself is searched; AutoCAD, given true, also
        /// considers the curve extended past its ends.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            Closest(givenPoint, out int seg, out double t);
            return PointAt(seg + t);
        }

        /// <summary>
        /// A point off the curve is snapped to its closest point on the curve, whereas AutoCAD
        /// throws for a point that does not lie on the curve.
        /// </summary>
        public double GetParameterAtPoint(Point3d point)
        {
            Closest(point, out int seg, out double t);
            return seg + t;
        }

        // Pieces between successive parameters, from the start to the end.
        public DBObjectCollection GetSplitCurves(DoubleCollection parameters)
        {
            double end = Vertices().Count - 1;
            var sorted = new List<double>(parameters);
            sorted.Sort();
            var cuts = new List<double> { 0 };
            foreach (double p in sorted)
            {
                if (p > cuts[cuts.Count - 1] + 1e-9 && p < end - 1e-9)
                {
                    cuts.Add(p);
                }
            }
            cuts.Add(end);
            var pts = Vertices();
            var pieces = new DBObjectCollection();
            for (int k = 0; k + 1 < cuts.Count; k++)
            {
                var piece = new Point3dCollection { PointAt(cuts[k]) };
                for (int v = (int)Math.Floor(cuts[k]) + 1; v < cuts[k + 1] - 1e-9; v++)
                {
                    if (v > cuts[k] + 1e-9)
                    {
                        piece.Add(pts[v]);
                    }
                }
                piece.Add(PointAt(cuts[k + 1]));
                pieces.Add(new Polyline3d(Poly3dType.SimplePoly, piece, false));
            }
            return pieces;
        }

        private Point3d PointAt(double param)
        {
            var pts = Vertices();
            if (pts.Count < 2)
            {
                return pts[0];
            }
            int i = Math.Max(0, Math.Min((int)Math.Floor(param), pts.Count - 2));
            double t = param - i;
            Point3d a = pts[i], b = pts[i + 1];
            return new Point3d(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.Z + t * (b.Z - a.Z));
        }

        private void Closest(Point3d p, out int seg, out double param)
        {
            var pts = Vertices();
            seg = 0;
            param = 0;
            double best = double.MaxValue;
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                Point3d a = pts[i], b = pts[i + 1];
                double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
                double len2 = dx * dx + dy * dy + dz * dz;
                double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy + (p.Z - a.Z) * dz) / len2));
                double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y, ez = a.Z + t * dz - p.Z;
                double d = ex * ex + ey * ey + ez * ez;
                if (d < best)
                {
                    best = d;
                    seg = i;
                    param = t;
                }
            }
        }
    }
}
