/*
 * Turns a drainage path, given as an ordered list of 3D points, into water depths for each
 * segment, colours the segments by depth band, and summarises the whole path. Aquaplane's
 * constructor builds one AquaplaneSegment per consecutive point pair. Each segment measures plan
 * length and profile area from the path start up to its own end point, so its length, slope and
 * depth describe the path so far, and the last segment covers the full path. Speed, friction,
 * texture depth and intensity come from the frmDrip form, and transient graphics are drawn from
 * the segment list.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;
using System;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.Consulting.C3D.Aquaplaning.Data
{
    /// <summary>
    /// Aquaplane class - all points, points list etc
    /// </summary>
    public class Aquaplane
    {
        protected Database db;
        private WaterdropCalc waterDropCalc;
        private frmDrip frmDrip;
        /// <summary>
        /// Entry k-1 ends at point k of the path; entries are added in path order by
        /// GetAquaplaneSegments.
        /// </summary>
        public List<AquaplaneSegment> AquaplaneSegments;
        /// <summary>
        /// The three ascending depth limits used to colour the segments; assigned only after all
        /// segments are built.
        /// </summary>
        public List<double> DepthRange { get; set; }
        public Polyline3d Poly3DAquaplaneCalc;
        public bool IsValid;
        public double Length;
        public double Slope;
        public double Depth;
        public string Result;
        public string Calcs1;
        public string Calcs2;
        protected TransientGraphics tempGraphics;

        /// <summary>
        /// Leaves every field at its default, including a null tempGraphics, so the graphics
        /// methods below need the other constructor.
        /// </summary>
        public Aquaplane()
        {
        }

        public Aquaplane(Database db, WaterdropCalc waterDropCalc, frmDrip frmDrip)
        {
            this.db = db;
            this.waterDropCalc = waterDropCalc;
            this.frmDrip = frmDrip;

            Result = "";
            Calcs1 = "";
            Calcs2 = "";
            IsValid = false;

            tempGraphics = new TransientGraphics();

            AquaplaneSegments = new List<Data.AquaplaneSegment>();
            GetAquaplaneSegments(waterDropCalc.Point3dListDripCalc);

            // The last segment's values are cumulative over the whole path, so they become the
            // summary; with fewer than two points the list is empty and this index throws.
            Calcs1 = "Length of drainage path = " + AquaplaneSegments[AquaplaneSegments.Count - 1].Length.ToString("0.000") + "m\r\n";
            Calcs2 = "Slope of drainage path = " + AquaplaneSegments[AquaplaneSegments.Count - 1].Slope.ToString("0.000") + "%\r\n";
            Result = "Aquaplaning depth = " + AquaplaneSegments[AquaplaneSegments.Count - 1].Depth.ToString("0.000") + "mm";

            IsValid = true;
        }

        /// <summary>
        /// Calculate the propery of each of the aquaplane segments
        /// </summary>
        /// <param name="ptList"></param>
        private void GetAquaplaneSegments(List<Point3d> ptList)
        {
            // The limits are chosen once for the whole path from the form's speed and friction
            // setting.
            List<double> ddLst = GetAquaplaneDepthRanges(Convert.ToDouble(frmDrip.DesignSpeed), frmDrip.Friction);

            // Starts at 1 because segment ct spans points ct-1 to ct.
            for (var ct = 1; ct < ptList.Count; ct++)
            {
                AquaplaneSegment segment = new AquaplaneSegment(ct, ptList, frmDrip);
                // Set colour of segment using depth result
                if (segment.Depth <= ddLst[0])
                {
                    // Each band includes its upper limit, so a depth equal to a limit takes the
                    // lower band's colour. Example with limits 2.5/3.2/4.0: a depth of 3.0 gets
                    // index 2, 4.0 gets index 40 and 4.1 gets index 1.
                    segment.SegmentColour = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByColor, 3);
                }
                else if (segment.Depth > ddLst[0] && segment.Depth <= ddLst[1])
                {
                    segment.SegmentColour = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByColor, 2);
                }
                else if (segment.Depth > ddLst[1] && segment.Depth <= ddLst[2])
                {
                    segment.SegmentColour = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByColor, 40);
                }
                else
                {
                    // Also catches NaN and infinite depths, since every comparison above is false
                    // for NaN and infinity exceeds every limit.
                    segment.SegmentColour = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByColor, 1);
                }
                AquaplaneSegments.Add(segment);
            }
            DepthRange = ddLst;
        }

        /// <summary>
        /// Retrieve the depth ranges
        /// </summary>
        /// <param name="designSpeed"></param>
        /// <param name="friction"></param>
        /// <returns></returns>
        private List<double> GetAquaplaneDepthRanges(double designSpeed, bool friction)
        {
            List<double> ddLst = new List<double>();
            // The looser limits 2.5/4.0/5.0 apply only below 80 with friction off. Any other
            // combination uses 2.5/3.2/4.0.
            if (designSpeed < 80 && friction == false)
            {
                ddLst.Add(2.5);
                ddLst.Add(4.0);
                ddLst.Add(5.0);
            }
            else
            {
                ddLst.Add(2.5);
                ddLst.Add(3.2);
                ddLst.Add(4.0);
            }
            return ddLst;
        }

        /// <summary>
        /// Calculate distance between two points
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        internal static double DistanceBetweenTwoPoints(Point3d pt1, Point3d pt2)
        {
            // Drops Z, so the result is the plan (XY) distance, matching how segment lengths are
            // measured in AquaplaneSegment.
            Point2d pt2d1 = new Point2d(pt1.X, pt1.Y);
            Point2d pt2d2 = new Point2d(pt2.X, pt2.Y);
            return pt2d1.GetDistanceTo(pt2d2);
        }

        /// <summary>
        /// Add transient graphics
        /// </summary>
        public void AddTransientGraphicsSegments()
        {
            // Hands the whole segment list, one fixed RGB colour and a lineweight to the
            // TransientGraphics helper that keeps the markers.
            tempGraphics.AddTransientGraphicsSegments(db, AquaplaneSegments, Autodesk.AutoCAD.Colors.Color.FromRgb(0, 50, 255), AutoCAD.DatabaseServices.LineWeight.LineWeight060);
        }

        /// <summary>
        /// Clear transient graphics
        /// </summary>
        public void ClearTransientGraphics()
        {
            // Clears the markers recorded by this same TransientGraphics instance.
            tempGraphics.ClearTransientGraphics(tempGraphics.Markers);
        }
    }

    /// <summary>
    /// Proerties for each individual segment
    /// </summary>
    public class AquaplaneSegment
    {
        public Color SegmentColour;
        /// <summary>
        /// Plan length of this segment alone, from SegmentPt1 to SegmentPt2.
        /// </summary>
        public double LengthSegment;
        /// <summary>
        /// Plan length from the first path point to SegmentPt2, not just this segment.
        /// </summary>
        public double Length;
        /// <summary>
        /// In percent, derived from the equal-area ordinate over Length.
        /// </summary>
        public double Slope;
        public double Depth;
        /// <summary>
        /// Same formula as Depth but with a fixed texture depth of 0.4 instead of the form's value.
        /// </summary>
        public double DepthPredicted;
        public Point3d SegmentPt1;
        public Point3d SegmentPt2;
        /// <summary>
        /// Area between the profile, from the path start to SegmentPt2, and the level MinZ;
        /// stretches below that level subtract.
        /// </summary>
        public double Area;
        public double EAO;
        /// <summary>
        /// Z of SegmentPt2, used as the base level; earlier points may lie lower.
        /// </summary>
        public double MinZ;

        private int indexSeg;
        private List<Point3d> ptList;

        public AquaplaneSegment()
        {
        }
        public AquaplaneSegment(int indexSeg, List<Point3d> ptList, frmDrip frm)
        {
            this.indexSeg = indexSeg;
            this.ptList = ptList;

            SegmentPt1 = ptList[indexSeg - 1];
            SegmentPt2 = ptList[indexSeg];
            // The order matters: the EAO needs Area and Length, the slope needs the EAO, and the
            // depth needs Length and Slope.
            GetAreaUnderProfile();
            GetEqualAreaOrdinateFromArea();
            GetSlope();
            Depth = CalculateAquaplaningDepth(Convert.ToDouble(frm.TextureDepth), Convert.ToDouble(frm.Intensity));

            DepthPredicted = CalculateAquaplaningDepth(0.4, Convert.ToDouble(frm.Intensity));
        }

        /// <summary>
        /// Calculate the depth of water for each segment
        /// </summary>
        /// <param name="texDepth"></param>
        /// <param name="intensity"></param>
        /// <returns></returns>
        private double CalculateAquaplaningDepth(double texDepth, double intensity)
        {
            // Example with texture depth 1, Length 100, intensity 50 and Slope 2: 0.103 × 1 ×
            // 7.244 × 10.05 / 1.338 − 1 ≈ 4.60. A zero slope makes the quotient infinite.
            return 0.103 * Math.Pow(texDepth, 0.11) * Math.Pow(Length, 0.43) * Math.Pow(intensity, 0.59) / Math.Pow(Slope, 0.42) - texDepth;
        }

        /// <summary>
        /// Calculate the slope for each segment
        /// </summary>
        private void GetSlope()
        {
            // Example: an EAO of 2 over a Length of 20 gives 10 %. A zero Length makes both the
            // EAO and this value NaN.
            Slope = EAO / Length * 100.0;
        }

        /// <summary>
        /// Calculate the EAO from the area of the segment
        /// </summary>
        private void GetEqualAreaOrdinateFromArea()
        {
            // The height of the triangle that encloses Area over base Length, that is, the fall a
            // uniform slope would need to enclose the same area.
            EAO = Area * 2 / Length;
        }

        /// <summary>
        /// Use the z of the segment end point as base level and calculate the area under the profile up to it
        /// </summary>
        private void GetAreaUnderProfile()
        {
            // Example: points at Z 10, 9 and 8, each 10 apart in plan, with indexSeg 2: MinZ is 8
            // and the trapezoids are (2+1)/2×10 = 15 and (1+0)/2×10 = 5, so Area is 20 and Length
            // is 20, giving an EAO of 2 and a Slope of 10 %.
            MinZ = ptList[indexSeg].Z;
            for (var i = 1; i <= indexSeg; i++)
            {
                var pt1 = ptList[i - 1];
                var pt2 = ptList[i];

                double z1 = pt1.Z;
                double z2 = pt2.Z;

                // Calculate length of segment
                double length = Math.Sqrt(Math.Pow(pt2.X - pt1.X, 2) + Math.Pow(pt2.Y - pt1.Y, 2));

                // Calculate the area
                double area = (((z1 - MinZ) + (z2 - MinZ)) / 2.0 * length);

                // Length and Area start at zero because the constructor calls this once on a new
                // instance; LengthSegment keeps only the last step's length.
                Length += length;
                Area += area;
                LengthSegment = length;
            }
        }
    }

    /// <summary>
    /// FeatureLineInstance properties
    /// </summary>
    public class FeatureLineInstance
    {
        /// <summary>
        /// Points holds the feature line's vertices in order; ProfileUtils tests their plan
        /// segments against the pick box and copies them into the drainage path.
        /// </summary>
        public string Name { get; set; }
        public Point3dCollection Points { get; set; }

        public FeatureLineInstance()
        {
        }
    }
}
