// Stand-in for the CAD host's API (Autodesk.AutoCAD.DatabaseServices): entities with colour, line weight and plain geometry.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum LineWeight
    {
        ByLineWeightDefault = -3,
        ByBlock = -2,
        ByLayer = -1,
        LineWeight000 = 0,
        LineWeight060 = 60,
        LineWeight070 = 70
    }

    public enum Intersect
    {
        OnBothOperands,
        ExtendThis,
        ExtendArgument,
        ExtendBoth
    }

    public abstract class Entity : DBObject
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;

        // Vertices in order, for printing and for plan geometry.
        internal virtual IList<Point3d> Vertices()
        {
            return new Point3d[0];
        }

        // Plan distance from a point to the entity, as seen by a pick.
        internal virtual double PickDistance(Point2d pt)
        {
            return double.MaxValue;
        }

        internal static double PlanDistance(Point2d p, Point3d a, Point3d b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
            return p.GetDistanceTo(new Point2d(a.X + t * dx, a.Y + t * dy));
        }

        internal static double PlanDistance(Point2d p, IList<Point3d> pts)
        {
            double best = double.MaxValue;
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                best = Math.Min(best, PlanDistance(p, pts[i], pts[i + 1]));
            }
            return best;
        }
    }

    public class Line : Entity
    {
        public Line(Point3d startPoint, Point3d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }

        internal override IList<Point3d> Vertices()
        {
            return new[] { StartPoint, EndPoint };
        }
    }

    public class Polyline : Entity
    {
        private List<Point2d> points = new List<Point2d>();

        /// <summary>
        /// Bulge and widths are ignored here, so every segment is straight with no width; AutoCAD
        /// stores them.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            points.Insert(index, pt);
        }

        public override object Clone()
        {
            var copy = (Polyline)base.Clone();
            copy.points = new List<Point2d>(points);
            return copy;
        }

        internal override IList<Point3d> Vertices()
        {
            return points.ConvertAll(p => new Point3d(p.X, p.Y, 0));
        }
    }

    public class PolylineVertex3d : Entity
    {
        public PolylineVertex3d(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }

        internal override IList<Point3d> Vertices()
        {
            return new[] { Position };
        }
    }
}
