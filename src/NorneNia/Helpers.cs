using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace SydaVan.NorneNia
{
    /// <summary>
    /// Error messages of the main window.
    /// </summary>
    internal static class ErrorNotify
    {
        public static void Show(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Show(Exception exception)
        {
            Show(FLogging.Exception(exception));
        }
    }

    /// <summary>
    /// A message the window shows when a run ends.
    /// </summary>
    internal class Notification
    {
        public int Timeout { get; private set; }

        public string Text { get; private set; }

        public static Notification Create(int timeout, string text) => new Notification { Timeout = timeout, Text = text };

        public static string Prepare(string message) => message;
    }

    /// <summary>
    /// Exception text for the log and messages: the message of each exception in the chain.
    /// </summary>
    internal static class FLogging
    {
        public static string Exception(Exception exception)
        {
            string text = exception.Message;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                text += Environment.NewLine + inner.Message;
            return text;
        }
    }

    /// <summary>
    /// Output files of a run: a file left from an earlier run is removed first.
    /// </summary>
    internal static class OutputFiles
    {
        public static void Prepare(string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    /// <summary>
    /// A file named by its folder and name, handed to the diagnostics upload.
    /// </summary>
    internal class TextPair
    {
        public string Folder { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// Builds a document from an XML file with a stylesheet of the template folder.
    /// </summary>
    internal class DocumentBuilder
    {
        public static readonly DocumentBuilder Instance = new DocumentBuilder();

        public void Build(string sourcePath, string templateFolder, string templateName, string outputPath)
        {
            var transform = new XslCompiledTransform();
            transform.Load(Path.Combine(templateFolder, templateName));
            transform.Transform(sourcePath, outputPath);
        }
    }
}
