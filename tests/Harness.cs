using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Consulting.C3D.Aquaplaning;
using Autodesk.Consulting.C3D.Aquaplaning.Data;
using Autodesk.Consulting.C3D.Aquaplaning.XML;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Aquaplaning.Tests
{
    /// <summary>
    /// A drawing in a fresh temp folder, the window's controls, typed input and captured output.
    /// Disposing closes every window a test left open.
    /// </summary>
    public class Harness : IDisposable
    {
        // A plane TIN over 0..10 x 0..10 falling 4% towards y=0: a drip from (5,9) runs straight
        // down x=5 through (5,7.5), (5,5), (5,2.5) to (5,0). Site feature line Kerb at y=1;
        // corridor Road with codes ETW (y=3), Lane (y=4) and Crown (y=8) over x 0..20.
        public const string Plane =
            "tin Plane\n" +
            "tri 0,0,100 10,0,100 10,5,100.2\ntri 0,0,100 10,5,100.2 0,5,100.2\n" +
            "tri 0,5,100.2 10,5,100.2 10,10,100.4\ntri 0,5,100.2 10,10,100.4 0,10,100.4\n" +
            "site Site1\nfeatureline Kerb 0,1,100.04 20,1,100.04\n" +
            "corridor Road\ncode ETW 0,3,100.12 20,3,100.12\ncode Lane 0,4,100.16 20,4,100.16\n" +
            "code Crown 0,8,100.32 20,8,100.32\n";

        // A second TIN "Second" over 100..110 x 0..10, falling the same way.
        public const string TwoTins = Plane +
            "tin Second\ntri 100,0,100 110,0,100 110,10,100.4\ntri 100,0,100 110,10,100.4 100,10,100.4\n";

        /// <summary>Everything printed since Open.</summary>
        public static readonly StringBuilder Log = new StringBuilder();

        public string Dir { get; private set; }
        public string DrawingPath { get; private set; }

        public void Open(string drawing = Plane)
        {
            Dir = Path.Combine(Path.GetTempPath(), "aq-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            DrawingPath = Path.Combine(Dir, "road.txt");
            File.WriteAllText(DrawingPath, drawing);
            XMLUtils.xmlFileName = Path.Combine(Dir, "DripSettings.xml");
            Logger.LogFile = Path.Combine(Dir, "DripLog.txt");
            AcApp.DocumentManager.Open(DrawingPath);
            Log.Clear();
        }

        /// <summary>Runs the action with the given standard input and returns what it printed.</summary>
        public static string Run(string input, Action action)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetIn(oldIn); Console.SetOut(oldOut); Log.Append(output); }
            return output.ToString();
        }

        public static T Ctl<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        public static string Click(Form form, string button, string input = "") =>
            Run(input, () => Ctl<Button>(form, button).PerformClick());

        public static void Set(Form form, string box, string text) => Ctl<Control>(form, box).Text = text;

        public frmDrip Window()
        {
            var form = new frmDrip();
            form.Show();
            return form;
        }

        /// <summary>
        /// The window with good inputs, the Kerb picked as terminator and a drip picked at (5,9).
        /// </summary>
        public frmDrip Ready(frmDrip form = null)
        {
            form = form ?? Window();
            Click(form, "btnTerminator", "15,1.2\n");
            Click(form, "btnPoint", "5,9\n\n");
            Set(form, "txtIntersection", "1");
            Set(form, "txtTextureDepth", "1");
            Set(form, "txtIntensity", "50");
            Ctl<ComboBox>(form, "cmbDesignSpeed").SelectedItem = 70;
            Ctl<CheckBox>(form, "chkFriction").Checked = false;
            return form;
        }

        /// <summary>
        /// Runs the action while a timer hands every other window that opens (a dialog or a
        /// message box) to answer.
        /// </summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => !(f is frmDrip)).ToList())
                {
                    answer(other);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        public static int OpenWindows => Application.OpenForms.OfType<frmDrip>().Count();

        public static frmDrip OpenWindow => Application.OpenForms.OfType<frmDrip>().Single();

        public void Dispose()
        {
            Run("", () =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    form.Dispose();
                }
            });
            Commands.counter = 0;
            try { if (Dir != null) Directory.Delete(Dir, true); }
            catch (IOException) { }
        }
    }
}
