/*
 * Maps the pages of one TabControl to numbered commands held in static tables. NotifyTabControl
 * must run first, because it sizes the action and enabled tables to the page count and hooks the
 * two events; the other methods only fill or read those tables. The Selecting handler refuses
 * disabled pages, and SelectedIndexChanged then runs the new page's action. ActivateTab and
 * KeyDownHandler both change the selection by setting SelectedIndex, so they pass through the same
 * two handlers.
 */
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// The command tabs, numbered from 1. Choosing an enabled tab, with the mouse or with Ctrl+F1
    /// to Ctrl+F6, runs its action; a disabled tab cannot be chosen.
    /// </summary>
    public static class CmdTab
    {
        static TabControl m_Tabs;
        static ActionFn[] m_Actions;
        static bool[] m_Enabled;
        /// <summary>
        /// True only inside ActivateTab; while it is set, Selecting never cancels and
        /// SelectedIndexChanged runs no action.
        /// </summary>
        static bool m_Activating;

        public static void NotifyTabControl(TabControl tabs)
        {
            m_Tabs = tabs;
            // The tables are sized from TabCount at this moment, so pages added later have no
            // slot.
            m_Actions = new ActionFn[tabs.TabCount];
            m_Enabled = new bool[tabs.TabCount];
            m_Tabs.Selecting += delegate(object sender, TabControlCancelEventArgs e)
            {
                // An index below zero is refused as well. For example, with tab 3 disabled, a
                // click on it sets Cancel and the current page stays shown.
                e.Cancel = !m_Activating && (e.TabPageIndex < 0 || !m_Enabled[e.TabPageIndex]);
            };
            m_Tabs.SelectedIndexChanged += delegate
            {
                int index = m_Tabs.SelectedIndex;
                // An index of -1 or a tab without a defined action runs nothing.
                if (!m_Activating && index >= 0 && m_Actions[index] != null)
                {
                    m_Actions[index]();
                }
            };
        }

        /// <summary>
        /// Tab numbers start at 1, so DefineTab(2, ...) fills page index 1. A number of 0, or one
        /// above the page count, throws.
        /// </summary>
        public static void DefineTab(int tab, string name, bool enabled, ActionFn action)
        {
            m_Tabs.TabPages[tab - 1].Text = name;
            m_Actions[tab - 1] = action;
            m_Enabled[tab - 1] = enabled;
        }

        /// <summary>
        /// Shows the tab as chosen without running its action.
        /// </summary>
        public static void ActivateTab(int tab)
        {
            // The flag must be set around the assignment because the setter raises both events
            // before it returns. It also lets a disabled tab be shown.
            m_Activating = true;
            m_Tabs.SelectedIndex = tab - 1;
            m_Activating = false;
        }

        /// <summary>
        /// Only enabled flags change and actions are kept. With four tabs, DisableAllOther(2)
        /// leaves false, true, false, false; a number out of range disables every tab.
        /// </summary>
        public static void DisableAllOther(int tab)
        {
            for (int i = 0; i < m_Enabled.Length; i++)
            {
                m_Enabled[i] = (i == tab - 1);
            }
        }

        public static void UndefineAll()
        {
            for (int i = 0; i < m_Actions.Length; i++)
            {
                m_Tabs.TabPages[i].Text = string.Empty;
                m_Actions[i] = null;
                m_Enabled[i] = false;
            }
        }

        public static void KeyDownHandler(KeyEventArgs e)
        {
            // F1 to F24 have consecutive key codes, so F3 gives 3. Other keys give a number
            // outside 1 to the table length and are ignored; for example, F7 is ignored with six
            // tabs.
            int tab = e.KeyCode - Keys.F1 + 1;
            if (e.Control && !e.Alt && tab >= 1 && tab <= m_Actions.Length)
            {
                if (m_Enabled[tab - 1])
                {
                    m_Tabs.SelectedIndex = tab - 1;
                }
                // The key is marked handled even when its tab is disabled, so a disabled tab's key
                // is still used up.
                e.Handled = true;
            }
        }
    }
}
