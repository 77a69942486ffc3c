// Plain stand-in for the RIS PDF viewer (Velneto.RISr2.r2Common.Reporting), a renderer: it opens the file and shows its name and size.
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.r2Common.Reporting
{
    public interface IPDFViewer
    {
        Control GetControl();
        void Open(string path);
        void Close();
    }

    public static class PDFViewerFactory
    {
        public static IPDFViewer GetPDFViewer()
        {
            return new PDFViewer();
        }

        private class PDFViewer : IPDFViewer
        {
            private readonly Label label = new Label { TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.White };

            public Control GetControl()
            {
                return label;
            }

            public void Open(string path)
            {
                byte[] document = File.ReadAllBytes(path);
                label.Text = string.Format("{0}\n{1} bytes", Path.GetFileName(path), document.Length);
            }

            public void Close()
            {
                label.Text = string.Empty;
            }
        }
    }
}
