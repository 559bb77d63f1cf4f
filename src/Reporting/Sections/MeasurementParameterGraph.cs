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
            this.RenderObjects.Add(
                new RenderText(
                    header,
                    new System.Drawing.Font(
                        Header2FontFamily,
                        Header2FontSize,
                        System.Drawing.FontStyle.Bold),
                    AlignHorzEnum.Left));

            // Instantiate a flash chart and render the visual chart.
            RenderTargetBitmap bmp = this.GenerateVisualChart(gd: graphData);
            var bmpenc = new PngBitmapEncoder();
            bmpenc.Frames.Add(BitmapFrame.Create(bmp));
            MemoryStream ms = new MemoryStream();
            bmpenc.Save(ms);
            ms.Seek(0, SeekOrigin.Begin);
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
            if (section.GraphDatas.Count() <= 0)
            {
                return;
            }

            KeyValuePair<string, GraphData> firstGraph = section.GraphDatas.First();
            foreach (KeyValuePair<string, GraphData> graph in section.GraphDatas)
            {
                var graphArea = new RenderArea();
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
                                System.Drawing.FontStyle.Bold),
                            AlignHorzEnum.Left));
                }

                // Header2
                graphArea.Children.Add(new RenderText(" "));
                graphArea.Children.Add(
                    new RenderText(
                        graph.Key,
                        new System.Drawing.Font(
                            Header2FontFamily,
                            Header2FontSize,
                            System.Drawing.FontStyle.Bold),
                        AlignHorzEnum.Left));


                // Instantiate a flash chart and render the visual chart.
                RenderTargetBitmap bmp = this.GenerateVisualChart(gd: graph.Value);
                var bmpenc = new PngBitmapEncoder();
                bmpenc.Frames.Add(BitmapFrame.Create(bmp));
                MemoryStream ms = new MemoryStream();
                bmpenc.Save(ms);
                ms.Seek(0, SeekOrigin.Begin);
                RenderImage imgMeasurementParameterGraph = new RenderImage(System.Drawing.Image.FromStream(ms));
                graphArea.Children.Add(imgMeasurementParameterGraph);
                graphArea.SplitVertBehavior = SplitBehaviorEnum.SplitIfNeeded;
                this.RenderObjects.Add(graphArea);
            }
        }

        /// <summary>
        /// Generates visual chart.
        /// </summary>
        /// <param name="gd">
        /// The gd.
        /// </param>
        /// <returns>
        /// A <see cref="RenderTargetBitmap"/> rendered flash chart.
        /// </returns>
        private RenderTargetBitmap GenerateVisualChart(GraphData gd)
        {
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

            XYDiagram2D dia = new XYDiagram2D { SeriesDataMember = "SeriesId" };
            var seriesBrushBlack = new SolidColorBrush(Colors.Black);
            if (seriesBrushBlack.CanFreeze)
            {
                seriesBrushBlack.Freeze();
            }

            var dxSeries = this.CreateDxSeries(
                seriesBrushBlack,
                gd.YValues,
                gd.XValues.ToArray(),
                1);
            if (dxSeries != null)
            {
                dia.Series.Add(dxSeries);
            }


            AxisX2D xaxis = new AxisX2D { GridLinesVisible = true };
            AxisY2D yaxis = new AxisY2D();
            if (gd.YLogaritmic && gd.YLogBase > 0)
            {
                yaxis.Logarithmic = gd.YLogaritmic;
                yaxis.LogarithmicBase = gd.YLogBase;
            }

            if (gd.XLogaritmic && gd.XLogBase > 0)
            {
                xaxis.Logarithmic = gd.XLogaritmic;
                xaxis.LogarithmicBase = gd.XLogBase;
            }

            dia.AxisX = xaxis;
            dia.AxisY = yaxis;
            dia.AxisY.Title = new AxisTitle { Content = gd.YAxisTitle };
            dia.AxisX.Title = new AxisTitle { Content = gd.XAxisTitle };

            chartControl.Diagram = dia;

            Viewbox viewbox = new Viewbox { Child = chartControl };
            viewbox.Measure(new System.Windows.Size(500, 400));
            viewbox.Arrange(new System.Windows.Rect(0, 0, 500, 400));
            viewbox.UpdateLayout();

            RenderTargetBitmap bmp = new RenderTargetBitmap(700, 400, 120, 96, PixelFormats.Pbgra32);
            bmp.Render(viewbox);

            return bmp;
        }

        /// <summary>
        /// Creates a dx series.
        /// </summary>
        /// <param name="color">
        /// The color.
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
        private Series CreateDxSeries(SolidColorBrush color, IEnumerable<double> ydata, double[] xdata, int seriesId)
        {
            LineSeries2D dxseries = new LineSeries2D();
            int i = 0;
            var dArray = ydata as double[] ?? ydata.ToArray();
            if (dArray.Count() != xdata.Count())
            {
                return null;
            }

            IList<ChartDataModel> cd =
                dArray.Select(
                    d => new ChartDataModel
                    {
                        XValue = xdata[i++],
                        YValue = d,
                        SeriesId = seriesId
                    }).ToList();


            dxseries.Brush = color;
            dxseries.DataSource = cd;
            dxseries.ValueDataMember = "YValue";
            dxseries.ArgumentDataMember = "XValue";

            return dxseries;
        }
    }
}
