// Stand-in for Excel's interop (Microsoft.Office.Interop.Excel): ranges that read and write the
// worksheet's cell values, and formatting objects that keep what is set on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class RangeIndexer
    {
        private readonly Worksheet sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object cell1, object cell2 = null]
        {
            get
            {
                Range first = cell1 as Range ?? new Range(sheet, (string)cell1);
                if (cell2 == null)
                {
                    return first;
                }
                Range second = cell2 as Range ?? new Range(sheet, (string)cell2);
                int[] a = first.Areas[0], b = second.Areas[0];
                return new Range(sheet, new[]
                {
                    Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3])
                });
            }
        }
    }

    public class Range : IEnumerable
    {
        internal const int MaxRows = 1048576, MaxCols = 16384;
        internal readonly Worksheet Sheet;
        internal readonly List<int[]> Areas;

        internal Range(Worksheet sheet, params int[][] areas)
        {
            Sheet = sheet;
            Areas = new List<int[]>(areas);
        }

        internal Range(Worksheet sheet, string reference)
        {
            Sheet = sheet;
            Areas = Parse(reference);
        }

        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public Borders Borders { get; } = new Borders();
        public FormatConditions FormatConditions { get; } = new FormatConditions();
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public object WrapText { get; set; }
        public object RowHeight { get; set; }
        public object NumberFormat { get; set; }
        public Range Cells => this;

        public dynamic this[object row, object col]
        {
            get => Cell(row, col);
            set => Cell(row, col).Value2 = value;
        }

        /// <summary>
        /// Value here returns the same as Value2. In Excel, Value gives dates as DateTime and
        /// currency as decimal, where Value2 gives plain numbers.
        /// </summary>
        public dynamic Value
        {
            get => Value2;
            set => Value2 = value;
        }

        public dynamic Value2
        {
            get
            {
                int[] a = Clamp(Areas[0]);
                if (a[0] == a[2] && a[1] == a[3])
                {
                    return Sheet.Get(a[0], a[1]);
                }
                Array values = Array.CreateInstance(typeof(object), new[] { a[2] - a[0] + 1, a[3] - a[1] + 1 }, new[] { 1, 1 });
                for (int r = a[0]; r <= a[2]; r++)
                {
                    for (int c = a[1]; c <= a[3]; c++)
                    {
                        values.SetValue(Sheet.Get(r, c), r - a[0] + 1, c - a[1] + 1);
                    }
                }
                return values;
            }
            set
            {
                // A 2-D array is written whole from the range's top-left cell, whatever the
                // range's size. Excel fits it to the range instead, dropping extra values and
                // filling spare cells with #N/A.
                if (value is Array values && values.Rank == 2)
                {
                    int r0 = values.GetLowerBound(0), c0 = values.GetLowerBound(1);
                    for (int r = r0; r <= values.GetUpperBound(0); r++)
                    {
                        for (int c = c0; c <= values.GetUpperBound(1); c++)
                        {
                            Sheet.Set(Areas[0][0] + r - r0, Areas[0][1] + c - c0, values.GetValue(r, c));
                        }
                    }
                }
                else
                {
                    foreach (Range cell in this)
                    {
                        Sheet.Set(cell.Areas[0][0], cell.Areas[0][1], (object)value);
                    }
                }
            }
        }

        public void Merge()
        {
            Sheet.Merged.AddRange(Areas);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (int[] area in Areas)
            {
                int[] a = Clamp(area);
                for (int r = a[0]; r <= a[2]; r++)
                {
                    for (int c = a[1]; c <= a[3]; c++)
                    {
                        yield return new Range(Sheet, new[] { r, c, r, c });
                    }
                }
            }
        }

        private Range Cell(object row, object col)
        {
            // A column given as a letter, which Excel accepts, throws in Convert.ToInt32 here.
            int r = Areas[0][0] + Convert.ToInt32(row) - 1, c = Areas[0][1] + Convert.ToInt32(col) - 1;
            return new Range(Sheet, new[] { r, c, r, c });
        }

        // Whole rows and columns stop at the last used row and column.
        private int[] Clamp(int[] area)
        {
            int rows = 1, cols = 1;
            foreach (var key in Sheet.Values.Keys)
            {
                rows = Math.Max(rows, key.Row);
                cols = Math.Max(cols, key.Col);
            }
            return new[]
            {
                area[0], area[1],
                area[2] == MaxRows ? Math.Max(area[0], Math.Min(area[2], rows)) : area[2],
                area[3] == MaxCols ? Math.Max(area[1], Math.Min(area[3], cols)) : area[3]
            };
        }

        // A1 references: "B3", "A4:D4", "3:3", "B:B", "$D$30:$D$33", "Sheet!A1", comma lists.
        internal static List<int[]> Parse(string reference)
        {
            var areas = new List<int[]>();
            foreach (string part in reference.TrimStart('=').Split(','))
            {
                // The sheet name before "!" is dropped, so the reference always reads this
                // worksheet; Excel would use the named sheet.
                string text = part.Substring(part.LastIndexOf('!') + 1).Replace("$", "").Trim().ToUpperInvariant();
                string[] ends = text.Split(':');
                int[] a = ParseCell(ends[0]), b = ParseCell(ends[ends.Length - 1]);
                areas.Add(new[]
                {
                    a[0] == 0 ? 1 : Math.Min(a[0], b[0]), a[1] == 0 ? 1 : Math.Min(a[1], b[1]),
                    a[0] == 0 ? MaxRows : Math.Max(a[0], b[0]), a[1] == 0 ? MaxCols : Math.Max(a[1], b[1])
                });
            }
            return areas;
        }

        private static int[] ParseCell(string text)
        {
            int i = 0, col = 0;
            for (; i < text.Length && char.IsLetter(text[i]); i++)
            {
                col = col * 26 + text[i] - 'A' + 1;
            }
            return new[] { i < text.Length ? int.Parse(text.Substring(i)) : 0, col };
        }
    }

    public class Font
    {
        public object Bold { get; set; }
        public object Underline { get; set; }
        public object Size { get; set; }
        public object ThemeColor { get; set; }
    }

    public class Interior
    {
        public object Color { get; set; }
        public object ThemeColor { get; set; }
    }

    public class Border
    {
        public object LineStyle { get; set; }
        public object Weight { get; set; }
    }

    public class Borders : Border
    {
        private readonly Dictionary<XlBordersIndex, Border> edges = new Dictionary<XlBordersIndex, Border>();

        public Border this[XlBordersIndex index] => edges.TryGetValue(index, out Border edge) ? edge : edges[index] = new Border();
    }

    public class FormatConditions
    {
        /// <summary>
        /// The condition is neither kept nor applied to the range, as Excel would do; each call
        /// just returns a fresh object.
        /// </summary>
        public FormatCondition Add(XlFormatConditionType type, object op = null, object formula1 = null, object formula2 = null)
        {
            return new FormatCondition();
        }
    }

    public class FormatCondition
    {
        public Interior Interior { get; } = new Interior();
    }
}
