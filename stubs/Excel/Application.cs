// Stand-in for Excel's interop (Microsoft.Office.Interop.Excel): application, workbooks and
// worksheets held in memory; SaveAs and Save write a real .xlsx through ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        public _Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        public dynamic Selection { get; internal set; }
    }

    public class Application : _Application
    {
    }

    public class Workbooks
    {
        private readonly _Application app;

        internal Workbooks(_Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// The template argument is ignored and the book always starts with one sheet; Excel opens
        /// the given template instead.
        /// </summary>
        public Workbook Add(object template = null)
        {
            var book = new Workbook();
            book.Worksheets.List.Add(new Worksheet(app, book.Worksheets) { Name = "Sheet1" });
            return book;
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> List = new List<Worksheet>();

        public Worksheet this[int index] => List[index - 1];
    }

    public class Workbook
    {
        private string path;

        public Sheets Worksheets { get; } = new Sheets();
        public dynamic ActiveSheet => Worksheets.List[0];

        public void SaveAs(object filename)
        {
            path = (string)filename;
            Save();
        }

        public void Save()
        {
            using (var book = new XLWorkbook())
            {
                foreach (Worksheet sheet in Worksheets.List)
                {
                    sheet.WriteTo(book.Worksheets.Add(sheet.Name));
                }
                book.SaveAs(path);
            }
        }

        /// <summary>
        /// Does nothing here; in Excel it closes the workbook.
        /// </summary>
        public void Close()
        {
        }
    }

    public class Worksheet
    {
        internal readonly _Application App;
        internal readonly Dictionary<(int Row, int Col), object> Values = new Dictionary<(int, int), object>();
        internal readonly List<int[]> Merged = new List<int[]>();
        private readonly Sheets owner;
        private readonly ChartObjects charts;
        private bool isProtected;
        private string password;

        internal Worksheet(_Application app, Sheets owner)
        {
            App = app;
            this.owner = owner;
            charts = new ChartObjects(app);
            Cells = new Range(this, "A:XFD");
            Range = new RangeIndexer(this);
        }

        public string Name { get; set; }
        public Range Cells { get; }
        public RangeIndexer Range { get; }
        public Shapes Shapes { get; } = new Shapes();

        public ChartObjects ChartObjects() => charts;

        public void Delete() => owner.List.Remove(this);

        public void Protect(object password = null)
        {
            isProtected = true;
            this.password = password as string;
        }

        /// <summary>
        /// The password is not checked; Excel refuses to unprotect a sheet when the password given
        /// does not match.
        /// </summary>
        public void Unprotect(object password = null) => isProtected = false;

        internal object Get(int row, int col) => Values.TryGetValue((row, col), out object value) ? value : null;

        internal void Set(int row, int col, object value)
        {
            if (value == null || value as string == "")
            {
                Values.Remove((row, col));
            }
            else
            {
                Values[(row, col)] = value;
            }
        }

        internal void WriteTo(IXLWorksheet target)
        {
            foreach (var pair in Values)
            {
                IXLCell cell = target.Cell(pair.Key.Row, pair.Key.Col);
                switch (pair.Value)
                {
                    case string text when text.StartsWith("="):
                        cell.FormulaA1 = text.Substring(1).Trim();
                        break;
                    case string text:
                        cell.SetValue(text);
                        break;
                    case bool flag:
                        cell.SetValue(flag);
                        break;
                    case DateTime date:
                        cell.SetValue(date);
                        break;
                    default:
                        cell.SetValue(Convert.ToDouble(pair.Value));
                        break;
                }
            }
            foreach (int[] area in Merged)
            {
                target.Range(area[0], area[1], area[2], area[3]).Merge();
            }
            if (isProtected)
            {
                target.Protect(password);
            }
        }
    }
}
