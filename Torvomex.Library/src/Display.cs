/*
 * Rescales a WinForms control tree from a design resolution (1024x768 unless BaseSize is changed)
 * to the primary screen. AdaptToScreen works out horizontal and vertical factors and records every
 * control's font size in a static dictionary. It then scales the tree's bounds with Control.Scale
 * and walks the tree again to resize fonts by the smaller factor. The dictionary exists only
 * during an AdaptToScreen call.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace Torvomex.Library
{
    public static class Display
    {
        /// <summary>
        /// Scales the specified control to those of the current screen.
        /// Optionally stretches if the resolution doesn't match the aspect ratio of the default from the designer.
        /// </summary>
        /// <param name="container">The target form or user control</param>
        /// <param name="keepAspect">Set to false to allow the form to stretch to fit the screen, true to retain aspect ratio regardless</param>
        public static void AdaptToScreen(Control container, bool keepAspect)
        {
            Rectangle rcScreen = Screen.PrimaryScreen.Bounds;
            m_FontSet = new Dictionary<Control, float>();
            // When the screen already matches the base size, nothing is scaled.
            if (rcScreen.Width != _baseSize.Width || rcScreen.Height != _baseSize.Height)
            {
                float mx, my;
                // Example: a 1024x768 base on a 1920x1080 screen gives mx = 1.875 and my =
                // 1.40625, and with keepAspect both become 1.40625. A zero base width or height
                // makes these float divisions infinite or NaN.
                mx = (float)rcScreen.Width / (float)_baseSize.Width;
                my = (float)rcScreen.Height / (float)_baseSize.Height;
                if (keepAspect)
                {
                    if (mx < my)
                        my = mx;
                    else
                        mx = my;
                }
                // Font sizes are recorded before Scale so that the later pass can tell which fonts
                // still have their original size.
                BuildBaseFonts(container);

                container.Scale(new SizeF(mx, my));
                AdaptFontSize(container, mx, my);
            }
            // Clearing the field drops the references to the controls, and AdaptFontSize does
            // nothing until the next call.
            m_FontSet = null;
        }
        private static void AdaptFontSize(Control container, float mx, float my)
        {
            // Outside AdaptToScreen the dictionary is null, so calling this method on its own has
            // no effect.
            if (m_FontSet != null)
            {
                Rectangle rcForm = container.Bounds;
                Rectangle rcClient = container.ClientRectangle;
                int dx, dy;
                int ox = rcForm.Width - rcClient.Width;
                int oy = rcForm.Height - rcClient.Height;

                if ((int)(container.Anchor & AnchorStyles.Right) <= 0 &&
                    (int)(container.Anchor & AnchorStyles.Bottom) <= 0 &&
                    container.Dock != DockStyle.Fill)
                {
                    rcForm.X = (int)((double)rcForm.X * mx);
                    rcForm.Y = (int)((double)rcForm.Y * my);
                    dx = (int)((double)(rcForm.Width - ox) * mx);
                    dy = (int)((double)(rcForm.Height - oy) * my);
                    rcForm.Width = dx + ox;
                    rcForm.Height = dy + oy;
                }

                // TableLayoutPanel controls and everything inside them are skipped, matching
                // BuildBaseFonts, which never records them.
                if (container.GetType().Name != "TableLayoutPanel")
                {
                    Font CurFont = container.Font;
                    if (CurFont != null && m_FontSet.ContainsKey(container))
                    {
                        // A font whose size no longer matches the recorded size is left alone so
                        // that it isn't scaled twice. This happens, for example, when the font is
                        // inherited from a parent whose font was just replaced.
                        if (m_FontSet[container] == CurFont.Size)
                        {
                            double ratio = Math.Min(mx, my);
                            // The size is floored before and after scaling, so 9.5pt at a ratio of
                            // 1.40625 becomes floor(9 * 1.40625) = 12pt. The name and style are
                            // kept.
                            container.Font = new Font(CurFont.Name, (float)Math.Floor(Math.Floor((double)CurFont.Size) * ratio), CurFont.Style);
                        }
                        // Children are visited only when this control has a recorded font.
                        foreach (Control CurCtrl in container.Controls)
                        {
                            AdaptFontSize(CurCtrl, mx, my);
                        }
                    }
                }
            }
        }
        private static void BuildBaseFonts(Control container)
        {
            if (container.GetType().Name != "TableLayoutPanel")
            {
                Font CurFont = container.Font;
                if (CurFont != null)
                {
                    // Add throws if the key is already present, which is why the dictionary is
                    // created fresh for each AdaptToScreen call.
                    m_FontSet.Add(container, CurFont.Size);
                }
                foreach (Control CurCtrl in container.Controls)
                {
                    BuildBaseFonts(CurCtrl);
                }
            }
        }
        private static Rectangle _baseSize = new Rectangle(0, 0, 1024, 768);
        private static Dictionary<Control, float> m_FontSet;

        /// <summary>
        /// Gets or sets the size of the screen resolution for which the UI was designed
        /// </summary>
        public static Point BaseSize
        {
            get
            {
                return new Point(_baseSize.Width, _baseSize.Height);
            }
            set
            {
                // Assigning the width and height works because _baseSize is a field, so the
                // Rectangle struct is changed in place.
                _baseSize.Width = value.X;
                _baseSize.Height = value.Y;
            }
        }
    }
}
