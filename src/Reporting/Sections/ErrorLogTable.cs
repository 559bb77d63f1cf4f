/*
 * Renders an error-log section as two tables: a section header table, then a bordered grid. The
 * grid has a bold header row (code, date, time, description) and one row per error log entry, with
 * the description spanning five columns. The row index returned when the header is written into
 * the first table is reused as the first row of the grid in the second table. A closing bottom
 * border is added once all rows are written.
 */
using CommonDomain = Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using System.Drawing;
using C1.C1Preview;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections

{
    public class ErrorLogTable : SectionBase
    {
        private const int FontSize = 9;
        private const string FontFamily = "Arial";
        private const FontStyle HeaderFontStyle = FontStyle.Bold;
        /// <summary>
        /// The same padding is used for header and data cells, so the grid's rows line up evenly.
        /// </summary>
        private const double CellPadding = 0.03;

        public ErrorLogTable(ReportSection innerSection)
        {
            var sectionHeaderTable = new RenderTable();
            var tableIndex = SetSectionHeader1(innerSection.Header, ref sectionHeaderTable, 0, false);
            RenderObjects.Add(sectionHeaderTable);
            var errorLogTable = new RenderTable();
            errorLogTable.Cells[tableIndex, 0].Text =
                CommonDomain.AppWpf_UI_Common.ReportSectionErrorLogErrorCode;
            // Only the first column gets a left border. Every header cell gets a right border in
            // the loop below, which completes the vertical lines.
            errorLogTable.Cells[tableIndex, 0].Style.Borders.Left = LineDef.Default;
            errorLogTable.Cells[tableIndex, 1].Text = CommonDomain.AppWpf_UI_Common.ReportSectionErrorLogDate;
            errorLogTable.Cells[tableIndex, 2].Text = CommonDomain.AppWpf_UI_Common.ReportSectionErrorLogTime;
            errorLogTable.Cells[tableIndex, 3].Text =
                CommonDomain.AppWpf_UI_Common.ReportSectionErrorLogDescription;
            // The description cell spans five columns, so the grid occupies columns 0 to 7.
            errorLogTable.Cells[tableIndex, 3].SpanCols = 5;
            for (var i = 0; i < 4; i++)
            {
                errorLogTable.Cells[tableIndex, i].CellStyle.Padding.All = CellPadding;
                errorLogTable.Cells[tableIndex, i].Style.Font = new System.Drawing.Font(FontFamily, FontSize, HeaderFontStyle);
                errorLogTable.Cells[tableIndex, i].Style.Borders.Top = LineDef.Default;
                errorLogTable.Cells[tableIndex, i].Style.Borders.Right = LineDef.Default;
                errorLogTable.Cells[tableIndex, i].Style.Borders.Bottom = LineDef.Default;
            }

            // Data rows start one below the header row. Each entry's Value supplies the id, the
            // date split into short date and long time, and the description.
            foreach (var errorLogData in innerSection.ErrorLogDatas)
            {
                tableIndex++;
                AddCell(tableIndex, 0, ref errorLogTable, errorLogData.Value.Id.ToString());
                AddCell(tableIndex, 1, ref errorLogTable, errorLogData.Value.ErrorDate.ToShortDateString());
                AddCell(tableIndex, 2, ref errorLogTable, errorLogData.Value.ErrorDate.ToLongTimeString());
                AddCell(tableIndex, 3, ref errorLogTable, errorLogData.Value.Description);
                errorLogTable.Cells[tableIndex, 3].SpanCols = 5;
            }
            // tableIndex now points to the last data row, or to the header row if the log is
            // empty. That row gets the bottom border that closes the grid, because data rows from
            // AddCell have only left and right borders.
            for (var i = 0; i < 4; i++) errorLogTable.Cells[tableIndex, i].Style.Borders.Bottom = LineDef.Default;
            RenderObjects.Add(errorLogTable);
        }


        private void AddCell(int row, int column, ref RenderTable table, string text)
        {
            table.Cells[row, column].CellStyle.Padding.All = CellPadding;
            table.Cells[row, column].Text = text;
            table.Cells[row, column].Style.Borders.Left = LineDef.Default;
            table.Cells[row, column].Style.Borders.Right = LineDef.Default;
            table.Cells[row, column].Style.Font = new System.Drawing.Font(FontFamily, FontSize);
        }
    }
}
