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
                        table.Cells[tableIndex++, 1].Text = data.Value;
                    }
                    if (section.TableDatas.Count > 0)
                        table.Cells[tableIndex + 2, 0].Text = " ";
                    RenderObjects.Add(table);
                }

                if (section.TableDatas.Count > 0)
                {
                    var table = new RenderTable();
                    var tableHeaderList = new List<string>();
                    foreach (var t in section.TableHeaders)
                        tableHeaderList.Add(t);

                    if (section.Data.Count == 0) CreateHeaders(section, ref table, ref tableIndex, 3);
                    tableIndex = CreateGeneralTableHeaders(section, ref table, tableHeaderList, tableIndex);
                    var cathegory = 1;
                    foreach (var o in section.TableDatas)
                    {
                        tableHeaderList.Clear();
                        tableIndex++;
                        var overload = 0;
                        if (!string.IsNullOrEmpty(o.Value.IdString))
                            tableHeaderList.Add(o.Value.IdString);

                        foreach (var col in o.Value.Values)
                        {
                            tableHeaderList.Add(col);
                            if ((cathegory == 1) && (section.TableHeaders.Count == 0))
                            {
                                table.Cells[tableIndex, overload].Style.Borders.Top = LineDef.Default;
                                table.Cells[tableIndex, overload].Style.Font =
                                    new System.Drawing.Font("Arial", 9, FontStyle.Bold);
                                overload++;
                            }
                        }
                        CreateGeneralTableContents(section, ref table, tableHeaderList, tableIndex);
                        cathegory++;
                    }
                    RenderObjects.Add(table);
                }
            }
        }

        private void CreateHeaders(ReportSection reportSection, ref RenderTable obj, ref int i, int spanCols = 0)
        {
            string subHeader = reportSection.SubHeader;
            if (!string.IsNullOrEmpty(reportSection.Header))
            {
                if (!string.IsNullOrEmpty(subHeader))
                {
                    // SectionHeader contains underlining.
                    i = SetSectionHeader1(reportSection.Header, ref obj, i, true, spanCols);
                }
                else
                {
                    // SectionHeader does not contain underlining.
                    i = SetSectionHeader1(reportSection.Header, ref obj, i, false, spanCols);
                }
            }
            if (!string.IsNullOrEmpty(subHeader))
            {
                i = SetSectionHeader2(subHeader, ref obj, i, spanCols);
            }
        }

        private void AddCell(int row, int column, ref RenderTable obj, string text)
        {
            obj.Cells[row, column].Text = text;
            obj.Cells[row, column].Style.Borders.Left = LineDef.Default;
            obj.Cells[row, column].Style.Borders.Right = LineDef.Default;
            obj.Cells[row, column].Style.Font = new System.Drawing.Font("Arial", 9);
        }

        private int CreateGeneralTableHeaders(ReportSection reportSection, ref RenderTable objTable,
                                              List<string> strings, int i)
        {
            objTable.Cells[i, 0].Style.Borders.Left = LineDef.Default;
            for (int j = 0; j < strings.Count; j++)
            {
                objTable.Cells[i, j].Text = strings[j];
                objTable.Cells[i, j].Style.Font = new Font("Arial", 9, FontStyle.Bold);
                objTable.Cells[i, j].Style.Borders.Top = LineDef.Default;
                objTable.Cells[i, j].Style.Borders.Right = LineDef.Default;
                objTable.Cells[i, j].Style.Borders.Bottom = LineDef.Default;
            }
            return i;
        }

        private void CreateGeneralTableContents(ReportSection reportSection, ref RenderTable objTable,
                                                List<string> strings, int i)
        {
            for (int j = 0; j < strings.Count; j++)
            {
                objTable.Cells[i, j].Style.Borders.Left = LineDef.Default;
                objTable.Cells[i, j].Text = strings[j];
                objTable.Cells[i, j].Style.Borders.Bottom = LineDef.Default;
            }
            objTable.Cells[i, strings.Count - 1].Style.Borders.Right = LineDef.Default;
        }
    }
}
