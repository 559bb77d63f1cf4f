namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections
{
    using System.Collections.Generic;
    using global::C1.C1Preview;

    /// <summary>
    /// The section base.
    /// </summary>
    public class SectionBase
    {
        /// <summary>
        /// These fonts are shared by every section, so headers look the same across the report.
        /// </summary>
        public const int Header1FontSize = 14;
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionBase"/> class.
        /// </summary>
        public SectionBase()
        {
            this.RenderObjects = new List<RenderObject>();
        }

        public const int Header2FontSize = 12;
        public const string Header1FontFamily = "Arial";
        public const string Header2FontFamily = "Arial";
        public const System.Drawing.FontStyle Header1FontStyle = System.Drawing.FontStyle.Bold;
        public const System.Drawing.FontStyle Header2FontStyle = System.Drawing.FontStyle.Bold;

        /// <summary>
        /// Sections add objects in document order; consumers render them in list order.
        /// </summary>
        public IList<RenderObject> RenderObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Ait adds header one style syntax to the specified header text.
        /// </summary>
        /// <param name="headerText">
        /// The header text.
        /// </param>
        /// <param name="table">
        /// The RenderTable.
        /// </param>
        /// <param name="headerPosition">
        /// The header position.
        /// </param>
        /// <param name="noTrailingSpace">
        /// The optional flag for the trailing space.
        /// </param>
        /// <returns>
        /// The updated header position.
        /// </returns>
        public int SetSectionHeader1(string headerText, ref RenderTable table, int headerPosition, bool noTrailingSpace, int spanCols = 0)
        {
            // must add a empty row before the header.
            table.Cells[headerPosition++, 0].Text = @" ";

            // Worked rows: from headerPosition 0, row 0 is blank, the header is row 1, row 2 is
            // blank, and 3 is returned. With noTrailingSpace it returns 2. The return value is
            // always the next free row.
            table.Cells[headerPosition, 0].Text = headerText;

            // With the default of 0 the header stays in column 0 alone and can be clipped by the
            // column width.
            if (spanCols > 0)
            {
                table.Cells[headerPosition, 0].SpanCols = spanCols;
            }
            // ReSharper disable once PossibleLossOfFraction
            table.Cells[headerPosition++, 0].Style.Font = new System.Drawing.Font(
                Header1FontFamily,
                Header1FontSize,
                Header1FontStyle);

            // must add a empty row after the header.
            // But there's no need to do so to close table or start a new one.
            if (!noTrailingSpace)
            {
                table.Cells[headerPosition++, 0].Text = @" ";
            }
            return headerPosition ;
        }

        /// <summary>
        /// Ait adds header two style syntax to the specified header text.
        /// </summary>
        /// <param name="headerText">
        /// The header text.
        /// </param>
        /// <param name="table">
        /// The RenderTable.
        /// </param>
        /// <param name="headerPosition">
        /// The header position.
        /// </param>
        /// <returns>
        /// The updated header position.
        /// </returns>
        public int SetSectionHeader2(string headerText, ref RenderTable table, int headerPosition, int spanCols = 0)
        {
            // must add a empty row before the header.
            table.Cells[headerPosition++, 0].Text = @" ";

            // The trailing blank is always added here, so from 0 this always returns 3.
            table.Cells[headerPosition, 0].Text = headerText;

            if (spanCols > 0)
            {
                table.Cells[headerPosition, 0].SpanCols = spanCols;
            }

            // ReSharper disable once PossibleLossOfFraction
            table.Cells[headerPosition++, 0].Style.Font = new System.Drawing.Font(
                Header2FontFamily,
                Header2FontSize,
                Header2FontStyle);

            // must add a empty row after the header.
            table.Cells[headerPosition++, 0].Text = @" ";
            return headerPosition;
        }

        /// <summary>
        /// Adds the header1.
        /// </summary>
        /// <param name="header">
        /// The header.
        /// </param>
        public void AddHeader1(string header)
        {
            // The blank text line mirrors the blank row that SetSectionHeader1 puts before a
            // header inside tables.
            this.RenderObjects.Add(new RenderText(" "));
            this.RenderObjects.Add(
                new RenderText(
                    header,
                    new System.Drawing.Font(Header1FontFamily, Header1FontSize, Header1FontStyle),
                    AlignHorzEnum.Left));
        }

        /// <summary>
        /// Same spacing as AddHeader1, using the Header2 font.
        /// </summary>
        public void AddHeader2(string header)
        {
            this.RenderObjects.Add(new RenderText(" "));
            this.RenderObjects.Add(
                new RenderText(
                    header,
                    new System.Drawing.Font(Header2FontFamily, Header2FontSize, Header2FontStyle),
                    AlignHorzEnum.Left));
        }
    }
}
