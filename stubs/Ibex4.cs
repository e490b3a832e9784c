// Stand-in for the ibex4 XSL-FO engine (commercial, not served). FODocument applies the XSL
// stylesheet to the XML and writes the text of each resulting fo:block as one line of a PDF,
// drawn with the PDFsharp package. It does no FO layout: tables, images and styling are dropped.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace ibex4
{
    public class FODocument
    {
        private string _baseXml;
        private string _baseXsl;

        public void setBaseURI_XML(string uri) => _baseXml = uri;

        public void setBaseURI_XSL(string uri) => _baseXsl = uri;

        public void generate(Stream xml, Stream xsl, Stream pdf, bool closeStreams)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(xsl, settings, _baseXsl))
                transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());

            var fo = new XDocument();
            using (var reader = XmlReader.Create(xml, settings, _baseXml))
            using (var writer = fo.CreateWriter())
                transform.Transform(reader, writer);

            var lines = fo.Descendants()
                .Where(e => e.Name.LocalName == "block" && !e.Descendants().Any(d => d.Name.LocalName == "block"))
                .Select(e => string.Join(" ", e.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));

            if (GlobalFontSettings.FontResolver == null && Environment.OSVersion.Platform == PlatformID.Unix)
                GlobalFontSettings.FontResolver = new SystemFontResolver();

            var document = new PdfDocument();
            var font = new XFont("DejaVu Sans", 10);
            XGraphics graphics = null;
            double y = 0, margin = 40, lineHeight = 14;
            PdfPage page = null;
            foreach (var line in lines)
            {
                if (graphics == null || y > page.Height.Point - margin)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = margin;
                }
                graphics.DrawString(line, font, XBrushes.Black, margin, y);
                y += lineHeight;
            }
            if (graphics == null)
                document.AddPage();
            graphics?.Dispose();
            document.Save(pdf, closeStreams);
        }

        /// <summary>
        /// Gives PDFsharp the DejaVu Sans face of the system's fonts (fonts-dejavu-core).
        /// </summary>
        private class SystemFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo("DejaVuSans");

            public byte[] GetFont(string faceName) =>
                File.ReadAllBytes(Directory.GetFiles("/usr/share/fonts", "DejaVuSans.ttf", SearchOption.AllDirectories).First());
        }
    }
}
