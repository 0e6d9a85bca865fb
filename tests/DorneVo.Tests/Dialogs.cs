using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorneVo.Tests
{
    /// <summary>
    /// Answers the modal dialogs a call shows, one action per dialog, as a user would: each action
    /// gets the newest modal form once it is shown.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> actions;
        private readonly Timer timer = new Timer { Interval = 50 };
        private Form last;

        public Dialogs(params Action<Form>[] actions)
        {
            this.actions = new Queue<Action<Form>>(actions);
            timer.Tick += Tick;
            timer.Start();
        }

        public List<string> Shown { get; } = new List<string>();

        private void Tick(object sender, EventArgs e)
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (top == null || top == last) return;
            last = top;
            Shown.Add(Text(top));
            // A dialog past the last action is closed, so the test fails on it instead of waiting.
            Action<Form> action = actions.Count > 0 ? actions.Dequeue() : f => f.Close();
            // A throw closes the dialog, so the test fails instead of waiting on the error dialog.
            top.BeginInvoke((Action)(() => { try { action(top); } catch (Exception ex) { Shown.Add(ex.Message); top.Close(); } }));
        }

        /// <summary>A message box's text, or a form's title.</summary>
        public static string Text(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found != null && (match == null || match(found))) return found;
                found = Find(child, match);
                if (found != null) return found;
            }
            return null;
        }

        public static void Click(Form form, string text)
        {
            Find<Button>(form, b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Chooses a folder in the form's repository browser, as "Reports" or "Reports/2026" (each level
        /// is expanded, only the last selected), then a document in it.
        /// </summary>
        public static void Choose(Form form, string folder, string document = null)
        {
            var tree = Find<TreeView>(form);
            TreeNode node = tree.Nodes[0];
            foreach (string name in folder.Split('/'))
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
            }
            tree.SelectedNode = node;
            if (document != null)
            {
                Find<ListView>(form).Items.Cast<ListViewItem>().Single(i => i.Text == document).Selected = true;
            }
        }

        public static IEnumerable<string> Listed(Form form)
        {
            return Find<ListView>(form).Items.Cast<ListViewItem>().Select(i => i.Text);
        }

        public void Dispose()
        {
            timer.Dispose();
            Assert.Empty(actions);
        }
    }
}
