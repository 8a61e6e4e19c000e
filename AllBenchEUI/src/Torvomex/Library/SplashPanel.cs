/*
 * Builds a borderless white form of fixed size, centred on the screen and kept out of the taskbar,
 * filled by one bold label with the product name on one line and the version on the next.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// The window shown while the program starts: its name and version.
    /// </summary>
    public class SplashPanel : Form
    {
        public SplashPanel()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 150);
            BackColor = Color.White;

            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font("Arial", 14F, FontStyle.Bold);
            // String concatenation takes the version text from ProgVersion's ToString.
            title.Text = Application.ProductName + "\n" + new ProgVersion();
            Controls.Add(title);
        }
    }
}
