// Stand-in for the Microsoft Office applications (host programs): not a rebuild of Office.
using Microsoft.Office.Core;

namespace OfficeStandIn
{
    /// <summary>The shapes of an Excel sheet or a PowerPoint slide: pictures added are kept in the document.</summary>
    public class PictureShapes
    {
        private readonly HostDocument document;

        protected PictureShapes(HostDocument document)
        {
            this.document = document;
        }

        public object AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top,
            float Width, float Height)
        {
            document.AddPictureFile(FileName);
            return FileName;
        }
    }
}
