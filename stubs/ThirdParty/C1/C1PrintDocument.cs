// Stand-in for ComponentOne C1.C1Preview.C1PrintDocument: body, page layout (header, margins, paper), page tags
// and Export. No layout engine: the text lines of the body fill pages top-down, each page starting with the
// page header; the tags PageNo and PageCount are replaced by the real numbers. GetText() gives the same text
// for previews. No WPF types.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using C1.C1Preview.Export;

namespace C1.C1Preview
{
    /// <summary>The page size, margins and paper of a document.</summary>
    public class PageSettings
    {
        /// <summary>Gets or sets the top margin.</summary>
        public Unit TopMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);

        /// <summary>Gets or sets the bottom margin.</summary>
        public Unit BottomMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);

        /// <summary>Gets or sets the left margin.</summary>
        public Unit LeftMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);

        /// <summary>Gets or sets the right margin.</summary>
        public Unit RightMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);

        /// <summary>Gets or sets the paper (Letter, else A4).</summary>
        public PaperKind PaperKind { get; set; } = PaperKind.A4;

        internal double Width
        {
            get { return PaperKind == PaperKind.Letter ? 612 : 595.28; }
        }

        internal double Height
        {
            get { return PaperKind == PaperKind.Letter ? 792 : 841.89; }
        }
    }

    /// <summary>The page header and settings of a document.</summary>
    public class PageLayout
    {
        /// <summary>Gets or sets the object shown at the top of every page.</summary>
        public RenderObject PageHeader { get; set; }

        /// <summary>Gets the page settings.</summary>
        public PageSettings PageSettings { get; } = new PageSettings();
    }

    /// <summary>The range of pages to export.</summary>
    public class OutputRange
    {
        private OutputRange()
        {
        }

        /// <summary>Gets the range of all pages.</summary>
        public static OutputRange All { get; } = new OutputRange();
    }

    /// <summary>A printable document.</summary>
    public class C1PrintDocument
    {
        #region Properties

        /// <summary>Gets or sets the text opening a tag such as PageNo (default "[").</summary>
        public string TagOpenParen { get; set; } = "[";

        /// <summary>Gets or sets the text closing a tag (default "]").</summary>
        public string TagCloseParen { get; set; } = "]";

        /// <summary>Gets the page layout.</summary>
        public PageLayout PageLayout { get; } = new PageLayout();

        /// <summary>Gets the body; its children are the document's content.</summary>
        public RenderArea Body { get; } = new RenderArea();

        #endregion

        #region Methods

        /// <summary>
        /// Exports the document to <paramref name="fileName"/> with <paramref name="exportProvider"/>; all pages are
        /// exported and no options dialog is shown.
        /// </summary>
        public void Export(string fileName, ExportProvider exportProvider, OutputRange range, bool showOptions)
        {
            exportProvider.Export(this, fileName);
        }

        /// <summary>
        /// Gets the document's text as it is paged: each page's header lines, then its body lines, with the page
        /// tags resolved; pages are separated by an empty line.
        /// </summary>
        public string GetText()
        {
            return string.Join(
                Environment.NewLine + Environment.NewLine,
                GetPages().Select(p => string.Join(Environment.NewLine, p.Select(l => l.Text))));
        }

        internal IList<List<TextLine>> GetPages()
        {
            var header = new List<TextLine>();
            PageLayout.PageHeader?.AddLines(header);
            var body = new List<TextLine>();
            Body.AddLines(body);
            var settings = PageLayout.PageSettings;
            double room = settings.Height - settings.TopMargin.Points - settings.BottomMargin.Points
                - header.Sum(l => l.Height);

            var bodies = new List<List<TextLine>> { new List<TextLine>() };
            double used = 0;
            foreach (var line in body)
            {
                if (used + line.Height > room && bodies.Last().Count > 0)
                {
                    bodies.Add(new List<TextLine>());
                    used = 0;
                }

                bodies.Last().Add(line);
                used += line.Height;
            }

            var pages = new List<List<TextLine>>();
            for (int i = 0; i < bodies.Count; i++)
            {
                string pageNo = (i + 1).ToString(), pageCount = bodies.Count.ToString();
                pages.Add(header.Concat(bodies[i]).Select(l => new TextLine(l.Text, null, AlignHorzEnum.Left)
                {
                    Text = (l.Text ?? string.Empty)
                        .Replace(TagOpenParen + "PageNo" + TagCloseParen, pageNo)
                        .Replace(TagOpenParen + "PageCount" + TagCloseParen, pageCount),
                    Size = l.Size,
                    Bold = l.Bold,
                    AlignRight = l.AlignRight,
                    Image = l.Image
                }).ToList());
            }

            return pages;
        }

        #endregion
    }
}
