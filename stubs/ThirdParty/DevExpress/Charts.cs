// Stand-in for DevExpress WPF charts (DevExpress.Xpf.Charts): a ChartControl that draws an XY diagram's line
// series, axes (linear or logarithmic), grid lines and axis titles plainly in OnRender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    /// <summary>
    /// A chart that renders its <see cref="Diagram"/>.
    /// </summary>
    public class ChartControl : Control
    {
        #region Fields

        private const double Left = 70, Right = 15, Top = 15, Bottom = 45;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the diagram to draw.
        /// </summary>
        public XYDiagram2D Diagram { get; set; }

        #endregion

        #region Rendering

        /// <inheritdoc />
        protected override void OnRender(DrawingContext dc)
        {
            var bounds = new Rect(0, 0, ActualWidth, ActualHeight);
            dc.DrawRectangle(Background, BorderBrush != null ? new Pen(BorderBrush, 1) : null, bounds);
            if (Diagram == null || bounds.Width <= Left + Right || bounds.Height <= Top + Bottom)
            {
                return;
            }

            var axisX = Diagram.AxisX ?? new AxisX2D();
            var axisY = Diagram.AxisY ?? new AxisY2D();
            var series = Diagram.Series.OfType<LineSeries2D>()
                .Select(s => new { Series = s, Points = s.GetPoints(axisX, axisY).ToList() }).ToList();
            var all = series.SelectMany(s => s.Points).ToList();
            var plot = new Rect(Left, Top, bounds.Width - Left - Right, bounds.Height - Top - Bottom);
            double minX = all.Count > 0 ? all.Min(p => p.X) : 0, maxX = all.Count > 0 ? all.Max(p => p.X) : 1;
            double minY = all.Count > 0 ? all.Min(p => p.Y) : 0, maxY = all.Count > 0 ? all.Max(p => p.Y) : 1;
            if (maxX <= minX)
            {
                minX -= 1;
                maxX += 1;
            }

            if (maxY <= minY)
            {
                minY -= 1;
                maxY += 1;
            }

            Func<Point, Point> map = p => new Point(
                plot.Left + (p.X - minX) / (maxX - minX) * plot.Width,
                plot.Bottom - (p.Y - minY) / (maxY - minY) * plot.Height);
            var axisPen = new Pen(Brushes.Black, 1);
            var gridPen = new Pen(Brushes.LightGray, 0.5);
            double dip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            const int Ticks = 5;
            for (int i = 0; i <= Ticks; i++)
            {
                double tx = minX + (maxX - minX) * i / Ticks, ty = minY + (maxY - minY) * i / Ticks;
                double x = map(new Point(tx, minY)).X, y = map(new Point(minX, ty)).Y;
                if (axisX.GridLinesVisible)
                {
                    dc.DrawLine(gridPen, new Point(x, plot.Top), new Point(x, plot.Bottom));
                }

                if (axisY.GridLinesVisible)
                {
                    dc.DrawLine(gridPen, new Point(plot.Left, y), new Point(plot.Right, y));
                }

                var labelX = Text(axisX.Label(tx), dip);
                dc.DrawText(labelX, new Point(x - labelX.Width / 2, plot.Bottom + 3));
                var labelY = Text(axisY.Label(ty), dip);
                dc.DrawText(labelY, new Point(plot.Left - labelY.Width - 4, y - labelY.Height / 2));
            }

            dc.DrawLine(axisPen, plot.BottomLeft, plot.BottomRight);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.TopLeft);
            if (axisX.Title?.Content != null)
            {
                var title = Text(axisX.Title.Content.ToString(), dip);
                dc.DrawText(title, new Point(plot.Left + (plot.Width - title.Width) / 2, bounds.Bottom - title.Height - 2));
            }

            if (axisY.Title?.Content != null)
            {
                var title = Text(axisY.Title.Content.ToString(), dip);
                dc.PushTransform(new RotateTransform(-90, 2, plot.Top + (plot.Height + title.Width) / 2));
                dc.DrawText(title, new Point(2, plot.Top + (plot.Height + title.Width) / 2));
                dc.Pop();
            }

            foreach (var s in series)
            {
                var pen = new Pen(s.Series.Brush ?? Brushes.Black, 1.5);
                for (int i = 1; i < s.Points.Count; i++)
                {
                    dc.DrawLine(pen, map(s.Points[i - 1]), map(s.Points[i]));
                }
            }
        }

        private static FormattedText Text(string text, double pixelsPerDip)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 11, Brushes.Black, pixelsPerDip);
        }

        #endregion
    }

    /// <summary>
    /// A two-dimensional XY diagram holding series and two axes.
    /// </summary>
    public class XYDiagram2D
    {
        /// <summary>Gets or sets the data member naming each point's series.</summary>
        public string SeriesDataMember { get; set; }

        /// <summary>Gets the series of the diagram.</summary>
        public IList<Series> Series { get; } = new List<Series>();

        /// <summary>Gets or sets the X axis.</summary>
        public AxisX2D AxisX { get; set; }

        /// <summary>Gets or sets the Y axis.</summary>
        public AxisY2D AxisY { get; set; }
    }

    /// <summary>
    /// An axis of a two-dimensional diagram; logarithmic axes plot log(value) in <see cref="LogarithmicBase"/>.
    /// </summary>
    public abstract class Axis2D
    {
        /// <summary>Gets or sets whether grid lines are drawn at the axis ticks.</summary>
        public bool GridLinesVisible { get; set; }

        /// <summary>Gets or sets whether the axis is logarithmic.</summary>
        public bool Logarithmic { get; set; }

        /// <summary>Gets or sets the logarithm base.</summary>
        public double LogarithmicBase { get; set; } = 10;

        /// <summary>Gets or sets the axis title.</summary>
        public AxisTitle Title { get; set; }

        internal double Scale(double value)
        {
            return Logarithmic ? Math.Log(value, LogarithmicBase) : value;
        }

        internal string Label(double scaled)
        {
            return (Logarithmic ? Math.Pow(LogarithmicBase, scaled) : scaled).ToString("G4", CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The X axis.</summary>
    public class AxisX2D : Axis2D
    {
    }

    /// <summary>The Y axis (grid lines shown by default).</summary>
    public class AxisY2D : Axis2D
    {
        /// <summary>Initializes a new instance of the <see cref="AxisY2D"/> class.</summary>
        public AxisY2D()
        {
            GridLinesVisible = true;
        }
    }

    /// <summary>An axis title.</summary>
    public class AxisTitle
    {
        /// <summary>Gets or sets the title content (drawn as text).</summary>
        public object Content { get; set; }
    }

    /// <summary>Base of the chart series.</summary>
    public abstract class Series
    {
        /// <summary>Gets or sets the series' data items.</summary>
        public object DataSource { get; set; }

        /// <summary>Gets or sets the member of a data item holding the point's value (Y).</summary>
        public string ValueDataMember { get; set; }

        /// <summary>Gets or sets the member of a data item holding the point's argument (X).</summary>
        public string ArgumentDataMember { get; set; }

        internal IEnumerable<Point> GetPoints(Axis2D axisX, Axis2D axisY)
        {
            foreach (object item in DataSource as IEnumerable ?? new object[0])
            {
                double x = axisX.Scale(Read(item, ArgumentDataMember)), y = axisY.Scale(Read(item, ValueDataMember));
                if (!double.IsNaN(x) && !double.IsInfinity(x) && !double.IsNaN(y) && !double.IsInfinity(y))
                {
                    yield return new Point(x, y);
                }
            }
        }

        private static double Read(object item, string member)
        {
            var type = item.GetType();
            var property = type.GetProperty(member);
            object value = property != null ? property.GetValue(item) : type.GetField(member)?.GetValue(item);
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A line series.</summary>
    public class LineSeries2D : Series
    {
        /// <summary>Gets or sets the line brush.</summary>
        public Brush Brush { get; set; }
    }
}
