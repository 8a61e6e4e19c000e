using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// A page of the main window's page area. One page is active at a time: it is shown and
    /// enabled, the others are hidden and disabled, so each page does its set-up when it is
    /// enabled.
    /// </summary>
    public class BasePage : UserControl
    {
        static Control.ControlCollection m_Pages;
        static BasePage m_ActivePage;
        static BasePage m_PreviousPage;
        static bool m_FromParent;
        static bool m_FromChild;

        /// <summary>
        /// The page that opened this one, where BackToPreviousPage returns to.
        /// </summary>
        BasePage m_Caller;

        /// <summary>
        /// Name the page is found by; it is also the control's Name.
        /// </summary>
        public string PageName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>
        /// Title shown while the page is active.
        /// </summary>
        public string PageLabel { get; set; }

        public static Label PageTitleLabel { get; set; }

        /// <summary>
        /// The page that was active before the current one.
        /// </summary>
        public static BasePage PreviousPage
        {
            get { return m_PreviousPage; }
        }

        /// <summary>
        /// True when the current page was opened by SetActivePage.
        /// </summary>
        public static bool FromParent
        {
            get { return m_FromParent; }
        }

        /// <summary>
        /// True when the current page was returned to by BackToPreviousPage.
        /// </summary>
        public static bool FromChild
        {
            get { return m_FromChild; }
        }

        public static void NotifyPageSet(Control.ControlCollection pages)
        {
            m_Pages = pages;
            foreach (Control page in pages)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = (page == m_ActivePage);
            }
        }

        public static void SetActivePage(string pageName)
        {
            BasePage page = FindPage(pageName);
            page.m_Caller = m_ActivePage ?? page;
            Activate(page, true);
        }

        public static BasePage GetActivePage()
        {
            return m_ActivePage;
        }

        public static void BackToPreviousPage()
        {
            Activate(m_ActivePage.m_Caller, false);
        }

        /// <summary>
        /// Label for an F-key: the action's name in the current language.
        /// </summary>
        public static string GetPageLabel(string actionName)
        {
            return Localise.Translate(actionName);
        }

        /// <summary>
        /// Called twice a second while the page is active.
        /// </summary>
        public virtual void RefreshData()
        {
        }

        public virtual void DoKeyDownHandler(KeyEventArgs e)
        {
        }

        static BasePage FindPage(string pageName)
        {
            foreach (Control page in m_Pages)
            {
                if (page.Name == pageName)
                {
                    return (BasePage)page;
                }
            }
            throw new System.ArgumentException("No page named " + pageName);
        }

        static void Activate(BasePage page, bool fromParent)
        {
            m_PreviousPage = m_ActivePage ?? page;
            m_FromParent = fromParent;
            m_FromChild = !fromParent;
            m_ActivePage = page;

            // The old page is switched off first, so the new page's set-up has the last word on
            // the shared keys and tabs.
            if (m_PreviousPage != page)
            {
                m_PreviousPage.Enabled = false;
                m_PreviousPage.Visible = false;
            }
            if (PageTitleLabel != null)
            {
                PageTitleLabel.Text = page.PageLabel;
            }
            // Each page defines the keys it uses; the tabs stay as they were.
            FnKeys.UndefineAll();
            page.Visible = true;
            page.Enabled = false;
            page.Enabled = true;
        }
    }
}
