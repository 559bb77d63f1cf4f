/*
 * Renders report sections as up to two tables each. A key/value table is built when the section
 * has Data. A bordered grid is built when it has TableDatas, with the column headers taken from
 * TableHeaders or, when there are none, from a bolded first data row. Section titles come from
 * CreateHeaders and go into whichever table is created first. A row counter, tableIndex, is
 * carried from the key/value table into the grid, so the grid's rows continue that numbering.
 */
using System.Collections.Generic;
using System.Drawing;
using C1.C1Preview;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections
{
    public class GeneralReportModel : SectionBase
    {
        private const int FontSize = 9;
        private const string FontFamily = "Arial";
        private const FontStyle HeaderFontStyle = FontStyle.Bold;

        public GeneralReportModel(IEnumerable<ReportSection> innerSections)
        {
            foreach (var section in innerSections)
            {
                int tableIndex = 0;
                if (section.Data.Count > 0)
                {
                    var table = new RenderTable();
                    CreateHeaders(section, ref table, ref tableIndex);
                    foreach (var data in section.Data)
                    {
                        table.Cells[tableIndex, 0].Text = data.Key;
                        // The postfix increment writes the value on the current row and then moves
                        // to the next one.
                        table.Cells[tableIndex++, 1].Text = data.Value;
                    }
                    if (section.TableDatas.Count > 0)
                        table.Cells[tableIndex + 2, 0].Text = " ";
                    RenderObjects.Add(table);
                }

                if (section.TableDatas.Count > 0)
                {
                    var table = new RenderTable();
                    var cellTexts = new List<string>();
                    // The header texts are written first, and then the same list is cleared and
                    // refilled for each data row.
                    foreach (var header in section.TableHeaders)
                        cellTexts.Add(header);

                    // Without a key/value table, the section titles go at the top of the grid
                    // table, spanning 3 columns.
                    if (section.Data.Count == 0) CreateHeaders(section, ref table, ref tableIndex, 3);
                    // The index is returned unchanged, so the header row sits at tableIndex and
                    // the first data row lands one below it after the increment.
                    tableIndex = CreateGeneralTableHeaders(section, ref table, cellTexts, tableIndex);
                    var dataRowNumber = 1;
                    foreach (var tableData in section.TableDatas)
                    {
                        cellTexts.Clear();
                        tableIndex++;
                        var column = 0;
                        // A non-empty IdString becomes the first cell of the row, ahead of the
                        // values.
                        if (!string.IsNullOrEmpty(tableData.Value.IdString))
                            cellTexts.Add(tableData.Value.IdString);

                        foreach (var cellText in tableData.Value.Values)
                        {
                            cellTexts.Add(cellText);
                            // When there are no headers, the first data row is styled as the
                            // header row. column counts only the Values, so with an IdString
                            // present the bold cells are columns 0 to Values.Count-1.
                            if ((dataRowNumber == 1) && (section.TableHeaders.Count == 0))
                            {
                                table.Cells[tableIndex, column].Style.Borders.Top = LineDef.Default;
                                table.Cells[tableIndex, column].Style.Font =
                                    new System.Drawing.Font(FontFamily, FontSize, HeaderFontStyle);
                                column++;
                            }
                        }
                        CreateGeneralTableContents(section, ref table, cellTexts, tableIndex);
                        dataRowNumber++;
                    }
                    RenderObjects.Add(table);
                }
            }
        }

        /// <summary>
        /// Writes the section title and subtitle and advances i past the rows they use. The title
        /// is underlined only when a subtitle follows, and spanCols is passed through to both
        /// header rows.
        /// </summary>
        private void CreateHeaders(ReportSection reportSection, ref RenderTable table, ref int i, int spanCols = 0)
        {
            string subHeader = reportSection.SubHeader;
            if (!string.IsNullOrEmpty(reportSection.Header))
            {
                if (!string.IsNullOrEmpty(subHeader))
                {
                    // SectionHeader contains underlining.
                    i = SetSectionHeader1(reportSection.Header, ref table, i, true, spanCols);
                }
                else
                {
                    // SectionHeader does not contain underlining.
                    i = SetSectionHeader1(reportSection.Header, ref table, i, false, spanCols);
                }
            }
            if (!string.IsNullOrEmpty(subHeader))
            {
                i = SetSectionHeader2(subHeader, ref table, i, spanCols);
            }
        }

        private void AddCell(int row, int column, ref RenderTable table, string text)
        {
            table.Cells[row, column].Text = text;
            table.Cells[row, column].Style.Borders.Left = LineDef.Default;
            table.Cells[row, column].Style.Borders.Right = LineDef.Default;
            table.Cells[row, column].Style.Font = new System.Drawing.Font(FontFamily, FontSize);
        }

        private int CreateGeneralTableHeaders(ReportSection reportSection, ref RenderTable table,
                                              List<string> cellTexts, int i)
        {
            // Only the first header cell gets a left border. The right border of each cell
            // supplies the remaining vertical lines.
            table.Cells[i, 0].Style.Borders.Left = LineDef.Default;
            for (int j = 0; j < cellTexts.Count; j++)
            {
                table.Cells[i, j].Text = cellTexts[j];
                table.Cells[i, j].Style.Font = new Font(FontFamily, FontSize, HeaderFontStyle);
                table.Cells[i, j].Style.Borders.Top = LineDef.Default;
                table.Cells[i, j].Style.Borders.Right = LineDef.Default;
                table.Cells[i, j].Style.Borders.Bottom = LineDef.Default;
            }
            return i;
        }

        private void CreateGeneralTableContents(ReportSection reportSection, ref RenderTable table,
                                                List<string> cellTexts, int i)
        {
            for (int j = 0; j < cellTexts.Count; j++)
            {
                table.Cells[i, j].Style.Borders.Left = LineDef.Default;
                table.Cells[i, j].Text = cellTexts[j];
                table.Cells[i, j].Style.Borders.Bottom = LineDef.Default;
            }
            // The last cell closes the row on the right. The row needs at least one text,
            // otherwise the column index here would be -1.
            table.Cells[i, cellTexts.Count - 1].Style.Borders.Right = LineDef.Default;
        }
    }
}
