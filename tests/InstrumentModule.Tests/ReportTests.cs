// Tests of the instrument report: the report groups offered per instrument family, and the module's report
// sections (Preface, GeneralReportModel, ErrorLogTable) over the data the simulated service returns for a
// GetReportsProcedure. Under Mono, InstrumentReport cannot be loaded (its field _diag is a ReportPreview, a WPF
// window), so its GetRenderObjects, preview and PDF/TXT export have no test here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.Reporting.Sections;
using C1.C1Preview;
using Xunit;
using Resx = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;

namespace Brimerel.MIP.UI.InstrumentModule.Tests
{
    public class ReportTests
    {
        #region Fields

        private const string VarioskanFlash = "3001-0451";
        private const string MultiskanFc = "357-01188";

        /// <summary>
        /// xUnit creates a fresh factory for each test, so the error log entry added below does not
        /// reach other tests.
        /// </summary>
        private readonly SimulatedFacadeFactory _factory = new SimulatedFacadeFactory();

        #endregion

        #region Tests

        /// <summary>
        /// The report of a Multiskan FC: it offers no report groups, so InstrumentReport asks for no particular part and the
        /// instrument answers its whole report; the module's sections show its filters and its error log.
        /// </summary>
        [Fact]
        public void MultiskanFcReport_ShowsTheInstrumentsFiltersAndErrorLog()
        {
            var instrument = _factory.Store.Find(MultiskanFc);
            instrument.ErrorLog.Add(new ErrorLogData { Id = 4711, ErrorDate = new DateTime(2024, 5, 6, 7, 8, 9), Description = "Lamp intensity low" });

            // An empty list asks for no particular group, and the instrument answers with its
            // whole report.
            var datas = RequestReport(MultiskanFc, new List<ReportType>());

            // The answer holds the capability's supported types, in the capability's order.
            Assert.Equal(new Brimerel.MIP.Reader.MultiskanFC.Domain.InstrumentCapability(instrument.Instrument).GetSupportedReportTypes(), datas.Select(d => d.ReportType));
            var filters = Text(new GeneralReportModel(datas.Single(d => d.ReportType == ReportType.Fc).Sections));
            // Both sides are squeezed, so position, name and wavelength must stand next to each
            // other in one row of the text, with only white space between them.
            Assert.All(instrument.Instrument.GetFilterContainers().Single().Filters, f => Assert.Contains(Squeeze(f.Position + f.Name + f.Wavelength), filters));
            var summary = Text(new GeneralReportModel(datas.Single(d => d.ReportType == ReportType.Summary).Sections));
            Assert.Contains(Squeeze("Serial number" + MultiskanFc), summary);
            // The error log table is built from a single section, not from the section list.
            var errors = Text(new ErrorLogTable(datas.Single(d => d.ReportType == ReportType.ErrorLog).Sections[0]));
            Assert.Contains("4711", errors);
            Assert.Contains(Squeeze("Lamp intensity low"), errors);
        }

        /// <summary>
        /// The groups chosen on a Varioskan Flash: only they come back, after the selection page, whose preface names
        /// them with the report's creation time.
        /// </summary>
        [Fact]
        public void ChosenGroups_ComeBackAfterAPrefaceNamingThem()
        {
            // ReportSelection comes first because the preface is built from datas[0].
            var types = new List<ReportType> { ReportType.ReportSelection, ReportType.Summary, ReportType.Dispenser };

            var datas = RequestReport(VarioskanFlash, types);

            // Only the chosen groups come back, in the order they were requested.
            Assert.Equal(types, datas.Select(d => d.ReportType));
            // The creation time is passed to Preface as a string, not read from the data, so any
            // value is fine here.
            var creationTime = DateTime.Now.ToString();
            var preface = Text(new Preface(datas[0].Sections[0], creationTime, false));
            Assert.Contains(Squeeze(Resx.PrefaceReportCreated + creationTime), preface);
            // The preface lists the groups other than ReportSelection itself, separated by commas;
            // squeezed, this reads "ReportgroupsSummary,Dispenser".
            Assert.Contains(Squeeze("Report groups" + ReportType.Summary + ", " + ReportType.Dispenser), preface);
            var dispensers = Text(new GeneralReportModel(datas[2].Sections));
            Assert.All(_factory.Store.Find(VarioskanFlash).Instrument.Dispensers, d => Assert.Contains(Squeeze(d.Name + d.SyringeSize), dispensers));
        }

        /// <summary>
        /// SetupModelReport gives every group a Varioskan Flash returns its name from the resources, in the capability's
        /// order; only the slow report carries the info icon and tool tip.
        /// </summary>
        [Fact]
        public void ReportOptions_NameEveryGroupTheCapabilityReturns()
        {
            var capability = new Brimerel.MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(_factory.Store.Find(VarioskanFlash).Instrument);

            var options = new SetupModelReport().GetReportOptions(capability);

            Assert.Equal(capability.GetSupportedReportTypes(), options.Select(o => o.Id));
            Assert.All(options, o => Assert.Equal(Resx.ResourceManager.GetString(o.Id.ToString()), o.Name));
            // A name missing from the resources would be null and fails here.
            Assert.All(options, o => Assert.False(string.IsNullOrWhiteSpace(o.Name)));
            var slow = Assert.Single(options, o => o.IsImageVisible);
            Assert.Equal(ReportType.InstrumentReportTypeSlow, slow.Id);
            Assert.Equal(Resx.InstrumentReportTypeSlowText, slow.ToolTip);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the report procedure as InstrumentSetupViewModel.SendInstrumentCmd(BuildReport) does and returns the
        /// report data of the answer its handler passes to InstrumentReport.BuildReport (status Finishing).
        /// </summary>
        private IList<ReportData> RequestReport(string serialNumber, IList<ReportType> types)
        {
            var facade = _factory.GetInstrumentFacade();
            IList<ReportData> datas = null;
            // The handler is attached before the procedure starts, so an answer that arrives early
            // is not missed.
            facade.InstrumentProcedure += (s, e) =>
            {
                // Only BuildReport at Finishing carries the report data; other statuses are
                // ignored.
                if (e.Procedure == InstrumentAsyncProcedures.BuildReport && e.Status == InstrumentProcedureStatus.Finishing)
                {
                    datas = e.ReportDatas;
                }
            };
            facade.ExecuteInstrumentProcedure(serialNumber, new GetReportsProcedure(types));
            // The answer arrives through the event. If nothing comes within 5 s the test fails
            // with a message instead of waiting forever.
            Assert.True(SpinWait.SpinUntil(() => datas != null, TimeSpan.FromSeconds(5)), "no report data");
            return datas;
        }

        /// <summary>
        /// The text of a report section's render objects, without white space.
        /// </summary>
        private static string Text(SectionBase section)
        {
            // Render objects give their text only once they are placed in a document.
            var document = new C1PrintDocument();
            foreach (var renderObject in section.RenderObjects)
            {
                document.Body.Children.Add(renderObject);
            }

            return Squeeze(document.GetText());
        }

        private static string Squeeze(string text)
        {
            // All white space is removed, including the white space inside words, so every
            // expected string must be squeezed the same way.
            return Regex.Replace(text, @"\s+", string.Empty);
        }

        #endregion
    }
}
