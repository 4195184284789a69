// Stand-in for Excel's interop (Microsoft.Office.Interop.Excel): charts and text boxes. They keep
// what is set on them and draw nothing; a series has one point per row of its Values reference.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public class Shapes
    {
        /// <summary>
        /// Position, size and orientation are ignored, and the new shape is not kept in the
        /// collection.
        /// </summary>
        public Shape AddTextbox(MsoTextOrientation orientation, float left, float top, float width, float height)
        {
            return new Shape();
        }
    }

    public class Shape
    {
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();
    }

    public class ChartObjects
    {
        private readonly _Application app;

        internal ChartObjects(_Application app)
        {
            this.app = app;
        }

        public ChartObject Add(double left, double top, double width, double height)
        {
            // The position and size arguments are ignored.
            return new ChartObject(new Chart(app));
        }
    }

    public class ChartObject
    {
        internal ChartObject(Chart chart)
        {
            Chart = chart;
        }

        public Chart Chart { get; }
    }

    public class Chart
    {
        private readonly List<Series> series = new List<Series>();
        private readonly Dictionary<XlAxisType, Axis> axes = new Dictionary<XlAxisType, Axis>();
        private Range source;
        private MsoChartElementType element;

        internal Chart(_Application app)
        {
            ChartTitle = new ChartTitle(app);
        }

        public XlChartType ChartType { get; set; }
        public ChartTitle ChartTitle { get; }

        public void SetSourceData(Range source) => this.source = source;

        public void SetElement(MsoChartElementType element) => this.element = element;

        public Series FullSeriesCollection(int index)
        {
            // Missing series are created on demand, whereas Excel raises an error for an index
            // beyond the chart's series.
            while (series.Count < index)
            {
                series.Add(new Series());
            }
            return series[index - 1];
        }

        public Axis Axes(XlAxisType type, XlAxisGroup group = XlAxisGroup.xlPrimary)
        {
            return axes.TryGetValue(type, out Axis axis) ? axis : axes[type] = new Axis();
        }
    }

    public class Series
    {
        private readonly List<Point> points = new List<Point>();
        private object values;

        public object Name { get; set; }
        public object XValues { get; set; }

        public object Values
        {
            get => values;
            set
            {
                values = value;
                points.Clear();
                foreach (int[] area in value is Range range ? range.Areas : Range.Parse(value.ToString()))
                {
                    for (int row = area[0]; row <= area[2]; row++)
                    {
                        points.Add(new Point());
                    }
                }
            }
        }

        public List<Point> Points() => points;
    }

    public class Point
    {
        public bool HasDataLabel { get; set; }
        public DataLabel DataLabel { get; } = new DataLabel();
    }

    public class DataLabel
    {
        public Font Font { get; } = new Font();
        public string Text { get; set; }
        public XlDataLabelPosition Position { get; set; }
    }

    public class ChartTitle
    {
        private readonly _Application app;

        internal ChartTitle(_Application app)
        {
            this.app = app;
        }

        public ChartFormat Format { get; } = new ChartFormat();

        public void Select() => app.Selection = this;
    }

    public class ChartFormat
    {
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();
    }

    public class Axis
    {
        public bool HasTitle { get; set; }
        public AxisTitle AxisTitle { get; } = new AxisTitle();
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; }
        public TickLabels TickLabels { get; } = new TickLabels();
    }

    public class AxisTitle
    {
        public string Text { get; set; }
    }

    public class TickLabels
    {
        public object NumberFormat { get; set; }
    }
}
