// Stand-in for the CAD host's API (Autodesk.AutoCAD.ApplicationServices): reads the plain text drawing into a database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    // One record a line: tin NAME / tri P P P / site NAME / featureline NAME P.. / corridor NAME / code CODE P..
    // A feature line before any site belongs to no site.
    internal static class DrawingFile
    {
        /// <summary>
        /// Reads the plain text records described above rather than a DWG file as AutoCAD's Open
        /// does. An unknown record type throws FormatException, and coordinates use the invariant
        /// culture, so write 1.5, not 1,5.
        /// </summary>
        internal static Database Read(string path)
        {
            var db = new Database();
            BlockTableRecord modelSpace = db.ModelSpace;
            TinSurface tin = null;
            Site site = null;
            Corridor corridor = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "tin":
                        tin = new TinSurface { Name = f[1] };
                        db.Add(tin);
                        break;
                    case "tri":
                        tin.Triangles.Add(Points(f, 1).ToArray());
                        break;
                    case "site":
                        site = new Site { Name = f[1] };
                        db.Add(site);
                        break;
                    case "featureline":
                        modelSpace.AppendEntity(new FeatureLine(f[1], site == null ? ObjectId.Null : site.ObjectId, Points(f, 2)));
                        break;
                    case "corridor":
                        corridor = new Corridor { Name = f[1] };
                        modelSpace.AppendEntity(corridor);
                        break;
                    case "code":
                        corridor.AddFeatureLine(new CorridorFeatureLine(f[1], Points(f, 2)));
                        break;
                    default:
                        throw new FormatException("Unknown drawing record: " + line);
                }
            }
            return db;
        }

        private static List<Point3d> Points(string[] fields, int from)
        {
            var points = new List<Point3d>();
            for (int i = from; i < fields.Length; i++)
            {
                string[] c = fields[i].Split(',');
                points.Add(new Point3d(Num(c[0]), Num(c[1]), Num(c[2])));
            }
            return points;
        }

        private static double Num(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
