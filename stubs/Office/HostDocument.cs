// Stand-in for the Microsoft Office applications (host programs): not a rebuild of Office.
// A document is a local file holding plain text.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Office.Core;

namespace OfficeStandIn
{
    /// <summary>
    /// An open document of a stand-in Office application: a local file holding text, its built-in
    /// properties and the pictures put into it.
    /// </summary>
    public class HostDocument
    {
        private string text = "";

        /// <summary>The application that has the document open.</summary>
        public HostApplication Host { get; internal set; }

        public string FullName { get; private set; }

        public string Name { get { return Path.GetFileName(FullName); } }

        /// <summary>Whether the document was opened read-only.</summary>
        public bool ReadOnly { get; internal set; }

        /// <summary>False once the text or the pictures change, until the document is written.</summary>
        public bool IsSaved { get; internal set; } = true;

        /// <summary>The picture files put into the document, in order.</summary>
        public List<string> PictureFiles { get; } = new List<string>();

        public DocumentProperties BuiltInDocumentProperties { get; } = new DocumentProperties();

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; IsSaved = false; }
        }

        internal void Load(string path, bool readOnly)
        {
            FullName = path;
            ReadOnly = readOnly;
            text = File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Office's save: raises the application's before-save event, then writes unless cancelled.</summary>
        public void Save()
        {
            Host.SaveDocument(this);
        }

        internal void Write()
        {
            File.WriteAllText(FullName, text);
            IsSaved = true;
        }

        /// <summary>Writes the document to a new path, which it takes.</summary>
        public void SaveAs(string path)
        {
            FullName = Path.GetFullPath(path);
            Write();
        }

        /// <summary>A close called from code: closes without events.</summary>
        public void Close()
        {
            Host.RemoveDocument(this);
        }

        internal void AddPictureFile(string file)
        {
            PictureFiles.Add(file);
            IsSaved = false;
        }

        internal void RemovePictureFile(string file)
        {
            PictureFiles.Remove(file);
        }

        /// <summary>Writes a one-page PDF holding the document's text.</summary>
        public void ExportPdf(string path)
        {
            var content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
            }
            content.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }
    }
}
