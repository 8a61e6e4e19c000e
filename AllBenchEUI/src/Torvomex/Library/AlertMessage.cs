/*
 * Builds a fixed-size, screen-centred dialog with an optional system icon, the message text and
 * one or two buttons chosen by Mode. Each button closes the form with its own DialogResult.
 * Whenever the form closes, the callback, if one was given, receives the box and the DialogResult
 * the form holds at that moment.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// An alert box with its text, caption, buttons and icon; the callback hears how it was
    /// closed.
    /// </summary>
    public class AlertMessage : Form
    {
        public delegate void AlertMessageClosed(AlertMessage box, DialogResult result);

        public enum Mode { OK, OKCancel, YesNo }

        public enum MessageIcon { NONE, INFORMATION, EXCLAMATION, ERROR, QUESTION }

        public AlertMessage(string text, string caption, AlertMessageClosed closed, Mode mode, MessageIcon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 160);

            // Indexed by the MessageIcon value, so this order must match the enum; NONE maps to
            // null and leaves the picture empty.
            Icon[] icons = { null, SystemIcons.Information, SystemIcons.Exclamation, SystemIcons.Error, SystemIcons.Question };
            PictureBox picture = new PictureBox();
            picture.Bounds = new Rectangle(16, 16, 32, 32);
            if (icons[(int)icon] != null)
            {
                picture.Image = icons[(int)icon].ToBitmap();
            }

            Label message = new Label();
            message.Bounds = new Rectangle(64, 16, 340, 90);
            message.Text = text;
            Controls.Add(picture);
            Controls.Add(message);

            DialogResult[] results = mode == Mode.OK ? new[] { DialogResult.OK }
                : mode == Mode.OKCancel ? new[] { DialogResult.OK, DialogResult.Cancel }
                : new[] { DialogResult.Yes, DialogResult.No };
            for (int i = 0; i < results.Length; i++)
            {
                Button button = new Button();
                // Buttons are right-aligned at x = 420 - 96 * (count - i); for OKCancel, OK is at
                // 228 and Cancel at 324, ending at 408.
                button.Bounds = new Rectangle(ClientSize.Width - 96 * (results.Length - i), 120, 84, 28);
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                Controls.Add(button);
            }
            // Controls[2] is the first button, because the picture and label were added first, so
            // OK or Yes becomes the accept button.
            AcceptButton = (Button)Controls[2];

            FormClosed += delegate
            {
                if (closed != null)
                {
                    closed(this, DialogResult);
                }
            };
        }
    }
}
