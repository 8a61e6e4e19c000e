using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// The operator message area and its Clear button.
    /// </summary>
    public static class Narrative
    {
        static Label m_Label;

        public static void NotifyUI(Label messageLabel, Button clearButton)
        {
            m_Label = messageLabel;
            clearButton.Click += delegate { ClearAll(); };
        }

        /// <summary>
        /// What the message area shows now.
        /// </summary>
        public static string Text
        {
            get { return m_Label == null ? string.Empty : m_Label.Text; }
        }

        /// <summary>
        /// Replaces the message.
        /// </summary>
        public static void Message(string text)
        {
            if (m_Label != null)
            {
                m_Label.Text = text;
            }
        }

        /// <summary>
        /// Adds a message after the one shown, on the same line of the one-line area.
        /// </summary>
        public static void AddMessage(string text)
        {
            Message(Text.Length == 0 ? text : Text + "  " + text);
        }

        public static void ClearAll()
        {
            Message(string.Empty);
        }
    }
}
