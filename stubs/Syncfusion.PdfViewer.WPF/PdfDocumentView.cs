// Stand-in for Syncfusion's PDF viewer, which no registry here serves. A viewer is a renderer, so
// this one draws no page: it reads the file with PDFsharp 6.2.4 and shows its name and page count.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Syncfusion.Windows.PdfViewer
{
    public enum ZoomMode
    {
        FitPage
    }

    public class PdfDocumentView : ContentControl
    {
        public ZoomMode ZoomMode { get; set; }

        /// <summary>
        /// Shows the file's name and page count. A file that is no PDF throws, and the document
        /// on show stays.
        /// </summary>
        public void Load(string filePath)
        {
            int seiten;
            using (PdfDocument dokument = PdfReader.Open(filePath, PdfDocumentOpenMode.Import))
            {
                seiten = dokument.PageCount;
            }
            Content = new TextBlock
            {
                Text = Path.GetFileName(filePath) + "\n" + seiten + " Seite(n) / page(s)",
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Center
            };
        }
    }
}
