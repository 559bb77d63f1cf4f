/*
 * Builds a printable report for an instrument setup view model, opens it in a preview dialog and
 * exports it to Excel, text or PDF. The constructor records which report types the setup selected.
 * Preview creates the dialog, and BuildReport later turns a list of ReportData into render
 * objects, one renderer per report type, and places the finished document in that dialog.
 * BuildReport must run after Preview, because it runs through the dialog's dispatcher. The Excel
 * and PDF exports must run after BuildReport, because they read the Document it sets. The text
 * export reuses the data and creation time stored by BuildReport.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using C1.C1Preview;
using C1.C1Preview.Export;
using DevExpress.Xpf.Core;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Reporting;
using Brimerel.MIP.UI.App.WpfUI.Common.Reporting.Views;
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.Reporting.Sections;
using Brimerel.MIP.UI.InstrumentModule.Resources;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.Reporting
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule;
    public class InstrumentReport : IReport
    {
        private InstrumentSetupViewModel _vm;
        /// <summary>
        /// Report types in output order: ReportSelection first, then each selected report group's
        /// type. It stays empty when there is no view model or no selection list.
        /// </summary>
        private IList<ReportType> _reports;
        /// <summary>
        /// Created by Preview. BuildReport calls its Dispatcher, so a null value here (Preview not
        /// yet called) makes BuildReport throw.
        /// </summary>
        private ReportPreview _diag;
        private IList<ReportData> _reportDatas;
        /// <summary>
        /// A local-time string captured once in BuildReport and shared by the preface and the text
        /// export, so both show the same time.
        /// </summary>
        private string _creationTime;
        private bool _isDde;

        public InstrumentReport(InstrumentSetupViewModel viewModel, bool isDde)
        {
            _vm = viewModel;
            _isDde = isDde;
            _reports = new List<ReportType>();
            if (_vm != null && _vm.SetupParameters.SetupModelReport.HasReportSelectionList)
            {
                _reports.Add(ReportType.ReportSelection);
                // Groups are added in ascending Id order, and each Id is itself the ReportType.
                // For example, selected groups with Ids 5 and 2 give Reports = [ReportSelection,
                // 2, 5].
                foreach (
                    var reportGroup in
                        _vm.SetupParameters.SetupModelReport.SelectedReportOptions.OfType<ReportGroup>()
                            .OrderBy(o => o.Id))
                    _reports.Add(reportGroup.Id);
            }
        }

        public IList<ReportType> Reports
        {
            get { return _reports; }
        }

        /// <summary>
        /// Null until BuildReport assigns it, so ExportToExcel and ExportToPdf depend on
        /// BuildReport having run.
        /// </summary>
        public C1PrintDocument Document { set; get; }

        public C1PrintDocument CreateReportDocument(IList<RenderObject> renderObjects)
        {
            var doc = new C1PrintDocument();
            // These delimiters must match the ones written into the page header text in
            // CreatePageHeader. There C1 replaces the tagged PageNo and PageCount with real
            // numbers. If only one side changes, the tags print literally.
            doc.TagOpenParen = "@@#[";
            doc.TagCloseParen = "]#@@";
            doc.PageLayout.PageHeader = CreatePageHeader(doc);
            doc.PageLayout.PageSettings.BottomMargin = new Unit(10, UnitTypeEnum.Mm);
            doc.PageLayout.PageSettings.TopMargin = new Unit(5, UnitTypeEnum.Mm);
            doc.PageLayout.PageSettings.LeftMargin = new Unit(15, UnitTypeEnum.Mm);
            doc.PageLayout.PageSettings.RightMargin = new Unit(10, UnitTypeEnum.Mm);
            doc.PageLayout.PageSettings.PaperKind = PaperKind.A4;

            // Render objects are appended to the body in the order given, which is the order of
            // the ReportData list.
            foreach (var o in renderObjects) doc.Body.Children.Add(o);

            return doc;
        }

        public void ExportToExcel(string path)
        {
            var xlsExportProvider = new XlsExportProvider();
            Document.Export(path, xlsExportProvider, OutputRange.All, false);
        }

        public void ExportToTxt(string path)
        {
            ReportTxtExporter.Export(path, _reportDatas, _creationTime);
        }

        public void ExportToPdf(string path)
        {
            // The PDF is rendered completely to a temporary file and held in memory before the
            // target file is opened. A failure during rendering therefore never leaves a partly
            // written target file.
            using (var tempStream = SaveAndReadTempPdfFile())
            {
                tempStream.Position = 0;
                // Only creating or writing the target file is caught here. Exceptions from
                // rendering the temporary PDF propagate to the caller.
                try
                {
                    using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        tempStream.WriteTo(fileStream);
                    }
                }
                catch (Exception)
                {
                    // Exception will be thrown if fileStream was not successfully created
                    DispatcherHelper.Execute(
                        () =>
                        {
                            DXMessageBox.Show(InstrumentModule.Resources.InstrumentModule.ExportException,
                                InstrumentModule.Resources.InstrumentModule.ExportExceptionTopic,
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                        });
                }
            }
        }

        public void Preview()
        {
            _diag = new ReportPreview(_vm, AppWpf_UI_Common.InstrumentReportPreviewTitle);
            // ShowDialog is modal, so this call does not return until the preview is closed.
            _diag.ShowDialog();
        }

        public void BuildReport(IList<ReportData> reportDatas)
        {
            _reportDatas = reportDatas;
            _creationTime = DateTime.UtcNow.ToLocalTime().ToString();
            // Invoke runs synchronously on the dialog's thread, where the document is built and
            // attached. IsBusy is therefore cleared only after the preview shows the new document.
            _diag.Dispatcher.Invoke(
                () =>
                {
                    var doc = CreateReportDocument(GetRenderObjects(reportDatas));
                    Document = doc;
                    _diag.SetDocumentSource(doc);
                });
            _vm.IsBusy = false;
        }

        private RenderTable CreatePageHeader(C1PrintDocument doc)
        {
            // A two-row header table: row 0 holds the title, and row 1 holds the date on the left
            // and the page counter on the right.
            var table = new RenderTable(doc);
            table.Cells[0, 0].Text = InstrumentModule.Resources.InstrumentModule.ReportPageHeader;
            // This time is read when each document is created, separately from _creationTime, so
            // the two can differ slightly.
            table.Cells[1, 0].Text = DateTime.UtcNow.ToLocalTime().ToString();
            // The format produces " @@#[PageNo]#@@ / @@#[PageCount]#@@", using the same delimiters
            // set on the document.
            var toReplace = string.Format(" {0}PageNo{1} / {0}PageCount{1}", "@@#[", "]#@@");
            table.Cells[1, 1].Text = InstrumentModule.Resources.InstrumentModule.ReportPageHeaderPageNo + toReplace;
            table.Cells[0, 0].Style.Font = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold);
            table.Cells[1, 1].Style.TextAlignHorz = AlignHorzEnum.Right;
            // The line of the header
            table.RowGroups[1, 1].Style.GridLines.Bottom = new LineDef((Unit) "2pt", Colors.Black);
            return table;
        }

        private IList<RenderObject> GetRenderObjects(IEnumerable<ReportData> reportDatas)
        {
            IList<RenderObject> objects = new List<RenderObject>();

            foreach (var data in reportDatas)
                switch (data.ReportType)
                {
                    case ReportType.ReportSelection:
                        // Only the first section is rendered into the preface, so an empty
                        // Sections list throws here.
                        var preface = new Preface(data.Sections[0], _creationTime, _isDde);
                        foreach (var t in preface.RenderObjects)
                            objects.Add(t);
                        break;
                    case ReportType.Summary:
                    case ReportType.Result:
                    case ReportType.Definition:
                    case ReportType.Fc:
                    case ReportType.Luminoskan:
                    case ReportType.Alpha:
                    case ReportType.Pmt:
                    case ReportType.ExcitationFilter:
                    case ReportType.Dispenser:
                    case ReportType.Fitting:
                    case ReportType.FittingMeasured:
                    case ReportType.AbsoluteLuminescence:
                    case ReportType.AlphaSFilter:
                    case ReportType.Incubation:
                    case ReportType.Shaking:
                    case ReportType.LumOrbitalShaking:
                    case ReportType.Emission:
                    case ReportType.Absorption:
                    case ReportType.Residuals:
                    case ReportType.SensitivityCalibration:
                    case ReportType.XAxisCalibration:
                        // All of these types share the same generic key/value and grid renderer,
                        // which walks every section.
                        var basic = new GeneralReportModel(data.Sections);
                        foreach (var t in basic.RenderObjects)
                            objects.Add(t);
                        break;
                    case ReportType.ErrorLog:
                        // Like the preface, only the first section is used.
                        var errorLog = new ErrorLogTable(data.Sections[0]);
                        foreach (var t in errorLog.RenderObjects)
                            objects.Add(t);
                        break;
                    case ReportType.MeasurementGraph:
                        // Builds one graph per section and flattens their render objects into the
                        // output in section order.
                        foreach (
                            var t in
                                data.Sections.Select(section => new MeasurementParameterGraph(section))
                                    .SelectMany(graphSection => graphSection.RenderObjects))
                            objects.Add(t);
                        break;
                    default:
                        // An unknown type still produces visible placeholder text instead of being
                        // silently dropped.
                        objects.Add(new RenderText($"\nReport type: {data.ReportType} not implemented\n"));
                        break;
                }
            return objects;
        }

        private MemoryStream SaveAndReadTempPdfFile()
        {
            // The timestamp includes seven fractional-second digits, so each call gets its own
            // file name. Hyphens replace colons, which are not allowed in file names.
            var now = DateTime.Now.ToString("MMM ddd d yyyy HH-mm-ss-fffffff");
            var filePath = Path.GetTempPath() + $"temporarySkanitExport {now}.pdf";
            var pdfExportProvider = new PdfExportProvider();
            Document.Export(filePath, pdfExportProvider, OutputRange.All, true);

            var fileAsMemoryStream = new MemoryStream();
            using (var fileStream = File.OpenRead(filePath))
            {
                fileStream.CopyTo(fileAsMemoryStream);
            }
            // The temporary file is deleted once its bytes are copied. After CopyTo, the returned
            // stream's Position is at its end, which is why ExportToPdf resets it.
            File.Delete(filePath);
            return fileAsMemoryStream;
        }
    }
}
