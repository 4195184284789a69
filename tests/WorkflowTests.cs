/*
 * Drives the drip plug-in end to end as the host would: the command opens the window, console
 * input stands in for picks in the drawing, and printed "Transient" lines record each graphic for
 * the tests to match as text. Each test starts with Open, giving a fresh drawing and settings file
 * in its own folder, and Harness.Dispose closes every window and resets the command counter
 * afterwards. Steps within a test build on one window. Later assertions therefore rest on the
 * drip, terminator and result that earlier clicks left behind, and on static fields of frmDrip.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Consulting.C3D.Aquaplaning;
using Autodesk.Consulting.C3D.Aquaplaning.Data;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;
using ClosedXML.Excel;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using SysProcess = System.Diagnostics.Process;

namespace Aquaplaning.Tests
{
    /// <summary>One test for each thing the plug-in does, driven through the window as the host does.</summary>
    public class WorkflowTests : Harness
    {
        [Fact]
        public void CommandOpensOneWindowAtATimeAndNoneForAnUnnamedDrawing()
        {
            // Open names the drawing. A second CmdDrip while the window is up opens no second one.
            Open();
            var command = new Commands();
            command.CmdDrip();
            command.CmdDrip();
            Assert.Equal(1, OpenWindows);

            Run("", () => OpenWindow.Close());
            Assert.Equal(0, OpenWindows);
            command.CmdDrip();
            Assert.Equal(1, OpenWindows);
            Run("", () => OpenWindow.Close());

            // Add("") makes a new unnamed drawing active, and the command must then open nothing.
            AcApp.DocumentManager.Add("");
            command.CmdDrip();
            Assert.Equal(0, OpenWindows);
        }

        [Fact]
        public void WindowOpensWithSavedSettingsSurfacesAndSpeeds()
        {
            Open(TwoTins);
            // The record is written before the window opens, with DrawingName equal to the opened
            // path. The window loads it: coordinates as three-decimal text, speed 100, friction
            // on.
            File.WriteAllText(Path.Combine(Dir, "DripSettings.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Drawings><DrawingXML><DrawingName>" + DrawingPath +
                "</DrawingName><XCoord>5.000</XCoord><YCoord>9.000</YCoord><Terminator /><Intersection>2</Intersection>" +
                "<TextureDepth>0.8</TextureDepth><Intensity>60</Intensity><DesignSpeed>100</DesignSpeed><Limit>4</Limit>" +
                "<Friction>true</Friction></DrawingXML></Drawings>");

            frmDrip form = Window();

            Assert.Equal(new[] { "5.000", "9.000", "2", "0.8", "60", "4" },
                new[] { "txtCoordX", "txtCoordY", "txtIntersection", "txtTextureDepth", "txtIntensity", "txtLimit" }
                    .Select(name => Ctl<TextBox>(form, name).Text));
            Assert.True(Ctl<CheckBox>(form, "chkFriction").Checked);
            ComboBox speeds = Ctl<ComboBox>(form, "cmbDesignSpeed");
            Assert.Equal(100, speeds.SelectedItem);
            // The speed list runs from 30 to 120 in steps of 10, and both TINs are offered as
            // surfaces.
            Assert.Equal(new[] { 30, 40, 50, 60, 70, 80, 90, 100, 110, 120 }, speeds.Items.Cast<int>());
            Assert.Equal(new[] { "Plane", "Second" }, Ctl<ComboBox>(form, "cmbSurface").Items.Cast<string>());

            // An unreadable file: the error is shown and the window opens with a fresh record.
            Run("", form.Close);
            File.WriteAllText(Path.Combine(Dir, "DripSettings.xml"), "<Drawings><DrawingXML>");
            int shown = 0;
            // Every window other than frmDrip counts as the error box and is closed at once.
            // Exactly one appears, and the fields then start empty.
            Answering(box => { shown++; box.Close(); }, () => form = Window());
            Assert.Equal(1, shown);
            Assert.Equal("", Ctl<TextBox>(form, "txtIntersection").Text);
        }

        [Fact]
        public void SurfaceListSetsTheSurfaceTheWaterdropRunsOn()
        {
            Open(TwoTins);
            frmDrip form = Window();
            Ctl<ComboBox>(form, "cmbSurface").SelectedIndex = 1;

            // tinSurface is a static field, so the chosen surface holds for every later pick.
            // (105,9) traces from level 100.36, which is 100 + 9 × 0.04.
            Assert.Equal("Second", frmDrip.tinSurface.Name);
            // (105,9) lies on Second only.
            Assert.Contains("Transient added: Polyline3d RGB 0,50,255 (105.000,9.000,100.360)", Click(form, "btnPoint", "105,9\n\n"));
        }

        [Fact]
        public void TerminatorPickNamesSiteOrCorridorFeatureLineAndLetsTheUserChooseOne()
        {
            // Loose (y=6) belongs to no site.
            Open("featureline Loose 0,6,100.24 20,6,100.24\n" + Plane);
            frmDrip form = Window();
            TextBox terminator = Ctl<TextBox>(form, "txtTerminator");
            // Any selection dialog gets its second feature line chosen.
            string[] offered = null;
            Answering(dialog =>
            {
                ListBox list = Ctl<ListBox>(dialog, "lstFeatureLines");
                offered = list.Items.Cast<FeatureLineInstance>().Select(f => f.Name).ToArray();
                // Chooses the second entry, or the first when the list has only one.
                list.SelectedIndex = Math.Min(1, list.Items.Count - 1);
                Ctl<Button>(dialog, "btnOK").PerformClick();
            }, () =>
            {
                Click(form, "btnTerminator", "15,1.2\n");
                Assert.Equal("Site1-><none>", terminator.Text);
                Click(form, "btnTerminator", "15,6.2\n");
                Assert.Equal("-><none>", terminator.Text);
                Click(form, "btnTerminator", "15,8.5\n");
                Assert.Equal("Road->Crown", terminator.Text);
                // offered is still null, so no dialog opened for a single match.
                Assert.Null(offered);

                // ETW (y=3) and Lane (y=4) both lie under the pick box.
                Click(form, "btnTerminator", "15,3.5\n");
            });

            Assert.Equal(new[] { "ETW", "Lane" }, offered);
            Assert.Equal("Road->Lane", terminator.Text);
            // ptListFeatureline is static and holds the chosen line's points, here Lane at y=4.
            Assert.Equal(4, frmDrip.ptListFeatureline[0].Y);

            // Past the end of Crown no feature line lies under the pick box: no terminator is left.
            Click(form, "btnTerminator", "22.9,8\n");
            // A pick 2.9 past the end of every line finds nothing and clears both the text and the
            // static point list.
            Assert.Equal("", terminator.Text);
            Assert.Null(frmDrip.ptListFeatureline);
        }

        [Fact]
        public void EachPickTracesAFlowPathOrARedCrossUntilEnter()
        {
            Open();
            frmDrip form = Window();

            // Three picks and then a blank line. (30,30) is off the surface and gets a red cross
            // of two diagonals reaching 0.5 each way at Z 0. (5.6789,9) runs down to y=0, and the
            // blank line ends picking.
            string output = Click(form, "btnPoint", "30,30\n5.6789,9\n\n7,7\n");

            Assert.Contains("No flowpath found.", output);
            Assert.Contains("Transient added: Line RGB 255,50,0 (29.500,29.500,0.000) (30.500,30.500,0.000)", output);
            Assert.Contains("Transient added: Line RGB 255,50,0 (29.500,30.500,0.000) (30.500,29.500,0.000)", output);
            Assert.Matches(@"Transient added: Polyline3d RGB 0,50,255 \(5\.679,9\.000,100\.360\) .* \(5\.679,0\.000,100\.000\)", output);
            // Enter ended the picking: 7,7 was never read.
            Assert.Equal("5.679", Ctl<TextBox>(form, "txtCoordX").Text);
            // The fields keep the last traced pick rounded to three decimals, and the form is left
            // enabled.
            Assert.Equal("9.000", Ctl<TextBox>(form, "txtCoordY").Text);
            Assert.True(form.Enabled);
        }

        [Fact]
        public void DripSavesSettingsCutsThePathAndShowsTheResultAgainstTheLimit()
        {
            Open();
            frmDrip form = Ready();

            string output = Click(form, "btnDrip");

            // Drip saves the window's values to the settings file.
            Assert.Contains("<TextureDepth>1</TextureDepth>", File.ReadAllText(Path.Combine(Dir, "DripSettings.xml")));
            // Cut at the Kerb (y=1): 8 m at 4%; depth 0.103*8^0.43*50^0.59/4^0.42 - 1 = 0.415 mm, under 5.
            Assert.Equal("Aquaplaning depth = 0.415mm", Ctl<Label>(form, "lblAquaplaningResult").Text);
            Assert.Equal("Length of drainage path = 8.000m\r\n", Ctl<Label>(form, "lblAquaplaningCalcs1").Text);
            Assert.Equal("Slope of drainage path = 4.000%\r\n", Ctl<Label>(form, "lblAquaplaningCalcs2").Text);
            Assert.Equal(Color.ForestGreen, Ctl<Label>(form, "lblAquaplaningResult").ForeColor);
            // The cut path has four legs: 9 to 7.5, 7.5 to 5, 5 to 2.5 and 2.5 to 1. Each is drawn
            // in ACI 3, the band below 2.5.
            Assert.Equal(4, Regex.Matches(output, "Transient added: Line ACI 3 ").Count);
            Assert.Contains("Line ACI 3 (5.000,2.500,100.100) (5.000,1.000,100.040)", output);

            // 500 mm/h gives 4.504 mm: above the limit 4 of high friction, in the top band.
            Set(form, "txtIntensity", "500");
            // Depth plus texture grows with intensity to the power 0.59: 1.415 × 10^0.59 = 1.415 ×
            // 3.890 = 5.504, less 1 gives 4.504. With friction the limit is 4, so the calculation
            // labels turn IndianRed and the last leg is drawn in ACI 1.
            Ctl<CheckBox>(form, "chkFriction").Checked = true;
            output = Click(form, "btnDrip");
            Assert.Equal("Aquaplaning depth = 4.504mm", Ctl<Label>(form, "lblAquaplaningResult").Text);
            Assert.Equal(Color.IndianRed, Ctl<Label>(form, "lblAquaplaningCalcs1").ForeColor);
            Assert.Contains("Transient added: Line ACI 1 (5.000,2.500,100.100) (5.000,1.000,100.040)", output);

            // A pick off the surface leaves no flow path to cut.
            Click(form, "btnPoint", "30,30\n\n");
            // After a pick off the surface, Drip has no waterdrop to cut and only warns.
            Click(form, "btnDrip");
            Assert.Equal("No Waterdrop Object found. Please select.", Ctl<Label>(form, "lblWarnings").Text);
        }

        [Fact]
        public void ReportWritesDripXlsxNextToTheDrawingOnlyForAResult()
        {
            Open();
            frmDrip form = Ready();
            string report = Path.Combine(Dir, "Drip.xlsx");

            // Before any Drip, the report is refused and no file is written.
            Click(form, "btnReport");
            Assert.Equal("Aquaplaning not valid. Please calculate.", Ctl<Label>(form, "lblWarnings").Text);
            Assert.False(File.Exists(report));

            Click(form, "btnDrip");
            Click(form, "btnReport");
            using (var book = new XLWorkbook(report))
            {
                IXLWorksheet sheet = book.Worksheet("Aquaplaning");
                // The sheet carries the window's inputs as Ready set them: intersection 1 in A10,
                // intensity 50 in A13 and speed 70 in A16.
                Assert.Equal(1.0, sheet.Cell("A10").GetDouble());
                Assert.Equal(50.0, sheet.Cell("A13").GetDouble());
                Assert.Equal(70.0, sheet.Cell("A16").GetDouble());
                Assert.Equal("Low", sheet.Cell("A19").GetString());
            }
        }

        [Fact]
        public void ClosingTheWindowErasesItsGraphics()
        {
            Open();
            var command = new Commands();
            command.CmdDrip();
            frmDrip form = Ready(OpenWindow);
            Click(form, "btnDrip");
            string closing = Run("", form.Close);
            // Closing erases the result lines that Drip drew.
            Assert.Contains("Transient erased: Line ACI 3 (5.000,2.500,100.100) (5.000,1.000,100.040)", closing);

            command.CmdDrip();
            form = OpenWindow;
            Click(form, "btnPoint", "5,9\n\n");
            closing = Run("", form.Close);
            Assert.Contains("Transient erased: Polyline3d", closing);

            // Every graphic added on the way was erased again.
            string[] lines = Log.ToString().Split('\n');
            // Log holds every output since Open. The skip is the length of "Transient " (10) and
            // ": " (2) plus the verb, which leaves just the shape text; sorting lets the added and
            // erased lists compare equal, repeats included.
            Func<string, string[]> shapes = verb => lines.Where(l => l.Contains("Transient " + verb + ": "))
                .Select(l => l.Substring(l.IndexOf("Transient " + verb + ": ") + verb.Length + 12)).OrderBy(l => l).ToArray();
            Assert.NotEmpty(shapes("added"));
            Assert.Equal(shapes("added"), shapes("erased"));
        }

        [Fact]
        public void LoggerAndExistingInstanceCheck()
        {
            Open();
            Logger.LogText("first");
            Logger.LogText("second");
            // Each call appends one line ending in ": " and the message; the second line is
            // checked for today's long date.
            string[] log = File.ReadAllLines(Logger.LogFile);
            Assert.Equal(2, log.Length);
            Assert.EndsWith(": first", log[0]);
            Assert.Contains(DateTime.Now.ToLongDateString(), log[1]);

            // Mono names this process after its assembly (xunit.console) but any other process after
            // its executable file, so a second process of the same name is a program file of that name.
            // Another test run on the machine counts too: wait (a while) for it to end.
            for (int wait = 0; wait < 60 && SystemUtils.CheckForExistingInstance(); wait++) System.Threading.Thread.Sleep(500);
            Assert.False(SystemUtils.CheckForExistingInstance());
            // A copy of /bin/sleep named after this process and run for 30 seconds is a second
            // process of the same name, so the check turns true. It is then killed and waited for,
            // so the last check sees it gone.
            string twin = Path.Combine(Dir, SysProcess.GetCurrentProcess().ProcessName);
            File.Copy("/bin/sleep", twin);
            using (SysProcess child = SysProcess.Start(twin, "30"))
            {
                try
                {
                    Assert.True(SystemUtils.CheckForExistingInstance());
                }
                finally
                {
                    child.Kill();
                    child.WaitForExit();
                }
            }
            Assert.False(SystemUtils.CheckForExistingInstance());
        }

        [Fact]
        public void PolylineAndExcelHelpers()
        {
            Open();
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            var points = new[] { new Point3d(0, 0, 0), new Point3d(3, 4, 10), new Point3d(3, 10, 0) }.ToList();

            // Length is measured in plan with Z ignored: 5 + 6 = 11, given as text with three
            // decimals.
            Assert.Equal("11.000", PolylineUtils.GetPolyline2dLength(PolylineUtils.Create3DPolylineFromPointList(points)));
            // The 2D polyline is committed to the drawing, and GetPolyline reads it back.
            Polyline plan = PolylineUtils.Create2DPolylineFromPointList(db, points);
            Assert.False(plan.ObjectId.IsNull);
            // Adding a transient prints its vertices, which shows what GetPolyline read back: the
            // plan points, with Z flattened to 0.
            Assert.Contains("(0.000,0.000,0.000) (3.000,4.000,0.000) (3.000,10.000,0.000)", Run("", () =>
                Autodesk.AutoCAD.GraphicsInterface.TransientManager.CurrentTransientManager.AddTransient(
                    PolylineUtils.GetPolyline(db, plan.ObjectId), 0, 0, null)));
            // A surface's id is not a polyline, so GetPolyline gives null.
            Assert.Null(PolylineUtils.GetPolyline(db, CivilApplication.ActiveDocument.GetSurfaceIds()[0]));
            // A 3D polyline in the drawing is read through its vertex ids.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                var space = (BlockTableRecord)tr.GetObject(table[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                Polyline3d drawn = PolylineUtils.Create3DPolylineFromPointList(points);
                space.AppendEntity(drawn);
                tr.AddNewlyCreatedDBObject(drawn, true);
                Assert.Equal("11.000", PolylineUtils.GetPolyline2dLength(drawn));
                tr.Commit();
            }

            frmDrip form = Ready();
            Click(form, "btnDrip");
            // The form's private aquaplane field is read by reflection to build the ExcelUtils.
            var aquaplane = (Aquaplane)typeof(frmDrip).GetField("aquaplane", System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).GetValue(form);
            ExcelUtils excel = null;
            Run("", () => excel = new ExcelUtils(form, aquaplane, AcApp.DocumentManager.MdiActiveDocument));

            // ReadCell counts from 0, so (0,0) is A1 and (9,0) is A10, read as the text "1".
            // WriteToCell(0,9) lands in J1, and an empty cell reads as "".
            Assert.Equal("Aquaplaning Potential Assessment", excel.ReadCell(0, 0));
            Assert.Equal("1", excel.ReadCell(9, 0));
            excel.WriteToCell(0, 9, "note");
            Assert.Equal("note", excel.ReadCell(0, 9));
            Assert.Equal("", excel.ReadCell(0, 12));
            // Fills K1:L2; ReadRange reads K1:M2 (1-based), the empty M1 and M2 as "".
            excel.WriteRange(0, 10, 2, 12, new[,] { { "a", "b" }, { "c", "d" } });
            // ReadRange counts from 1 and gives the values row by row.
            Assert.Equal(new[] { "a", "b", "", "c", "d", "" }, excel.ReadRange(1, 11, 2, 13).Cast<string>());
            excel.SelectWorksheet(1);
            excel.ProtectSheet();
            // Save writes Drip.xlsx beside the drawing, which ClosedXML then opens to confirm the
            // protection and the written cells.
            excel.Save();
            using (var book = new XLWorkbook(Path.Combine(Dir, "Drip.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet("Aquaplaning");
                Assert.True(sheet.IsProtected);
                Assert.Equal("note", sheet.Cell("J1").GetString());
                Assert.Equal("d", sheet.Cell("L2").GetString());
            }
        }
    }
}
