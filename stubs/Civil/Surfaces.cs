// Stand-in for the CAD host's API (Autodesk.Civil.DatabaseServices): TIN surfaces and the waterdrop path over them.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public abstract class Surface : Entity
    {
        public string Name { get; set; }
    }

    public class TinSurface : Surface
    {
        internal readonly List<Point3d[]> Triangles = new List<Point3d[]>();

        public TinSurface()
        {
            Analysis = new TinSurfaceAnalysis(this);
        }

        public TinSurfaceAnalysis Analysis { get; }
    }

    public class TinSurfaceAnalysis
    {
        private const double Tiny = 1e-9;
        private readonly TinSurface surface;

        internal TinSurfaceAnalysis(TinSurface surface)
        {
            this.surface = surface;
        }

        // The path of steepest descent from the point, appended to model space as a 3D polyline.
        public ObjectIdCollection CreateWaterdrop(Point2d location, WaterdropObjectType objectType)
        {
            List<Point3d> path = Trace(location.X, location.Y);
            var ids = new ObjectIdCollection();
            // No path leaves the collection empty.
            if (path.Count < 2)
            {
                return ids;
            }
            var poly = new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(path.ToArray()), false);
            ids.Add(surface.Database.ModelSpace.AppendEntity(poly));
            return ids;
        }

        private List<Point3d> Trace(double x, double y)
        {
            var path = new List<Point3d>();
            int current = -1;
            double dx = 0, dy = 0, s = 0;
            // Of the triangles holding the start, take one whose descent runs into it.
            foreach (int t in Containing(x, y, -1))
            {
                if (path.Count == 0)
                {
                    path.Add(new Point3d(x, y, Height(t, x, y)));
                }
                if (Descent(t, out dx, out dy) && (s = Exit(t, x, y, dx, dy)) > Tiny)
                {
                    current = t;
                    break;
                }
            }
            for (int n = 0; current >= 0 && n < 10000; n++)
            {
                x += s * dx;
                y += s * dy;
                path.Add(new Point3d(x, y, Height(current, x, y)));
                // The next triangle holds a point a tiny step further along the flow; none means the path left the surface.
                int previous = current;
                current = -1;
                foreach (int t in Containing(x + 1e-6 * dx, y + 1e-6 * dy, previous))
                {
                    current = t;
                    break;
                }
                // Stop on a flat triangle, or where the new descent leads straight back out (a valley).
                if (current < 0 || !Descent(current, out dx, out dy) || (s = Exit(current, x, y, dx, dy)) <= Tiny)
                {
                    break;
                }
            }
            return path;
        }

        private IEnumerable<int> Containing(double x, double y, int exclude)
        {
            for (int t = 0; t < surface.Triangles.Count; t++)
            {
                if (t != exclude && Barycentric(t, x, y, out double a, out double b, out double c) && a >= -Tiny && b >= -Tiny && c >= -Tiny)
                {
                    yield return t;
                }
            }
        }

        private bool Barycentric(int t, double x, double y, out double la, out double lb, out double lc)
        {
            Point3d a = surface.Triangles[t][0], b = surface.Triangles[t][1], c = surface.Triangles[t][2];
            double det = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
            la = lb = lc = 0;
            if (Math.Abs(det) < 1e-12)
            {
                return false;
            }
            la = ((b.Y - c.Y) * (x - c.X) + (c.X - b.X) * (y - c.Y)) / det;
            lb = ((c.Y - a.Y) * (x - c.X) + (a.X - c.X) * (y - c.Y)) / det;
            lc = 1 - la - lb;
            return true;
        }

        private double Height(int t, double x, double y)
        {
            Barycentric(t, x, y, out double la, out double lb, out double lc);
            return la * surface.Triangles[t][0].Z + lb * surface.Triangles[t][1].Z + lc * surface.Triangles[t][2].Z;
        }

        // Unit plan direction of steepest descent on the triangle's plane; false when flat.
        private bool Descent(int t, out double dx, out double dy)
        {
            Point3d a = surface.Triangles[t][0], b = surface.Triangles[t][1], c = surface.Triangles[t][2];
            double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
            double vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
            double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
            dx = nx / nz;
            dy = ny / nz;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (!(length > 1e-12))
            {
                return false;
            }
            dx /= length;
            dy /= length;
            return true;
        }

        // Plan distance along (dx,dy) from a point of the triangle to where the ray leaves it.
        private double Exit(int t, double x, double y, double dx, double dy)
        {
            Barycentric(t, x, y, out double a0, out double b0, out double c0);
            Barycentric(t, x + dx, y + dy, out double a1, out double b1, out double c1);
            double[] at = { a0, b0, c0 };
            double[] rate = { a1 - a0, b1 - b0, c1 - c0 };
            double s = double.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (rate[i] < -1e-15)
                {
                    s = Math.Min(s, (at[i] < 1e-10 ? 0 : at[i]) / -rate[i]);
                }
            }
            return s == double.MaxValue ? 0 : s;
        }
    }
}
