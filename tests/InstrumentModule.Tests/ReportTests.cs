// Tests of the instrument report (job 15): report groups offered per instrument family, the report built from the
// simulated service's answer to a GetReportsProcedure, and its PDF and text export.
// Under Mono, InstrumentReport cannot be loaded (its field _diag is a ReportPreview, a WPF window), and the setup
// view model of the two families that offer report groups (3001, 3020) cannot be built (FilterContainerWizardViewModel
// holds a DialogWindow). So the document is built from the module's sections as InstrumentReport.GetRenderObjects and
// CreateReportDocument build it (without the page header, whose line names WPF Colors), and exported as
// ExportToPdf (PdfExportProvider) and ExportToTxt (ReportTxtExporter) export it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.App.WpfUI.Common.Reporting;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.Reporting.Sections;
using C1.C1Preview;
using C1.C1Preview.Export;
using UglyToad.PdfPig;
using Xunit;
using Resx = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;

namespace InstrumentModule.Tests
{
    public class ReportTests : IDisposable
    {
        #region Fields

        private const string Serial = "3001-0451";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ReportTests-" + Guid.NewGuid().ToString("N"));

        #endregion

        #region Constructors

        public ReportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        #endregion

        #region Tests

        /// <summary>
        /// Job 15: the groups chosen in the report tab go to the instrument as a GetReportsProcedure; the document built
        /// from its answer holds every section's header and values, and so do the PDF and the text file written from it.
        /// </summary>
        [Fact]
        public void ReportOfChosenGroups_HoldsEverySectionInDocumentPdfAndText()
        {
            var factory = new SimulatedFacadeFactory();
            var instrument = factory.Store.Find(Serial);
            instrument.ErrorLog.Add(new ErrorLogData { Id = 4711, ErrorDate = new DateTime(2024, 5, 6, 7, 8, 9), Description = "Lamp intensity low" });
            var options = new SetupModelReport().GetReportOptions(new Brimerel.MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(instrument.Instrument));
            var chosen = options.Where(o => o.Id == ReportType.ErrorLog || o.Id == ReportType.Dispenser || o.Id == ReportType.Summary || o.Id == ReportType.Definition);

            // As InstrumentReport's constructor: the selection page first, then the chosen groups ordered.
            var types = new List<ReportType> { ReportType.ReportSelection };
            types.AddRange(chosen.OrderBy(o => o.Id).Select(o => o.Id));
            var datas = RequestReport(factory, types);
            Assert.Equal(types, datas.Select(d => d.ReportType));

            var creationTime = DateTime.Now.ToString();
            var document = CreateDocument(datas, creationTime);
            var pdf = Path.Combine(_folder, "report.pdf");
            var txt = Path.Combine(_folder, "report.txt");
            document.Export(pdf, new PdfExportProvider(), OutputRange.All, true);
            ReportTxtExporter.Export(txt, datas, creationTime);

            string pdfText;
            using (var read = PdfDocument.Open(pdf))
            {
                pdfText = string.Concat(read.GetPages().Select(p => p.Text));
            }

            // The PDF stand-in writes Helvetica, which lacks µ: it writes u instead.
            var texts = new Dictionary<string, string>
            {
                { "document", Squeeze(document.GetText()) },
                { "pdf", Squeeze(pdfText) },
                { "txt", Squeeze(File.ReadAllText(txt)) }
            };
            var expected = datas.SelectMany(d => d.Sections).SelectMany(Values).Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
            Assert.Contains("Lamp intensity low", expected);
            Assert.Contains("Dispensers", expected);
            foreach (var text in texts)
            {
                Assert.All(expected, v => Assert.True(
                    text.Value.Contains(text.Key == "pdf" ? Squeeze(v).Replace("µ", "u") : Squeeze(v)), text.Key + " lacks \"" + v + "\""));
            }

            var preface = Squeeze(document.GetText().Split('\n').First(l => l.Contains(Resx.PrefaceReportCreated.Trim())));
            Assert.Contains(Squeeze(creationTime), preface);
        }

        /// <summary>
        /// Item 2 of the report issue: SetupModelReport gives every group a Varioskan Flash or LUX returns its name from
        /// the resources, in the capability's order; only the slow report carries the info icon and tool tip.
        /// </summary>
        [Fact]
        public void ReportOptions_NameEveryGroupTheCapabilityReturns()
        {
            var factory = new SimulatedFacadeFactory();
            var capabilities = new IInsturmentCapability[]
            {
                new Brimerel.MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(factory.Store.Find(Serial).Instrument),
                new Brimerel.MIP.Reader.Alpha.Domain.InstrumentCapability(factory.Store.Find("3020-0107").Instrument)
            };
            foreach (var capability in capabilities)
            {
                var options = new SetupModelReport().GetReportOptions(capability);

                Assert.Equal(capability.GetSupportedReportTypes(), options.Select(o => o.Id));
                Assert.All(options, o => Assert.Equal(Resx.ResourceManager.GetString(o.Id.ToString()), o.Name));
                Assert.All(options, o => Assert.False(string.IsNullOrWhiteSpace(o.Name)));
                var slow = Assert.Single(options, o => o.IsImageVisible);
                Assert.Equal(ReportType.InstrumentReportTypeSlow, slow.Id);
                Assert.Equal(Resx.InstrumentReportTypeSlowText, slow.ToolTip);
            }
        }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the report procedure as InstrumentSetupViewModel.SendInstrumentCmd(BuildReport) does and returns the
        /// report data of the answer its handler passes to InstrumentReport.BuildReport (status Finishing).
        /// </summary>
        private static IList<ReportData> RequestReport(SimulatedFacadeFactory factory, IList<ReportType> types)
        {
            var facade = factory.GetInstrumentFacade();
            IList<ReportData> datas = null;
            facade.InstrumentProcedure += (s, e) =>
            {
                if (e.Procedure == InstrumentAsyncProcedures.BuildReport && e.Status == InstrumentProcedureStatus.Finishing)
                {
                    datas = e.ReportDatas;
                }
            };
            facade.ExecuteInstrumentProcedure(Serial, new GetReportsProcedure(types));
            Assert.True(SpinWait.SpinUntil(() => datas != null, TimeSpan.FromSeconds(5)), "no report data");
            return datas;
        }

        /// <summary>
        /// The document as InstrumentReport builds it: GetRenderObjects' sections per report type, added to the body.
        /// </summary>
        private static C1PrintDocument CreateDocument(IEnumerable<ReportData> datas, string creationTime)
        {
            var document = new C1PrintDocument();
            foreach (var data in datas)
            {
                SectionBase section;
                switch (data.ReportType)
                {
                    case ReportType.ReportSelection:
                        section = new Preface(data.Sections[0], creationTime, false);
                        break;
                    case ReportType.ErrorLog:
                        section = new ErrorLogTable(data.Sections[0]);
                        break;
                    default:
                        section = new GeneralReportModel(data.Sections);
                        break;
                }

                foreach (var renderObject in section.RenderObjects)
                {
                    document.Body.Children.Add(renderObject);
                }
            }

            return document;
        }

        private static IEnumerable<string> Values(ReportSection section)
        {
            return new[] { section.Header }
                .Concat(section.Data.SelectMany(d => new[] { d.Key, d.Value }))
                .Concat(section.TableHeaders)
                .Concat(section.TableDatas.SelectMany(r => r.Value.Values))
                .Concat(section.ErrorLogDatas.SelectMany(e => new[] { e.Value.Id.ToString(), e.Value.Description }));
        }

        private static string Squeeze(string text)
        {
            return Regex.Replace(text, @"\s+", string.Empty);
        }

        #endregion
    }
}
