// Stand-in for the CAD host's API (Autodesk.AutoCAD.EditorInput): the command line reads typed lines from Console.In.
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        None,
        Cancel,
        Error,
        Keyword,
        Other
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }

        public bool AllowNone { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        private readonly List<KeyValuePair<Type, bool>> allowed = new List<KeyValuePair<Type, bool>>();

        public PromptEntityOptions(string message) : base(message)
        {
        }

        internal string RejectMessage { get; private set; } = "";

        public void SetRejectMessage(string message)
        {
            RejectMessage = message;
        }

        /// <summary>
        /// No order check here; AutoCAD throws unless SetRejectMessage has been called before
        /// AddAllowedClass.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }

        internal bool Allows(Entity entity)
        {
            return allowed.Count == 0 || allowed.Exists(a => a.Value ? entity.GetType() == a.Key : a.Key.IsInstanceOfType(entity));
        }
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
    }

    public class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }
    }

    public class PromptEntityResult : PromptResult
    {
        public ObjectId ObjectId { get; internal set; }
        public Point3d PickedPoint { get; internal set; }
    }

    public class Editor
    {
        private readonly Document document;

        internal Editor(Document document)
        {
            this.document = document;
        }

        public void WriteMessage(string message)
        {
            Console.Out.Write(message);
        }

        // "x,y" or "x,y,z" gives a point; an empty line gives None (if allowed); end of input cancels.
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                Console.Out.Write(options.Message);
                string line = Console.In.ReadLine();
                if (line == null)
                {
                    return new PromptPointResult { Status = PromptStatus.Cancel };
                }
                if (line.Trim().Length == 0)
                {
                    if (options.AllowNone)
                    {
                        return new PromptPointResult { Status = PromptStatus.None };
                    }
                    continue;
                }
                if (TryParsePoint(line, out Point3d pt))
                {
                    return new PromptPointResult { Status = PromptStatus.OK, Value = pt };
                }
                Console.Out.WriteLine("Invalid point.");
            }
        }

        // "x,y" picks the nearest allowed entity within PICKBOX units; an empty line or end of input cancels.
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                Console.Out.Write(options.Message);
                string line = Console.In.ReadLine();
                if (line == null || line.Trim().Length == 0)
                {
                    return new PromptEntityResult { Status = PromptStatus.Cancel };
                }
                if (!TryParsePoint(line, out Point3d pt))
                {
                    Console.Out.WriteLine("Invalid point.");
                    continue;
                }
                // PICKBOX is used as a distance in drawing units (3, from the fixed system
                // variable), unlike AutoCAD, where it is a size in pixels.
                double pickBox = Convert.ToDouble(Application.GetSystemVariable("PICKBOX"));
                ObjectId best = ObjectId.Null;
                double bestDistance = double.MaxValue;
                foreach (ObjectId id in document.Database.ModelSpace)
                {
                    var entity = (Entity)id.GetObject(OpenMode.ForRead);
                    double d = entity.PickDistance(new Point2d(pt.X, pt.Y));
                    // Entities that keep the base PickDistance of double.MaxValue can never be
                    // picked, and the strict less-than keeps the first of two entities at equal
                    // distance.
                    if (d <= pickBox && d < bestDistance && options.Allows(entity))
                    {
                        best = id;
                        bestDistance = d;
                    }
                }
                if (!best.IsNull)
                {
                    // The picked point's Z is always 0, whatever Z was typed.
                    return new PromptEntityResult { Status = PromptStatus.OK, ObjectId = best, PickedPoint = new Point3d(pt.X, pt.Y, 0) };
                }
                Console.Out.Write(options.RejectMessage);
            }
        }

        // One screen pixel is one drawing unit, with the screen's Y pointing down.
        public System.Windows.Point PointToScreen(Point3d pt, int viewportNumber)
        {
            return new System.Windows.Point(pt.X, -pt.Y);
        }

        public Point3d PointToWorld(System.Windows.Point pt, int viewportNumber)
        {
            return new Point3d(pt.X, -pt.Y, 0);
        }

        private static bool TryParsePoint(string text, out Point3d pt)
        {
            pt = new Point3d();
            string[] c = text.Trim().Split(',');
            var v = new double[3];
            if (c.Length < 2 || c.Length > 3)
            {
                return false;
            }
            for (int i = 0; i < c.Length; i++)
            {
                if (!double.TryParse(c[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    return false;
                }
            }
            pt = new Point3d(v[0], v[1], v[2]);
            return true;
        }
    }
}
