/*
 * Binds the six command buttons to per-page actions and runs them from a click or from F1 to F6.
 * NotifyButtonSet must be called first with at least six buttons, since every other method indexes
 * m_Buttons. A page calls DefineKey for each key it uses after UndefineAll has cleared and hidden
 * every button. Clicks and F-keys both go through RunKey.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// Action run by a command button, F-key or tab.
    /// </summary>
    public delegate void ActionFn();

    /// <summary>
    /// The six command buttons, keys 1 to 6, also run by F1 to F6. Each page defines the keys it
    /// uses when it becomes active.
    /// </summary>
    public static class FnKeys
    {
        const int m_KeyCount = 6;

        static Button[] m_Buttons;
        static ActionFn[] m_Actions = new ActionFn[m_KeyCount];

        public static Color DefaultColour { get; set; }
        public static Color DefaultTextColour { get; set; }
        public static Color HighlightColour { get; set; }

        public static void NotifyButtonSet(Button[] buttons)
        {
            m_Buttons = buttons;
            for (int i = 0; i < m_KeyCount; i++)
            {
                int key = i + 1;
                // The copy in key gives each click handler its own number, since the loop variable
                // i is shared by all the handlers and is 6 once the loop ends.
                m_Buttons[i].Click += delegate { RunKey(key); };
            }
        }

        public static void DefineKey(int key, string label, bool enabled, ActionFn action)
        {
            // Keys are numbered 1 to 6 and stored at key - 1, so a key outside that range throws
            // IndexOutOfRangeException.
            m_Actions[key - 1] = action;
            SetKeyLabel(key, label);
            Highlight(key, false);
            SetKeyState(key, enabled);
            m_Buttons[key - 1].Visible = true;
        }

        public static void SetKeyLabel(int key, string label)
        {
            m_Buttons[key - 1].Text = label;
        }

        public static void SetKeyState(int key, bool enabled)
        {
            m_Buttons[key - 1].Enabled = enabled;
        }

        public static void Highlight(int key, bool on)
        {
            m_Buttons[key - 1].BackColor = on ? HighlightColour : DefaultColour;
            m_Buttons[key - 1].ForeColor = DefaultTextColour;
        }

        public static void UndefineAll()
        {
            for (int key = 1; key <= m_KeyCount; key++)
            {
                m_Actions[key - 1] = null;
                SetKeyLabel(key, string.Empty);
                SetKeyState(key, false);
                m_Buttons[key - 1].Visible = false;
            }
        }

        /// <summary>
        /// F1 to F6 press the key of the same number.
        /// </summary>
        public static void KeyDownHandler(KeyEventArgs e)
        {
            // Keys.F1 to Keys.F6 are consecutive, so F1 gives 1 and F6 gives 6, and any other key
            // falls outside 1 to 6. With Alt or Ctrl held, the press is left unhandled.
            int key = e.KeyCode - Keys.F1 + 1;
            if (!e.Alt && !e.Control && key >= 1 && key <= m_KeyCount)
            {
                RunKey(key);
                e.Handled = true;
            }
        }

        static void RunKey(int key)
        {
            // A disabled or undefined key does nothing, whether it is clicked or pressed as an
            // F-key.
            if (m_Buttons[key - 1].Enabled && m_Actions[key - 1] != null)
            {
                m_Actions[key - 1]();
            }
        }
    }
}
