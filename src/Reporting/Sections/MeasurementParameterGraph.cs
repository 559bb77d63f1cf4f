/*
 * Builds a report section of line charts. Each GraphData is laid out in an off-screen DevExpress
 * chart, rendered to a WPF bitmap, encoded as PNG and reloaded as a System.Drawing image for a C1
 * RenderImage. The ReportSection constructor walks the named graphs, puts the section header above
 * the first one and each graph's key above its chart, and wraps each in its own RenderArea. The
 * obsolete constructor renders one graph under a given header. All output is appended to
 * RenderObjects from SectionBase, which the caller reads after construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections
{
    using System.Collections.Generic;

    using DevExpress.Xpf.Charts;

    using global::C1.C1Preview;

    using Brimerel.MIP.Platform.Domain;

    /// <summary>
    /// The measurement parameter graph.
    /// </summary>
    public class MeasurementParameterGraph : SectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementParameterGraph"/> class.
        /// </summary>
        /// <param name="graphData">
        /// The graph data.
        /// </param>
        /// <param name="header">
        /// The header.
        /// </param>
        [Obsolete("Use constructor with ReportSection parameter instead")]
        public MeasurementParameterGraph(GraphData graphData, string header)
        {
            // Header
            this.RenderObjects.Add(
                new RenderText(
                    " ",
                    new System.Drawing.Font(
                        Header2FontFamily,
                        Header2FontSize,
                        System.Drawing.FontStyle.Regular),
                    AlignHorzEnum.Left));
            // This constructor hard-codes its font styles (a Regular spacer and a Bold header)
            // instead of using Header2FontStyle.
            this.RenderObjects.Add(
                new RenderText(
                    header,
                    new System.Drawing.Font(
                        Header2FontFamily,
                        Header2FontSize,
                        System.Drawing.FontStyle.Bold),
                    AlignHorzEnum.Left));

            // Instantiate a flash chart and render the visual chart.
            RenderTargetBitmap bmp = this.GenerateVisualChart(graphData: graphData);
            // C1 needs a System.Drawing image, so the WPF bitmap is encoded to PNG in memory and
            // read back with Image.FromStream.
            var bmpenc = new PngBitmapEncoder();
            bmpenc.Frames.Add(BitmapFrame.Create(bmp));
            MemoryStream ms = new MemoryStream();
            bmpenc.Save(ms);
            // Save leaves the position at the end of the stream, so it is rewound here; otherwise
            // FromStream would start reading at the end.
            ms.Seek(0, SeekOrigin.Begin);
            // GDI+ requires the stream passed to Image.FromStream to stay open for the image's
            // lifetime, so ms is not disposed here.
            RenderImage imgMeasurementParameterGraph = new RenderImage(System.Drawing.Image.FromStream(ms));
            this.RenderObjects.Add(imgMeasurementParameterGraph);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementParameterGraph"/> class.
        /// </summary>
        /// <param name="section">
        /// The section.
        /// </param>
        public MeasurementParameterGraph(ReportSection section)
        {
            // With no graphs the constructor returns early, and RenderObjects stays the empty list
            // SectionBase created, so the section adds nothing.
            if (section.GraphDatas.Count() <= 0)
            {
                return;
            }

            KeyValuePair<string, GraphData> firstGraph = section.GraphDatas.First();
            foreach (KeyValuePair<string, GraphData> graph in section.GraphDatas)
            {
                var graphArea = new RenderArea();
                // KeyValuePair equality compares both key and value, which identifies the first
                // entry so the section header is written only once.
                if (graph.Equals(firstGraph))
                {
                    // Header1
                    graphArea.Children.Add(new RenderText(" "));
                    graphArea.Children.Add(
                        new RenderText(
                            section.Header,
                            new System.Drawing.Font(
                                Header1FontFamily,
                                Header1FontSize,
                                Header1FontStyle),
                            AlignHorzEnum.Left));
                }

                // Header2
                graphArea.Children.Add(new RenderText(" "));
                // Each graph's key becomes the subheading above its chart.
                graphArea.Children.Add(
                    new RenderText(
                        graph.Key,
                        new System.Drawing.Font(
                            Header2FontFamily,
                            Header2FontSize,
                            Header2FontStyle),
                        AlignHorzEnum.Left));


                // Instantiate a flash chart and render the visual chart.
                RenderTargetBitmap bmp = this.GenerateVisualChart(graphData: graph.Value);
                var bmpenc = new PngBitmapEncoder();
                bmpenc.Frames.Add(BitmapFrame.Create(bmp));
                MemoryStream ms = new MemoryStream();
                bmpenc.Save(ms);
                ms.Seek(0, SeekOrigin.Begin);
                RenderImage imgMeasurementParameterGraph = new RenderImage(System.Drawing.Image.FromStream(ms));
                graphArea.Children.Add(imgMeasurementParameterGraph);
                // Allows the whole block (headers and image) to break across pages when it does
                // not fit on the current one.
                graphArea.SplitVertBehavior = SplitBehaviorEnum.SplitIfNeeded;
                this.RenderObjects.Add(graphArea);
            }
        }

        /// <summary>
        /// Generates visual chart.
        /// </summary>
        /// <param name="graphData">
        /// The graph data.
        /// </param>
        /// <returns>
        /// A <see cref="RenderTargetBitmap"/> rendered flash chart.
        /// </returns>
        private RenderTargetBitmap GenerateVisualChart(GraphData graphData)
        {
            // The brush is frozen to make it immutable before it is used as the chart background.
            var seriesBrush = new SolidColorBrush(Colors.White);
            if (seriesBrush.CanFreeze)
            {
                seriesBrush.Freeze();
            }

            // Convert to DevExpress Series
            ChartControl chartControl = new ChartControl
            {
                Width = 500,
                Height = 400,
                Background = seriesBrush,
                BorderBrush = Brushes.White
            };

            // SeriesDataMember names the ChartDataModel property that CreateDxSeries fills. Every
            // point gets SeriesId 1, which yields a single series.
            XYDiagram2D dia = new XYDiagram2D { SeriesDataMember = "SeriesId" };
            var seriesBrushBlack = new SolidColorBrush(Colors.Black);
            if (seriesBrushBlack.CanFreeze)
            {
                seriesBrushBlack.Freeze();
            }

            // X is turned into an array because CreateDxSeries indexes it by position; Y is passed
            // as a sequence.
            var dxSeries = this.CreateDxSeries(
                seriesBrushBlack,
                graphData.YValues,
                graphData.XValues.ToArray(),
                1);
            // A null result means the X and Y lengths differ. The chart is still rendered with its
            // axes and titles, but with no line.
            if (dxSeries != null)
            {
                dia.Series.Add(dxSeries);
            }


            AxisX2D xaxis = new AxisX2D { GridLinesVisible = true };
            AxisY2D yaxis = new AxisY2D();
            // Log scaling is applied only when the flag is set and the base is positive; for
            // example, YLogaritmic true with YLogBase 0 leaves a linear axis.
            if (graphData.YLogaritmic && graphData.YLogBase > 0)
            {
                yaxis.Logarithmic = graphData.YLogaritmic;
                yaxis.LogarithmicBase = graphData.YLogBase;
            }

            if (graphData.XLogaritmic && graphData.XLogBase > 0)
            {
                xaxis.Logarithmic = graphData.XLogaritmic;
                xaxis.LogarithmicBase = graphData.XLogBase;
            }

            dia.AxisX = xaxis;
            dia.AxisY = yaxis;
            dia.AxisY.Title = new AxisTitle { Content = graphData.YAxisTitle };
            dia.AxisX.Title = new AxisTitle { Content = graphData.XAxisTitle };

            chartControl.Diagram = dia;

            // The chart is never shown in a window, so Measure, Arrange and UpdateLayout force a
            // layout first; without a layout pass the render would have no size and come out
            // blank.
            Viewbox viewbox = new Viewbox { Child = chartControl };
            viewbox.Measure(new System.Windows.Size(500, 400));
            viewbox.Arrange(new System.Windows.Rect(0, 0, 500, 400));
            viewbox.UpdateLayout();

            // The bitmap is 700 by 400 pixels at 120 DPI horizontally and 96 vertically.
            // RenderTargetBitmap scales content by DPI/96, so the 500-unit layout width spans 625
            // pixels and the 400-unit height spans 400 pixels.
            RenderTargetBitmap bmp = new RenderTargetBitmap(700, 400, 120, 96, PixelFormats.Pbgra32);
            bmp.Render(viewbox);

            return bmp;
        }

        /// <summary>
        /// Creates a dx series.
        /// </summary>
        /// <param name="brush">
        /// The brush.
        /// </param>
        /// <param name="ydata">
        /// The ydata.
        /// </param>
        /// <param name="xdata">
        /// The xdata.
        /// </param>
        /// <param name="seriesId">
        /// The series id.
        /// </param>
        /// <returns>
        /// A <see cref="Series"/> created dx series.
        /// </returns>
        private Series CreateDxSeries(SolidColorBrush brush, IEnumerable<double> ydata, double[] xdata, int seriesId)
        {
            LineSeries2D dxseries = new LineSeries2D();
            int i = 0;
            // Reuses the input when it is already an array instead of copying it.
            var yValues = ydata as double[] ?? ydata.ToArray();
            // Mismatched lengths, such as 5 Y values and 4 X values, return null, and the caller
            // skips adding the series.
            if (yValues.Count() != xdata.Count())
            {
                return null;
            }

            // i is captured and advanced as ToList runs, pairing the k-th Y value with xdata[k].
            // The query must stay eager, because re-enumerating it would keep counting past the
            // end of xdata.
            IList<ChartDataModel> chartData =
                yValues.Select(
                    d => new ChartDataModel
                    {
                        XValue = xdata[i++],
                        YValue = d,
                        SeriesId = seriesId
                    }).ToList();


            dxseries.Brush = brush;
            dxseries.DataSource = chartData;
            // The data members are bound by property-name strings, so renaming YValue or XValue on
            // ChartDataModel breaks the binding with no compiler error.
            dxseries.ValueDataMember = "YValue";
            dxseries.ArgumentDataMember = "XValue";

            return dxseries;
        }
    }
}
