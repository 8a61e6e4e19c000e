/*
 * Checks screen scaling and the number pad through real WinForms controls. DisplayTests picks a
 * design size as a fraction of the primary screen, so the scale factor is known on any screen:
 * half the screen gives a scale of two. Adapt saves the static Display.BaseSize and restores it
 * afterwards, so one test's design size never reaches another. NumberPadTests puts a pad on a
 * shown form and clicks its buttons, found by their captions. It then reads the outcome from the
 * pad's properties, its OnFinish event or its single TextBox.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Library
{
    /// <summary>
    /// Job 22: Display. The design size is set from the screen's, so the scale is known on any
    /// screen; it is put back after each test.
    /// </summary>
    public class DisplayTests
    {
        /// <summary>
        /// Read once, when the type is first used; every design size below is derived from these
        /// bounds.
        /// </summary>
        static readonly Rectangle ScreenSize = Screen.PrimaryScreen.Bounds;

        [Fact]
        public void AdaptToScreen_ScalesAFormsControlsAndTheirFonts()
        {
            // Half the width and half the height give a scale of 2 on both axes, so (10,20)
            // becomes (20,40) and 100x30 becomes 200x60.
            Label label = AdaptedLabel(new Point(ScreenSize.Width / 2, ScreenSize.Height / 2), true);

            Assert.Equal(new Rectangle(20, 40, 200, 60), label.Bounds);
            Assert.Equal(16f, label.Font.Size);         // 8.25pt is taken as 8, then doubled
        }

        /// <summary>Twice as wide and four times as high as designed.</summary>
        [Theory]
        [InlineData(true, 60)]
        [InlineData(false, 120)]
        public void AdaptToScreen_KeepsTheAspectWithTheSmallerScaleOnlyWhenAsked(bool keepAspect, int height)
        {
            // The width scale is 2 and the height scale is 4. With keepAspect the smaller scale,
            // 2, is used for both, giving a height of 30*2 = 60. Without it the height is 30*4 =
            // 120. The width is 100*2 = 200 either way.
            Label label = AdaptedLabel(new Point(ScreenSize.Width / 2, ScreenSize.Height / 4), keepAspect);

            Assert.Equal(new Size(200, height), label.Size);
        }

        [Fact]
        public void AdaptToScreen_LeavesAFormDesignedForThisScreenAlone()
        {
            // At a scale of 1 nothing moves, and the font stays at 8.25 instead of being rounded
            // to 8 as it is when scaled.
            Label label = AdaptedLabel(new Point(ScreenSize.Width, ScreenSize.Height), true);

            Assert.Equal(new Rectangle(10, 20, 100, 30), label.Bounds);
            Assert.Equal(8.25f, label.Font.Size);
        }

        [Fact]
        public void AdaptToScreen_ScalesAnInheritedFontOnce_AndNoFontInATableLayoutPanel()
        {
            // The form's 8.25pt font scales to 16. The label sets no font of its own, and it reads
            // 16 rather than 32, so an inherited font is scaled once. The button inside the
            // TableLayoutPanel keeps its 10pt.
            using (Form form = new Form { Font = new Font("Arial", 8.25f) })
            {
                Label inherits = new Label();
                TableLayoutPanel table = new TableLayoutPanel();
                Button inTable = new Button { Font = new Font("Arial", 10f) };
                table.Controls.Add(inTable);
                form.Controls.Add(inherits);
                form.Controls.Add(table);

                Adapt(form, new Point(ScreenSize.Width / 2, ScreenSize.Height / 2), true);

                Assert.Equal(16f, form.Font.Size);
                Assert.Equal(16f, inherits.Font.Size);
                Assert.Equal(10f, inTable.Font.Size);
            }
        }

        /// <summary>
        /// Builds a label at (10,20), 100x30, Arial 8.25, and adapts it inside a throwaway form.
        /// The label is removed before the form is disposed, because disposing a form also disposes
        /// its child controls, and the caller still reads the label's Bounds and Font.
        /// </summary>
        static Label AdaptedLabel(Point designSize, bool keepAspect)
        {
            Label label = new Label { Location = new Point(10, 20), Size = new Size(100, 30), Font = new Font("Arial", 8.25f) };
            using (Form form = new Form())
            {
                form.Controls.Add(label);
                Adapt(form, designSize, keepAspect);
                form.Controls.Remove(label);
            }
            return label;
        }

        /// <summary>
        /// The finally block puts the previous BaseSize back even when AdaptToScreen throws.
        /// </summary>
        static void Adapt(Form form, Point designSize, bool keepAspect)
        {
            Point before = Display.BaseSize;
            try
            {
                Display.BaseSize = designSize;
                Display.AdaptToScreen(form, keepAspect);
            }
            finally
            {
                Display.BaseSize = before;
            }
        }
    }

    /// <summary>Job 23: the number pad, pressed key by key on a shown form.</summary>
    [UseCulture("en-GB")]
    public class NumberPadTests
    {
        [Fact]
        public void NumberPad_EntersANumberFromItsKeys()
        {
            using (Form form = new Form())
            {
                NumberPad pad = Show(form);
                DialogResult? finished = null;
                // finished stays null until the pad raises OnFinish, so the assert below also
                // proves that the event fired.
                pad.OnFinish += result => finished = result;

                // The minus key comes after the digits and still makes the number -12.
                Press(pad, "1", "2", "-", "Enter");

                Assert.Equal(DialogResult.OK, finished);
                Assert.Equal(-12, pad.NumberInt);
            }
        }

        [Fact]
        public void NumberPad_TakesOneDecimalPointInFloatMode()
        {
            using (Form form = new Form())
            {
                NumberPad pad = Show(form);
                pad.UseFloat = true;

                // The second decimal point is ignored, so the digits give 0.52. The readout uses
                // the en-GB decimal point set by the class attribute.
                Press(pad, "0", ".", "5", ".", "2", "Enter");

                Assert.Equal(0.52, pad.NumberFloat);
                Assert.Equal("0.52", Readout(pad).Text);
            }
        }

        [Theory]
        [InlineData("7", "CE", "7")]
        [InlineData("-7", "CE", "-", "7")]
        public void NumberPad_ReplacesALoneZeroWithTheFirstDigit(string shown, params string[] keys)
        {
            using (Form form = new Form())
            {
                NumberPad pad = Show(form);

                // CE clears the readout first. The expected text shows the first digit taking the
                // place of the zero rather than following it, and a sign pressed before the digit
                // stays in front.
                Press(pad, keys);

                Assert.Equal(shown, Readout(pad).Text);
            }
        }

        [Fact]
        public void NumberPad_CancelKeepsTheNumberItWasGiven()
        {
            using (Form form = new Form())
            {
                NumberPad pad = Show(form);
                // The number is set before typing. Pressing 9 and then Cancel reports Cancel and
                // leaves 5, so typed digits are only committed by Enter.
                pad.NumberInt = 5;
                DialogResult? finished = null;
                pad.OnFinish += result => finished = result;

                Press(pad, "9", "Cancel");

                Assert.Equal(DialogResult.Cancel, finished);
                Assert.Equal(5, pad.NumberInt);
            }
        }

        /// <summary>
        /// The form must be shown, because Button.PerformClick raises Click only when the button
        /// can be selected, which needs it to be visible.
        /// </summary>
        static NumberPad Show(Form form)
        {
            NumberPad pad = new NumberPad();
            form.Controls.Add(pad);
            form.Show();
            return pad;
        }

        /// <summary>
        /// Each key searches the whole control tree again. Single throws when no button, or more
        /// than one, has that caption, so captions must be unique.
        /// </summary>
        static void Press(Control pad, params string[] keys)
        {
            foreach (string key in keys)
            {
                All(pad).OfType<Button>().Single(b => b.Text == key).PerformClick();
            }
        }

        static TextBox Readout(Control pad) { return All(pad).OfType<TextBox>().Single(); }

        /// <summary>
        /// Depth first, each control is followed by its descendants. The parent itself is not
        /// included.
        /// </summary>
        static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }
    }
}
