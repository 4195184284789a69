/*
 * Draws temporary plan markers (a 3D polyline, lines joining consecutive points, one line per
 * segment, small crosses) through the host's transient manager, with nothing added to the drawing
 * database. Each drawing method builds entities and passes them to AddMarker, which sets colour
 * and line weight, shows the entity and records it in Markers. ClearTransientGraphics erases and
 * disposes every entity of the collection it is given and then empties it, so passing Markers
 * removes everything drawn since the last clear.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    /// <summary>
    /// Draws temporary graphics through the host's transient manager and keeps them in Markers
    /// so they can be cleared again.
    /// </summary>
    public class TransientGraphics
    {
        /// <summary>
        /// Entities shown by AddMarker, in the order they were added; they stay here until a
        /// ClearTransientGraphics call is given this collection.
        /// </summary>
        public DBObjectCollection Markers = new DBObjectCollection();

        public void AddTransientGraphicsPolyline(Database db, List<Point3d> points, Color colour, LineWeight lineWeight)
        {
            // One open polyline (the false argument) through all the points in list order.
            AddMarker(new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(points.ToArray()), false), colour, lineWeight);
        }

        public void AddTransientGraphicsLines(Database db, List<Point3d> points, Color colour, LineWeight lineWeight)
        {
            // Starting at 1 pairs each point with the one before it, so 3 points give 2 lines, and
            // zero or one point draws nothing.
            for (var i = 1; i < points.Count; i++)
            {
                AddMarker(new Line(points[i - 1], points[i]), colour, lineWeight);
            }
        }

        /// <summary>
        /// One line per segment in the segment's own depth-band colour.
        /// </summary>
        public void AddTransientGraphicsSegments(Database db, List<AquaplaneSegment> segments, Color colour, LineWeight lineWeight)
        {
            foreach (AquaplaneSegment segment in segments)
            {
                AddMarker(new Line(segment.SegmentPt1, segment.SegmentPt2), segment.SegmentColour, lineWeight);
            }
        }

        /// <summary>
        /// A small cross of two lines centred on the point.
        /// </summary>
        public void AddTransientGraphicsCross(Database db, Point2d point, Color colour, LineWeight lineWeight)
        {
            // Half the arm length: for the point (10,20) the arms run from (9.5,19.5) to
            // (10.5,20.5) and from (9.5,20.5) to (10.5,19.5), both at Z 0.
            double size = 0.5;
            AddMarker(new Line(new Point3d(point.X - size, point.Y - size, 0), new Point3d(point.X + size, point.Y + size, 0)), colour, lineWeight);
            AddMarker(new Line(new Point3d(point.X - size, point.Y + size, 0), new Point3d(point.X + size, point.Y - size, 0)), colour, lineWeight);
        }

        public void ClearTransientGraphics(DBObjectCollection markers)
        {
            foreach (DBObject marker in markers)
            {
                // Erased from the display before Dispose, so the transient manager holds no entity
                // that has been disposed; the empty collection matches the one passed when adding.
                TransientManager.CurrentTransientManager.EraseTransient(marker, new IntegerCollection());
                marker.Dispose();
            }
            // Cleared only after the loop, since removing items while foreach enumerates the
            // collection would throw.
            markers.Clear();
        }

        private void AddMarker(Entity entity, Color colour, LineWeight lineWeight)
        {
            entity.Color = colour;
            entity.LineWeight = lineWeight;
            TransientManager.CurrentTransientManager.AddTransient(entity, TransientDrawingMode.DirectShortTerm, 128, new IntegerCollection());
            Markers.Add(entity);
        }
    }
}
