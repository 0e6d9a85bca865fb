using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LDOfficeCore.bean;
using LDOfficeCore.logic;
using LDOfficeCore.util;
using NLog;

namespace LDOfficeCore.form.Controls
{
    /// <summary>
    /// The repository browser the open and save forms embed: the folder tree, the chosen folder's
    /// documents, the recently used folders and a search by name. A form hands it to the next form,
    /// which starts where the last one was.
    /// </summary>
    public class SolviVoFileBrowser : UserControl
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private DocumentLogic logic;
        private TreeView treeViewFolders;
        private ListView listViewDocuments;
        private ComboBox comboBoxRecent;
        private TextBox textBoxSearch;
        private Button buttonSearch;

        public SolviVoFileBrowser(DocumentLogic logic, string filter)
        {
            InitializeComponent();
            this.logic = logic;
            Filter = filter;
            LoadRecentFolders();
            LoadFolders(treeViewFolders.Nodes, null);
            if (treeViewFolders.Nodes.Count > 0)
            {
                treeViewFolders.Nodes[0].Expand();
                treeViewFolders.SelectedNode = treeViewFolders.Nodes[0];
            }
        }

        /// <summary>Raised when a document is double-clicked.</summary>
        public event EventHandler DocumentActivated;

        /// <summary>The folder shown; null before one is chosen.</summary>
        public LDFolder SelectedFolder { get; private set; }

        /// <summary>The document chosen in the list, or null.</summary>
        public LDDocument SelectedDocument
        {
            get { return listViewDocuments.SelectedItems.Count == 0 ? null : (LDDocument)listViewDocuments.SelectedItems[0].Tag; }
        }

        /// <summary>The extensions shown, as ".gif,.jpg"; null or empty shows every document.</summary>
        private string Filter { get; set; }

        /// <summary>The last form's browser, taken over by the next form, or a new one when there is none.</summary>
        public static SolviVoFileBrowser ForNextForm(SolviVoFileBrowser last, DocumentLogic logic, string filter)
        {
            if (last == null)
            {
                return new SolviVoFileBrowser(logic, filter);
            }
            last.Reuse(logic, filter);
            return last;
        }

        /// <summary>Takes the logic of the form that embeds the browser now and reloads the recent folders and the list.</summary>
        private void Reuse(DocumentLogic logic, string filter)
        {
            this.logic = logic;
            Filter = filter;
            LoadRecentFolders();
            ShowDocuments(SelectedFolder == null ? new List<LDDocument>() : logic.GetDocuments(SelectedFolder.ID));
        }

        private bool Accepts(LDDocument document)
        {
            if (string.IsNullOrEmpty(Filter)) return true;
            string extension = "." + document.Extension;
            return Filter.Split(',').Any(f => string.Equals(f.Trim(), extension, StringComparison.OrdinalIgnoreCase));
        }

        private void LoadFolders(TreeNodeCollection nodes, LDFolder parent)
        {
            nodes.Clear();
            foreach (LDFolder folder in logic.GetFolders(parent == null ? 0 : parent.ID))
            {
                folder.Path = parent == null ? "/" : parent.Path.TrimEnd('/') + "/" + folder.Name;
                var node = new TreeNode(folder.Name) { Tag = folder };
                node.Nodes.Add(new TreeNode("..."));
                nodes.Add(node);
            }
        }

        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var folder = (LDFolder)e.Node.Tag;
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
            {
                LoadFolders(e.Node.Nodes, folder);
            }
        }

        private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ChooseFolder((LDFolder)e.Node.Tag);
        }

        private void ChooseFolder(LDFolder folder)
        {
            SelectedFolder = folder;
            try
            {
                ShowDocuments(logic.GetDocuments(folder.ID));
            }
            catch (Exception ex)
            {
                log.Error(ex, "Unable to list folder {0}", folder.ID);
                MessageBoxHandler.ShowError(ex.Message);
            }
        }

        private void ShowDocuments(IEnumerable<LDDocument> documents)
        {
            listViewDocuments.BeginUpdate();
            listViewDocuments.Items.Clear();
            foreach (LDDocument document in documents.Where(Accepts))
            {
                var item = new ListViewItem(new[] { document.FileName, document.Version }) { Tag = document };
                listViewDocuments.Items.Add(item);
            }
            listViewDocuments.EndUpdate();
        }

        private void LoadRecentFolders()
        {
            comboBoxRecent.Items.Clear();
            comboBoxRecent.Items.AddRange(FolderCache.GetInstance(10).GetFolders().ToArray());
        }

        private void comboBoxRecent_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ChooseFolder((LDFolder)comboBoxRecent.SelectedItem);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textBoxSearch.Text)) return;
            try
            {
                ShowDocuments(logic.FindDocuments(textBoxSearch.Text.Trim()));
            }
            catch (Exception ex)
            {
                log.Error(ex, "Search failed");
                MessageBoxHandler.ShowError(ex.Message);
            }
        }

        private void InitializeComponent()
        {
            treeViewFolders = new TreeView();
            listViewDocuments = new ListView();
            comboBoxRecent = new ComboBox();
            textBoxSearch = new TextBox();
            buttonSearch = new Button();
            var labelRecent = new Label();
            SuspendLayout();
            labelRecent.Text = "Recent folders:";
            labelRecent.Location = new Point(0, 4);
            labelRecent.Size = new Size(100, 20);
            comboBoxRecent.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRecent.Location = new Point(104, 0);
            comboBoxRecent.Size = new Size(200, 24);
            comboBoxRecent.SelectionChangeCommitted += comboBoxRecent_SelectionChangeCommitted;
            textBoxSearch.Location = new Point(330, 0);
            textBoxSearch.Size = new Size(180, 24);
            buttonSearch.Text = "Search";
            buttonSearch.Location = new Point(516, 0);
            buttonSearch.Size = new Size(84, 24);
            buttonSearch.Click += buttonSearch_Click;
            treeViewFolders.Location = new Point(0, 30);
            treeViewFolders.Size = new Size(220, 300);
            treeViewFolders.HideSelection = false;
            treeViewFolders.BeforeExpand += treeViewFolders_BeforeExpand;
            treeViewFolders.AfterSelect += treeViewFolders_AfterSelect;
            listViewDocuments.Location = new Point(226, 30);
            listViewDocuments.Size = new Size(374, 300);
            listViewDocuments.View = View.Details;
            listViewDocuments.FullRowSelect = true;
            listViewDocuments.MultiSelect = false;
            listViewDocuments.HideSelection = false;
            listViewDocuments.Columns.Add("Name", 280);
            listViewDocuments.Columns.Add("Version", 80);
            listViewDocuments.DoubleClick += (sender, e) => DocumentActivated?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { labelRecent, comboBoxRecent, textBoxSearch, buttonSearch, treeViewFolders, listViewDocuments });
            Size = new Size(600, 330);
            ResumeLayout(false);
        }
    }
}
