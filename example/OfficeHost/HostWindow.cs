// The host's part and no more: an Office window (stand-in) that loads DorneVo.AddinModule the way
// Office and Add-in Express do, shows its ribbon and forwards File Open, Save and Close as Office events.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using OfficeStandIn;

namespace OfficeHost
{
    public class HostWindow : Form
    {
        private readonly HostApplication application;
        private readonly ADXAddinModule module;
        private readonly string hostName;
        private readonly TextBox textBoxDocument = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 10) };
        private readonly ComboBox comboBoxDocuments = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox listBoxPictures = new ListBox { Dock = DockStyle.Bottom, Height = 70 };
        private bool showing;

        public HostWindow(HostApplication application, string hostName, ADXRibbons ribbon)
        {
            this.application = application;
            this.hostName = hostName;
            Text = hostName;
            ClientSize = new Size(900, 600);
            module = new DorneVo.AddinModule();
            module.ConnectToHost(application, hostName, 16);

            var ribbonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4) };
            foreach (ADXRibbonTab tab in module.GetContainer().Components.OfType<ADXRibbonTab>().Where(t => (t.Ribbons & ribbon) != 0))
            {
                ribbonPanel.Controls.Add(new Label { Text = tab.Caption + ":", AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 8, 3, 3) });
                foreach (ADXRibbonComponent group in tab.Controls.Where(g => (g.Ribbons & ribbon) != 0))
                {
                    var box = new GroupBox { Text = group.Caption, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    var buttons = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Location = new Point(6, 18) };
                    foreach (ADXRibbonComponent control in group.Controls.Where(c => (c.Ribbons & ribbon) != 0))
                    {
                        buttons.Controls.Add(RibbonButton(control, ribbon));
                    }
                    box.Controls.Add(buttons);
                    ribbonPanel.Controls.Add(box);
                }
            }

            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, (s, e) => Run(OpenLocalFile)) { ShortcutKeys = Keys.Control | Keys.O });
            file.DropDownItems.Add(new ToolStripMenuItem("&Save", null, (s, e) => Run(() => application.Active?.Save())) { ShortcutKeys = Keys.Control | Keys.S });
            file.DropDownItems.Add(new ToolStripMenuItem("&Close", null, (s, e) => Run(() => { if (application.Active != null) application.CloseByUser(application.Active); })));
            file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));
            menu.Items.Add(file);
            MainMenuStrip = menu;

            comboBoxDocuments.SelectionChangeCommitted += (s, e) => { application.Active = application.OpenDocuments[comboBoxDocuments.SelectedIndex]; ShowActive(); };
            textBoxDocument.TextChanged += (s, e) => { if (!showing && application.Active != null) application.Active.Text = textBoxDocument.Text.Replace("\r\n", "\n"); };
            Controls.Add(textBoxDocument);
            Controls.Add(listBoxPictures);
            Controls.Add(comboBoxDocuments);
            Controls.Add(ribbonPanel);
            Controls.Add(menu);
            ShowActive();
        }

        private Control RibbonButton(ADXRibbonComponent control, ADXRibbons ribbon)
        {
            var button = new Button { Text = control.Caption, AutoSize = true, Height = 40 };
            new ToolTip().SetToolTip(button, control.ScreenTip);
            button.Click += (s, e) => Run(control.Click);
            ADXRibbonComponent[] items = control.Controls.SelectMany(m => m.Controls).Where(c => (c.Ribbons & ribbon) != 0).ToArray();
            if (items.Length == 0) return button;
            var split = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            var arrow = new Button { Text = "▾", Width = 24, Height = 40 };
            var dropDown = new ContextMenuStrip();
            foreach (ADXRibbonComponent item in items)
            {
                dropDown.Items.Add(item.Caption, null, (s, e) => Run(item.Click));
            }
            arrow.Click += (s, e) => dropDown.Show(arrow, new Point(0, arrow.Height));
            split.Controls.Add(button);
            split.Controls.Add(arrow);
            return split;
        }

        /// <summary>Runs a command; an exception from the add-in is shown as Office shows one.</summary>
        private void Run(Action command)
        {
            try
            {
                command();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, hostName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            ShowActive();
        }

        private void OpenLocalFile()
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    application.OpenFile(dialog.FileName, false);
                }
            }
        }

        /// <summary>Shows the active document's text and pictures, and the open documents.</summary>
        public void ShowActive()
        {
            showing = true;
            HostDocument active = application.Active;
            comboBoxDocuments.Items.Clear();
            comboBoxDocuments.Items.AddRange(application.OpenDocuments.Select(d => (object)(d.FullName + (d.ReadOnly ? " (read-only)" : ""))).ToArray());
            comboBoxDocuments.SelectedIndex = application.OpenDocuments.IndexOf(active);
            textBoxDocument.Enabled = active != null;
            textBoxDocument.Text = active == null ? "" : active.Text.Replace("\n", "\r\n");
            listBoxPictures.Items.Clear();
            if (active != null)
            {
                listBoxPictures.Items.AddRange(active.PictureFiles.Select(p => (object)("Picture: " + p)).ToArray());
            }
            showing = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (HostDocument document in application.OpenDocuments.ToList())
            {
                application.Active = document;
                if (!application.CloseByUser(document))
                {
                    e.Cancel = true;
                    ShowActive();
                    return;
                }
            }
            module.DisconnectFromHost();
            base.OnFormClosing(e);
        }
    }
}
