/*
 * Checks the calculations and window rules the drip workflow rests on: where a flow path is cut at
 * a crossing line, how segment length, slope and depth build up from the path start, and which
 * band colours a segment. It also covers how lines meet in plan, the window's limit and input
 * checks, per-drawing settings records and the report layout. Points and Text turn point strings
 * into Point3d lists and back, so expected paths read as literals, and window tests call Open
 * first for a fresh drawing and settings file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Consulting.C3D.Aquaplaning;
using Autodesk.Consulting.C3D.Aquaplaning.Data;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;
using ClosedXML.Excel;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Aquaplaning.Tests
{
    /// <summary>The rules that the window's work rests on.</summary>
    public class RuleTests : Harness
    {
        /// <summary>
        /// Parses "x,y,z x,y,z" with the invariant culture; each point needs three numbers, so
        /// "0,0,3 1,2,2.5" gives two points.
        /// </summary>
        private static List<Point3d> Points(string text) => text.Split(' ').Select(p => p.Split(',')
            .Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray()).Select(c => new Point3d(c[0], c[1], c[2])).ToList();

        /// <summary>
        /// Prints up to three decimals with trailing zeros dropped and a dot separator, so
        /// (1,2,2.5) prints as "1,2,2.5" and matches the InlineData strings.
        /// </summary>
        private static string Text(IEnumerable<Point3d> points) =>
            string.Join(" ", points.Select(p => FormattableString.Invariant($"{p.X:0.###},{p.Y:0.###},{p.Z:0.###}")));

        // The zig-zag drip crosses y=2 at (1,2,2.5) and at (3,2,1.5); y=10 is never crossed.
        [Theory]
        [InlineData(1, 2, "0,0,3 1,2,2.5")]
        [InlineData(2, 2, "0,0,3 1,2,2.5 2,4,2 3,2,1.5")]
        [InlineData(0, 2, "0,0,3 2,4,2 4,0,1")]
        [InlineData(1, 10, "0,0,3 2,4,2 4,0,1")]
        public void WaterdropCalc_KeepsThePathUpToTheChosenCrossing(int intersect, double lineY, string kept)
        {
            // The drip runs (0,0,3), (2,4,2), (4,0,1). A line at y=2 meets the first leg halfway
            // at (1,2,2.5) and the second halfway at (3,2,1.5), while y=10 lies above the top at
            // y=4.
            Polyline3d drip = PolylineUtils.Create3DPolylineFromPointList(Points("0,0,3 2,4,2 4,0,1"));
            Polyline3d line = PolylineUtils.Create3DPolylineFromPointList(Points($"-1,{lineY},0 10,{lineY},0"));

            // The third argument picks the crossing that ends the path, counting from 1; with 0,
            // or with no crossing, the whole drip is kept.
            var calc = new WaterdropCalc(drip, line, intersect);

            Assert.True(calc.IsValid);
            Assert.Equal(kept, Text(calc.Point3dListDripCalc));
            Assert.Equal(kept, Text(PolylineUtils.GetPolyline3dPoints(calc.Poly3dDripCalc)));
        }

        /// <summary>
        /// Skips picking and cutting. The path goes straight into a WaterdropCalc, and the four
        /// inputs travel as strings on a throwaway frmDrip that is disposed once the Aquaplane is
        /// built.
        /// </summary>
        private static Aquaplane Build(string path, string texture, string intensity, int speed, bool friction)
        {
            using (var form = new frmDrip { TextureDepth = texture, Intensity = intensity, DesignSpeed = speed.ToString(), Friction = friction })
            {
                var calc = new WaterdropCalc { Point3dListDripCalc = Points(path) };
                return new Aquaplane(AcApp.DocumentManager.MdiActiveDocument.Database, calc, form);
            }
        }

        [Fact]
        public void Aquaplane_LengthSlopeAndDepthOfEachSegmentFromTheStart()
        {
            // Path (0,0,1.0) (3,4,0.5) (3,10,0.2), T = 0.5 mm, I = 100 mm/h. Heights are taken above
            // the end point of each segment, which always starts at the first point:
            // segment 1: L = 5 (plan), area = (0.5 + 0)/2*5 = 1.25, EAO = 2*1.25/5 = 0.5, S = 0.5/5 = 10 %,
            //   depth = 0.103*0.5^0.11*5^0.43*100^0.59/10^0.42 - 0.5 = 0.5972 mm;
            // segment 2: L = 5 + 6 = 11, area = (0.8 + 0.3)/2*5 + (0.3 + 0)/2*6 = 2.75 + 0.9 = 3.65,
            //   EAO = 7.3/11 = 0.66364, S = 0.66364/11 = 6.0331 %,
            //   depth = 0.103*0.5^0.11*11^0.43*100^0.59/6.0331^0.42 - 0.5 = 1.4041 mm; with T = 0.4: 1.4580 mm.
            Aquaplane plane = Build("0,0,1.0 3,4,0.5 3,10,0.2", "0.5", "100", 70, false);

            // Three points give two segments. Length and Area count from the first point, while
            // LengthSegment is the last leg alone, 6 of the 11 m.
            AquaplaneSegment first = plane.AquaplaneSegments[0], last = plane.AquaplaneSegments[1];
            Assert.Equal(2, plane.AquaplaneSegments.Count);
            Assert.Equal(new[] { 5, 1.25, 0.5, 10, 0.5972 }, new[] { first.Length, first.Area, first.EAO, first.Slope, first.Depth }.Select(v => Math.Round(v, 4)));
            Assert.Equal(new[] { 11, 6, 3.65, 0.6636, 6.0331, 1.4041, 1.458 },
                new[] { last.Length, last.LengthSegment, last.Area, last.EAO, last.Slope, last.Depth, last.DepthPredicted }.Select(v => Math.Round(v, 4)));
            // The Calcs lines show the last segment's totals to three decimals and end in a line
            // break; Result has none.
            Assert.Equal("Length of drainage path = 11.000m\r\n", plane.Calcs1);
            Assert.Equal("Slope of drainage path = 6.033%\r\n", plane.Calcs2);
            Assert.Equal("Aquaplaning depth = 1.404mm", plane.Result);
            Assert.True(plane.IsValid);
        }

        // One 10 m segment falling 0.1 m (S = 1 %) with T = 1: depth = 0.103*10^0.43*I^0.59 - 1, so the
        // intensity for a wanted depth d is ((d + 1)/(0.103*10^0.43))^(1/0.59).
        [Theory]
        [InlineData(70, false, 2.499, 3)]
        [InlineData(70, false, 2.501, 2)]
        [InlineData(70, false, 3.999, 2)]
        [InlineData(70, false, 4.001, 40)]
        [InlineData(70, false, 4.999, 40)]
        [InlineData(70, false, 5.001, 1)]
        [InlineData(80, false, 2.501, 2)]
        [InlineData(80, false, 3.199, 2)]
        [InlineData(80, false, 3.201, 40)]
        [InlineData(70, true, 3.999, 40)]
        [InlineData(70, true, 4.001, 1)]
        public void Aquaplane_ColoursEachSegmentByItsDepthBand(int speed, bool friction, double depth, int colour)
        {
            // Inverts the formula so the depth lands just either side of a band edge; depth 2.499
            // needs (3.499/0.27723)^1.6949, about 73.5 mm/h.
            double intensity = Math.Pow((depth + 1) / (0.103 * Math.Pow(10, 0.43)), 1 / 0.59);

            Aquaplane plane = Build("0,0,0.1 10,0,0", "1", intensity.ToString("R"), speed, friction);

            Assert.Equal(depth, plane.AquaplaneSegments[0].Depth, 6);
            // At speed 70 without friction, a depth under 2.5 gives colour 3, 2.5 to 4 gives 2, 4
            // to 5 gives 40 and over 5 gives 1. At 80, or with friction, the upper edges become
            // 3.2 and 4.
            Assert.Equal(colour, plane.AquaplaneSegments[0].SegmentColour.ColorIndex);
            Assert.Equal(speed < 80 && !friction ? new[] { 2.5, 4, 5 } : new[] { 2.5, 3.2, 4 }, plane.DepthRange);
        }

        [Theory]
        [InlineData(0, 0, 2, 2, 0, 2, 2, 0, true, 1, 1)]     // crossing
        [InlineData(0, 0, 1, 1, 1, 1, 2, 0, true, 1, 1)]     // touching at an end
        [InlineData(0, 0, 2, 0, 0, 1, 2, 1, false, 0, 0)]    // parallel
        [InlineData(0, 0, 1, 1, 3, 0, 2, 1, false, 0, 0)]    // would meet at (1.5,1.5), past both ends
        public void DoLinesIntersect_InPlanWithTheEndsIncluded(double x1, double y1, double x2, double y2,
            double x3, double y3, double x4, double y4, bool crosses, double x, double y)
        {
            var at = new PointXYZ();

            // Each line's ends sit at different heights, so the crossing rows pass only if Z is
            // ignored and the lines are met in plan.
            bool result = ProfileUtils.DoLinesIntersect(new Line(new Point3d(x1, y1, 5), new Point3d(x2, y2, 0)),
                new Line(new Point3d(x3, y3, 0), new Point3d(x4, y4, 9)), ref at);

            Assert.Equal(crosses, result);
            // Both missing rows expect at to read (0,0) afterwards.
            Assert.Equal(new[] { x, y }, new[] { at.X, at.Y });
        }

        [Theory]
        [InlineData(70, false, "5")]
        [InlineData(70, true, "4")]
        [InlineData(80, false, "4")]
        public void Window_LimitFollowsSpeedAndFriction(int speed, bool friction, string limit)
        {
            Open();
            frmDrip form = Window();
            Ctl<ComboBox>(form, "cmbDesignSpeed").SelectedItem = speed;
            Ctl<CheckBox>(form, "chkFriction").Checked = friction;

            // The text box and the Limit property agree: 5 at speed 70 without friction, otherwise
            // 4, the top edge of DepthRange.
            Assert.Equal(limit, Ctl<TextBox>(form, "txtLimit").Text);
            Assert.Equal(limit, form.Limit);
        }

        [Theory]
        [InlineData("", "1", "50", "Intersection Number must be a whole number, 0 or more.")]
        [InlineData("-1", "1", "50", "Intersection Number must be a whole number, 0 or more.")]
        [InlineData("1", "rough", "50", "Texture depth must be a number.")]
        [InlineData("1", "1", "heavy", "Rainfall intensity must be a number.")]
        public void Validations_WarnAndComputeNothing(string intersection, string texture, string intensity, string warning)
        {
            Open();
            // Ready fills every field with good values, so each row breaks only the field it
            // overwrites.
            frmDrip form = Ready();
            Set(form, "txtIntersection", intersection);
            Set(form, "txtTextureDepth", texture);
            Set(form, "txtIntensity", intensity);

            string output = Click(form, "btnDrip");

            Assert.Equal(warning, Ctl<Label>(form, "lblWarnings").Text);
            Assert.Equal("", Ctl<Label>(form, "lblAquaplaningResult").Text);
            // Each graphic added prints a "Transient" line, so its absence shows the failed check
            // drew nothing.
            Assert.DoesNotContain("Transient", output);
        }

        [Fact]
        public void XMLUtils_KeepsEachDrawingsRecordApart()
        {
            Open();
            // The copy sits in the same folder, so both drawings share the DripSettings.xml that
            // Open set, and only DrawingName tells their records apart.
            string first = DrawingPath, second = Path.Combine(Dir, "other.txt");
            File.Copy(first, second);
            frmDrip form = Ready();
            Set(form, "txtTextureDepth", "0.7");
            Click(form, "btnDrip");
            Run("", form.Close);

            AcApp.DocumentManager.Open(second);
            form = Window();
            // The second drawing has no record yet, so the first drawing's 0.7 must not appear.
            Assert.Equal("", Ctl<TextBox>(form, "txtTextureDepth").Text);
            Ready(form);
            Set(form, "txtTextureDepth", "1.3");
            Click(form, "btnDrip");
            Run("", form.Close);

            foreach (var (drawing, texture) in new[] { (first, "0.7"), (second, "1.3") })
            {
                AcApp.DocumentManager.Open(drawing);
                form = Window();
                Assert.Equal(texture, Ctl<TextBox>(form, "txtTextureDepth").Text);
                Run("", form.Close);
            }
            string xml = File.ReadAllText(Path.Combine(Dir, "DripSettings.xml"));
            // Splitting on the exact element gives one more piece than there are matches. After
            // Skip(1), Single therefore demands exactly one record per drawing, though each
            // drawing's window was opened and closed twice.
            Assert.Single(xml.Split(new[] { "<DrawingName>" + first + "</DrawingName>" }, StringSplitOptions.None).Skip(1));
            Assert.Single(xml.Split(new[] { "<DrawingName>" + second + "</DrawingName>" }, StringSplitOptions.None).Skip(1));
        }

        [Theory]
        [InlineData(70, "*Between 2.5 - 4mm", "*Between 4 - 5mm", "*Greater than 5mm")]
        [InlineData(100, "*Between 2.5 - 3.2mm", "*Between 3.2 - 4mm", "*Greater than 4mm")]
        public void Report_TableTotalAndLegend(int speed, string legend1, string legend2, string legend3)
        {
            Open();
            frmDrip form = Ready();
            Ctl<ComboBox>(form, "cmbDesignSpeed").SelectedItem = speed;
            Click(form, "btnDrip");
            Click(form, "btnReport");

            using (var book = new XLWorkbook(Path.Combine(Dir, "Drip.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet("Aquaplaning");
                Func<string, double> number = cell => Math.Round(sheet.Cell(cell).GetDouble(), 4);
                // The path cut at the Kerb: (5,9,100.36) (5,7.5,100.3) (5,5,100.2) (5,2.5,100.1) (5,1,100.04).
                Assert.Equal(new double[] { 1, 0, 100.36 }, new[] { "A30", "B30", "D30" }.Select(number));
                Assert.True(sheet.Cell("C30").IsEmpty());
                // Each later row adds one leg: B is the running distance, C the leg length, D the
                // level and G the slope in percent.
                Assert.Equal(new double[] { 2, 1.5, 1.5, 100.3, 4 }, new[] { "A31", "B31", "C31", "D31", "G31" }.Select(number));
                // Row 34 is the point on the Kerb at 8 m; H holds the depth there, 0.4148 mm.
                Assert.Equal(new double[] { 5, 8, 1.5, 100.04, 4, 0.4148 }, new[] { "A34", "B34", "C34", "D34", "G34", "H34" }.Select(number));
                Assert.True(sheet.Cell("A35").IsEmpty());
                Assert.Equal("Total (m)", sheet.Cell("B35").GetString());
                // The total row follows the last point and sums column C over exactly the point
                // rows.
                Assert.Equal("SUM(C30:C34)", sheet.Cell("C35").FormulaA1);
                Assert.Equal(new[] { legend1, legend2, legend3 }, new[] { "H40", "H41", "H42" }.Select(c => sheet.Cell(c).GetString()));
            }
        }
    }
}
