// Stand-in for ComponentOne C1.C1Preview render objects: RenderObject, RenderText, RenderImage, RenderArea and
// RenderTable (cells, row groups). Each object gives its text as lines (a table one line per row, cells joined;
// an image one line holding it), which the document pages and exports. No WPF types.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace C1.C1Preview
{
    /// <summary>
    /// One line of document text with its font size, weight and alignment.
    /// </summary>
    internal sealed class TextLine
    {
        public string Text;
        public double Size;
        public bool Bold;
        public bool AlignRight;
        public Image Image;

        public TextLine(string text, Font font, AlignHorzEnum align)
        {
            Text = text;
            Size = font != null ? font.SizeInPoints : 10;
            Bold = font != null && font.Bold;
            AlignRight = align == AlignHorzEnum.Right;
        }

        public double Height
        {
            get { return Image != null ? Image.Height * 72.0 / Image.VerticalResolution : Size * 1.25; }
        }
    }

    /// <summary>Base of everything a document holds.</summary>
    public abstract class RenderObject
    {
        /// <summary>Gets the object's style.</summary>
        public Style Style { get; } = new Style();

        internal abstract void AddLines(IList<TextLine> lines);
    }

    /// <summary>A text; line breaks in it start new lines.</summary>
    public class RenderText : RenderObject
    {
        /// <summary>Initializes a new instance with the default font.</summary>
        public RenderText(string text)
        {
            Text = text;
        }

        /// <summary>Initializes a new instance with a font and alignment.</summary>
        public RenderText(string text, Font font, AlignHorzEnum horzAlign)
            : this(text)
        {
            Style.Font = font;
            Style.TextAlignHorz = horzAlign;
        }

        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        internal override void AddLines(IList<TextLine> lines)
        {
            foreach (string line in (Text ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                lines.Add(new TextLine(line, Style.Font, Style.TextAlignHorz));
            }
        }
    }

    /// <summary>An image: one line as high as the image, its text "[image]".</summary>
    public class RenderImage : RenderObject
    {
        private readonly Image _image;

        /// <summary>Initializes a new instance of the <see cref="RenderImage"/> class.</summary>
        public RenderImage(Image image)
        {
            _image = image;
        }

        internal override void AddLines(IList<TextLine> lines)
        {
            lines.Add(new TextLine("[image]", Style.Font, Style.TextAlignHorz) { Image = _image });
        }
    }

    /// <summary>A container of render objects.</summary>
    public class RenderArea : RenderObject
    {
        /// <summary>Gets the contained objects, in order.</summary>
        public IList<RenderObject> Children { get; } = new List<RenderObject>();

        /// <summary>Gets or sets how the area splits across pages.</summary>
        public SplitBehaviorEnum SplitVertBehavior { get; set; }

        internal override void AddLines(IList<TextLine> lines)
        {
            foreach (var child in Children)
            {
                child.AddLines(lines);
            }
        }
    }

    /// <summary>A table cell.</summary>
    public class TableCell
    {
        /// <summary>Gets or sets the cell text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the number of columns the cell spans.</summary>
        public int SpanCols { get; set; } = 1;

        /// <summary>Gets the style of the cell's content.</summary>
        public Style Style { get; } = new Style();

        /// <summary>Gets the style of the cell itself (padding).</summary>
        public Style CellStyle { get; } = new Style();
    }

    /// <summary>The cells of a table, created on first access.</summary>
    public class TableCellCollection
    {
        private readonly Dictionary<Tuple<int, int>, TableCell> _cells = new Dictionary<Tuple<int, int>, TableCell>();

        /// <summary>Gets the cell at <paramref name="row"/>, <paramref name="col"/>.</summary>
        public TableCell this[int row, int col]
        {
            get
            {
                TableCell cell;
                var key = Tuple.Create(row, col);
                if (!_cells.TryGetValue(key, out cell))
                {
                    cell = new TableCell();
                    _cells.Add(key, cell);
                }

                return cell;
            }
        }

        internal IEnumerable<KeyValuePair<Tuple<int, int>, TableCell>> All
        {
            get { return _cells; }
        }
    }

    /// <summary>A group of consecutive table rows.</summary>
    public class TableVectorGroup
    {
        /// <summary>Gets the group's style.</summary>
        public Style Style { get; } = new Style();
    }

    /// <summary>The row groups of a table, indexed by first row and count.</summary>
    public class TableVectorGroupCollection
    {
        private readonly Dictionary<Tuple<int, int>, TableVectorGroup> _groups =
            new Dictionary<Tuple<int, int>, TableVectorGroup>();

        /// <summary>Gets the group of <paramref name="count"/> rows starting at <paramref name="first"/>.</summary>
        public TableVectorGroup this[int first, int count]
        {
            get
            {
                TableVectorGroup group;
                var key = Tuple.Create(first, count);
                if (!_groups.TryGetValue(key, out group))
                {
                    group = new TableVectorGroup();
                    _groups.Add(key, group);
                }

                return group;
            }
        }
    }

    /// <summary>A table; its text is one line per row with the row's cell texts joined.</summary>
    public class RenderTable : RenderObject
    {
        /// <summary>Initializes a new instance of the <see cref="RenderTable"/> class.</summary>
        public RenderTable()
        {
        }

        /// <summary>Initializes a new instance for <paramref name="document"/> (kept for the real signature).</summary>
        public RenderTable(C1PrintDocument document)
        {
        }

        /// <summary>Gets the cells.</summary>
        public TableCellCollection Cells { get; } = new TableCellCollection();

        /// <summary>Gets the row groups.</summary>
        public TableVectorGroupCollection RowGroups { get; } = new TableVectorGroupCollection();

        internal override void AddLines(IList<TextLine> lines)
        {
            var rows = Cells.All.ToLookup(c => c.Key.Item1, c => new { Col = c.Key.Item2, Cell = c.Value });
            int rowCount = rows.Count == 0 ? 0 : rows.Max(r => r.Key) + 1;
            for (int row = 0; row < rowCount; row++)
            {
                var cells = rows[row].Where(c => !string.IsNullOrEmpty(c.Cell.Text)).OrderBy(c => c.Col)
                    .Select(c => c.Cell).ToList();
                var font = cells.Select(c => c.Style.Font).FirstOrDefault(f => f != null) ?? Style.Font;
                bool right = cells.Count > 0 && cells.All(c => c.Style.TextAlignHorz == AlignHorzEnum.Right);
                lines.Add(new TextLine(
                    string.Join("  ", cells.Select(c => c.Text)), font, right ? AlignHorzEnum.Right : Style.TextAlignHorz));
            }
        }
    }
}
