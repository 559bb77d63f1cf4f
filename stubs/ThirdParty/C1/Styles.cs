// Stand-in for ComponentOne C1.C1Preview styling: Unit, LineDef, Style (font, alignment, borders, grid lines,
// padding) and the enums the report uses. Only LineDef's colour constructor names a WPF type (the callers pass
// System.Windows.Media.Colors); the rest runs under Mono.
using System;
using System.Drawing;
using System.Globalization;

namespace C1.C1Preview
{
    /// <summary>Units of measurement.</summary>
    public enum UnitTypeEnum
    {
        /// <summary>Points (1/72 inch).</summary>
        Point,

        /// <summary>Inches.</summary>
        Inch,

        /// <summary>Millimetres.</summary>
        Mm,

        /// <summary>Centimetres.</summary>
        Cm
    }

    /// <summary>Horizontal text alignment.</summary>
    public enum AlignHorzEnum
    {
        /// <summary>Left aligned.</summary>
        Left,

        /// <summary>Right aligned.</summary>
        Right
    }

    /// <summary>How an object may be split across pages.</summary>
    public enum SplitBehaviorEnum
    {
        /// <summary>Split when it does not fit.</summary>
        SplitIfNeeded
    }

    /// <summary>
    /// A length with its unit; <c>(Unit)"2pt"</c> parses a number followed by pt, in, mm or cm.
    /// </summary>
    public struct Unit
    {
        /// <summary>Initializes a new instance of the <see cref="Unit"/> struct.</summary>
        public Unit(double value, UnitTypeEnum units)
        {
            Value = value;
            Units = units;
        }

        /// <summary>Gets the value in <see cref="Units"/>.</summary>
        public double Value { get; }

        /// <summary>Gets the unit.</summary>
        public UnitTypeEnum Units { get; }

        /// <summary>Gets the length in points.</summary>
        public double Points
        {
            get
            {
                switch (Units)
                {
                    case UnitTypeEnum.Inch: return Value * 72;
                    case UnitTypeEnum.Mm: return Value * 72 / 25.4;
                    case UnitTypeEnum.Cm: return Value * 72 / 2.54;
                    default: return Value;
                }
            }
        }

        /// <summary>Parses a length such as "2pt" or "10mm".</summary>
        public static explicit operator Unit(string s)
        {
            string text = s.Trim().ToLowerInvariant();
            string[] suffixes = { "pt", "in", "mm", "cm" };
            for (int i = 0; i < suffixes.Length; i++)
            {
                if (text.EndsWith(suffixes[i], StringComparison.Ordinal))
                {
                    return new Unit(
                        double.Parse(text.Substring(0, text.Length - 2), CultureInfo.InvariantCulture),
                        (UnitTypeEnum)i);
                }
            }

            throw new FormatException("Not a length with unit pt, in, mm or cm: " + s);
        }
    }

    /// <summary>A line's width and colour.</summary>
    public class LineDef
    {
        private LineDef()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LineDef"/> class with a WPF colour.</summary>
        public LineDef(Unit width, System.Windows.Media.Color color)
        {
        }

        /// <summary>Gets the default line: 1pt black.</summary>
        public static LineDef Default { get; } = new LineDef();
    }

    /// <summary>The four lines around an object (its borders or a table group's grid lines).</summary>
    public class Borders
    {
        /// <summary>Gets or sets the top line.</summary>
        public LineDef Top { get; set; }

        /// <summary>Gets or sets the left line.</summary>
        public LineDef Left { get; set; }

        /// <summary>Gets or sets the right line.</summary>
        public LineDef Right { get; set; }

        /// <summary>Gets or sets the bottom line.</summary>
        public LineDef Bottom { get; set; }
    }

    /// <summary>Inner spacing.</summary>
    public class Padding
    {
        /// <summary>Gets or sets the spacing on all sides (document units).</summary>
        public double All { get; set; }
    }

    /// <summary>The style of a render object, table cell or table group.</summary>
    public class Style
    {
        /// <summary>Gets or sets the font (null: the container's or the default font).</summary>
        public Font Font { get; set; }

        /// <summary>Gets or sets the horizontal text alignment.</summary>
        public AlignHorzEnum TextAlignHorz { get; set; }

        /// <summary>Gets the borders.</summary>
        public Borders Borders { get; } = new Borders();

        /// <summary>Gets the grid lines (tables and table groups).</summary>
        public Borders GridLines { get; } = new Borders();

        /// <summary>Gets the padding.</summary>
        public Padding Padding { get; } = new Padding();
    }
}
