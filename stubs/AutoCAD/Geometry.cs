// Stand-in for the CAD host's API (Autodesk.AutoCAD.Geometry): points and plain value collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public double GetDistanceTo(Point2d other)
        {
            return Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y));
        }
    }

    public struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public bool Equals(Point3d other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            return obj is Point3d p && Equals(p);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }
    }

    public class Point3dCollection : Collection<Point3d>
    {
        public Point3dCollection()
        {
        }

        public Point3dCollection(Point3d[] points) : base(new List<Point3d>(points))
        {
        }
    }

    public class DoubleCollection : Collection<double>
    {
        public DoubleCollection()
        {
        }

        public DoubleCollection(double[] values) : base(new List<double>(values))
        {
        }
    }

    public class IntegerCollection : Collection<int>
    {
    }
}
