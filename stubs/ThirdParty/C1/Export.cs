// Stand-in for ComponentOne C1.C1Preview.Export: PdfExportProvider writes a real PDF of the document's paged
// text and images with PdfPig (Helvetica, Helvetica-Bold; a character the font lacks becomes its base letter, a
// short name (deg, u, x, EUR) or '?'); XlsExportProvider writes the paged text as plain text. No WPF types (runs
// under Mono).
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace C1.C1Preview.Export
{
    /// <summary>Base of the export formats.</summary>
    public abstract class ExportProvider
    {
        internal abstract void Export(C1PrintDocument document, string fileName);
    }

    /// <summary>Exports to PDF.</summary>
    public class PdfExportProvider : ExportProvider
    {
        internal override void Export(C1PrintDocument document, string fileName)
        {
            var settings = document.PageLayout.PageSettings;
            var builder = new PdfDocumentBuilder();
            var regular = builder.AddStandard14Font(Standard14Font.Helvetica);
            var bold = builder.AddStandard14Font(Standard14Font.HelveticaBold);
            foreach (var lines in document.GetPages())
            {
                var page = builder.AddPage(settings.Width, settings.Height);
                double y = settings.Height - settings.TopMargin.Points;
                foreach (var line in lines)
                {
                    y -= line.Height;
                    if (line.Image != null)
                    {
                        AddImage(page, line, settings.LeftMargin.Points, y);
                        continue;
                    }

                    var font = line.Bold ? bold : regular;
                    string text = Printable(page, line.Text, line.Size, font);
                    double x = settings.LeftMargin.Points;
                    if (line.AlignRight && text.Length > 0)
                    {
                        var letters = page.MeasureText(text, line.Size, new PdfPoint(0, 0), font);
                        x = settings.Width - settings.RightMargin.Points - letters.Last().EndBaseLine.X;
                    }

                    page.AddText(text, line.Size, new PdfPoint(x, y), font);
                }
            }

            File.WriteAllBytes(fileName, builder.Build());
        }

        private static void AddImage(PdfPageBuilder page, TextLine line, double x, double y)
        {
            using (var png = new MemoryStream())
            {
                line.Image.Save(png, ImageFormat.Png);
                page.AddPng(png.ToArray(), new PdfRectangle(x, y, x + line.Image.Width * 72.0 / line.Image.HorizontalResolution, y + line.Height));
            }
        }

        private static string Printable(PdfPageBuilder page, string text, double size, PdfDocumentBuilder.AddedFont font)
        {
            if (CanWrite(page, text, size, font))
            {
                return text;
            }

            var result = new StringBuilder();
            foreach (char c in text)
            {
                string plain = c.ToString().Normalize(NormalizationForm.FormD).Substring(0, 1);
                string named = c == '\u00B0' ? "deg" : c == '\u00B5' ? "u" : c == '\u00D7' ? "x" : c == '\u20AC' ? "EUR" : "?";
                result.Append(CanWrite(page, c.ToString(), size, font) ? c.ToString()
                    : CanWrite(page, plain, size, font) ? plain : named);
            }

            return result.ToString();
        }

        private static bool CanWrite(PdfPageBuilder page, string text, double size, PdfDocumentBuilder.AddedFont font)
        {
            try
            {
                page.MeasureText(text, size, new PdfPoint(0, 0), font);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }

    /// <summary>Exports the document's paged text as plain text (no spreadsheet format).</summary>
    public class XlsExportProvider : ExportProvider
    {
        internal override void Export(C1PrintDocument document, string fileName)
        {
            // Unlike ComponentOne's XlsExportProvider, which produces an Excel workbook, this stub
            // writes only the paged text as UTF-8, so nothing that reads the result as a
            // spreadsheet can open it.
            File.WriteAllText(fileName, document.GetText(), Encoding.UTF8);
        }
    }
}
