/*
 * Renders an XML data file through an XSL stylesheet into a PDF with ibex4's FODocument, opening
 * all three files first and closing whichever were opened, whatever happens.
 */
using System;
using ibex4;
using Kent.Boogaart.HelperTrinity.Extensions;
using System.IO;

namespace SydaVan.LL.PdfGeneration_64 {
  public class PdfGenerator {
    public PdfGenerator() {
      ArgumentHelperExtensions.AssertDirectoryIsWritable(@"./_Logo");
    }
    public void GeneratePdfReport(string xmlName, string xslDirectory, string xslFile, string outputFilepath) {
      FileStream xslt = null;
      FileStream xml = null;
      FileStream pdf = null;
      try {
        xml = File.Open(xmlName, FileMode.Open);
        xslt = File.Open(Path.Combine(xslDirectory, xslFile), FileMode.Open, FileAccess.Read);
        // FileMode.Create overwrites any existing file at this path.
        pdf = File.Open(outputFilepath, FileMode.Create);
        FODocument report = new FODocument();
        // The trailing separator makes relative references in both the XML and the XSL resolve
        // inside xslDirectory.
        report.setBaseURI_XML(xslDirectory + Path.DirectorySeparatorChar);
        report.setBaseURI_XSL(xslDirectory + Path.DirectorySeparatorChar);
        report.generate(xml, xslt, pdf, true);
      } catch (Exception exc) {
        // Keeps the original exception as the inner one and adds the output path.
        throw new Exception("Error occurred while attempting to create the pdf '" + outputFilepath + "'.", exc);
      } finally {
        // A stream is null when an earlier Open threw before it was assigned.
        if (xml != null) xml.Close();
        if (pdf != null) pdf.Close();
        if (xslt != null) xslt.Close();
      }
    }
  }
}
