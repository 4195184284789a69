// Stand-in for the CAD host's API (Autodesk.Civil.DatabaseServices): sites, feature lines and corridors.
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public class Site : DBObject
    {
        public string Name { get; set; }
    }

    public class FeatureLine : Entity
    {
        private readonly List<Point3d> points;

        internal FeatureLine(string name, ObjectId siteId, List<Point3d> points)
        {
            Name = name;
            SiteId = siteId;
            this.points = points;
        }

        public string Name { get; set; }
        public ObjectId SiteId { get; }
        public int PointsCount => points.Count;

        /// <summary>
        /// The point type is ignored and every stored point is returned; Civil 3D returns only the
        /// PI points or only the elevation points when asked for those types.
        /// </summary>
        public Point3dCollection GetPoints(FeatureLinePointType type)
        {
            return new Point3dCollection(points.ToArray());
        }

        internal override IList<Point3d> Vertices()
        {
            return points;
        }

        internal override double PickDistance(Point2d pt)
        {
            return PlanDistance(pt, points);
        }
    }

    public class Corridor : Entity
    {
        private readonly Baseline baseline = new Baseline();

        public string Name { get; set; }
        public IEnumerable<Baseline> Baselines => new[] { baseline };

        internal void AddFeatureLine(CorridorFeatureLine line)
        {
            baseline.MainBaselineFeatureLines.Collections.Add(new FeatureLineCollection(line));
        }

        internal override double PickDistance(Point2d pt)
        {
            double best = double.MaxValue;
            foreach (FeatureLineCollection collection in baseline.MainBaselineFeatureLines.FeatureLineCollectionMap)
            {
                foreach (CorridorFeatureLine line in collection)
                {
                    best = System.Math.Min(best, PlanDistance(pt, line.Points));
                }
            }
            return best;
        }
    }

    public class Baseline
    {
        public BaselineFeatureLines MainBaselineFeatureLines { get; } = new BaselineFeatureLines();
    }

    public class BaselineFeatureLines
    {
        internal readonly List<FeatureLineCollection> Collections = new List<FeatureLineCollection>();

        public IEnumerable<FeatureLineCollection> FeatureLineCollectionMap => Collections;
    }

    public class FeatureLineCollection : IEnumerable<CorridorFeatureLine>
    {
        private readonly List<CorridorFeatureLine> lines;

        internal FeatureLineCollection(params CorridorFeatureLine[] lines)
        {
            this.lines = new List<CorridorFeatureLine>(lines);
        }

        public IEnumerator<CorridorFeatureLine> GetEnumerator()
        {
            return lines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class CorridorFeatureLine
    {
        internal readonly List<Point3d> Points;

        internal CorridorFeatureLine(string codeName, List<Point3d> points)
        {
            CodeName = codeName;
            Points = points;
        }

        public string CodeName { get; }
        public IEnumerable<FeatureLinePoint> FeatureLinePoints => Points.ConvertAll(p => new FeatureLinePoint(p));
    }

    public class FeatureLinePoint
    {
        internal FeatureLinePoint(Point3d xyz)
        {
            XYZ = xyz;
        }

        public Point3d XYZ { get; }
    }
}
