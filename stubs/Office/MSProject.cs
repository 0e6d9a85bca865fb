// Stand-in for Microsoft Project (a host program): not a rebuild of it.
using OfficeStandIn;

namespace Microsoft.Office.Interop.MSProject
{
    public class Project : HostDocument
    {
        public bool Saved { get { return IsSaved; } }

        public _MSProject Application { get { return (_MSProject)Host; } }
    }

    public class _MSProject : HostApplication
    {
        public event HostDocumentEventHandler NewProject { add { Opened += value; } remove { Opened -= value; } }

        public event HostDocumentCancelEventHandler ProjectBeforeSave { add { BeforeSave += value; } remove { BeforeSave -= value; } }

        public event HostDocumentCancelEventHandler ProjectBeforeClose { add { BeforeClose += value; } remove { BeforeClose -= value; } }

        public Project ActiveProject { get { return ActiveOrThrow<Project>(); } }

        protected override HostDocument NewDocument()
        {
            return new Project();
        }

        /// <summary>Opens a project file; returns false when it can't.</summary>
        public bool FileOpen(string Name, bool ReadOnly)
        {
            // Always returns true, even for a path with no file, which opens here as an empty
            // project.
            OpenFile(Name, ReadOnly);
            return true;
        }

        /// <summary>Saves the active project.</summary>
        public void FileSave()
        {
            ActiveProject.Save();
        }

        public void FileSaveAs(string Name)
        {
            ActiveProject.SaveAs(Name);
        }
    }

    public class Application : _MSProject
    {
    }
}
