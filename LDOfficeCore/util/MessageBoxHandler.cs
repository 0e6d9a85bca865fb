using System.Windows.Forms;

namespace LDOfficeCore.util
{
    /// <summary>The message boxes the add-in shows, under the SolviVo title.</summary>
    public static class MessageBoxHandler
    {
        private const string TITLE = "SolviVo";

        public static void ShowInfo(string text)
        {
            ShowInfo(MessageBoxButtons.OK, text);
        }

        public static DialogResult ShowInfo(MessageBoxButtons buttons, string text)
        {
            return MessageBox.Show(text, TITLE, buttons, MessageBoxIcon.Information);
        }

        public static DialogResult ShowWarn(MessageBoxButtons buttons, string text)
        {
            return MessageBox.Show(text, TITLE, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>Shows the parts joined into one error message.</summary>
        public static void ShowError(params string[] parts)
        {
            MessageBox.Show(string.Concat(parts), TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Asks the question made from the format and its argument; returns the answer.</summary>
        public static DialogResult ShowQuestion(MessageBoxButtons buttons, string format, object argument)
        {
            return MessageBox.Show(string.Format(format, argument), TITLE, buttons, MessageBoxIcon.Question);
        }
    }
}
