/*
 * A button whose rightmost strip opens SplitMenuStrip on a left mouse-down. The rest of the button
 * behaves as a normal button. The splitPressed flag carries the press from OnMouseDown to OnClick,
 * so a press that opened the menu raises no Click. Without a menu, the button has no strip and
 * draws no arrow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DBCodeBuilder.UI
{
    /// <summary>
    /// A button with an arrow part on its right that opens SplitMenuStrip; the rest raises Click.
    /// </summary>
    public class SplitButton : Button
    {
        private const int SplitWidth = 18;

        private bool splitPressed;

        public ContextMenuStrip SplitMenuStrip { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // For example, with Width 100 a press at X of 82 or more is in the arrow strip. The
            // flag is recomputed on every press, so a stale value is overwritten.
            splitPressed = SplitMenuStrip != null && mevent.Button == MouseButtons.Left && mevent.X >= Width - SplitWidth;
            if (splitPressed)
            {
                // Drops the menu just below the button's bottom-left corner.
                SplitMenuStrip.Show(this, 0, Height);
                return;
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnClick(EventArgs e)
        {
            if (splitPressed)
            {
                // Clearing the flag lets the next press on the main part click normally.
                splitPressed = false;
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (SplitMenuStrip == null)
                return;
            int x = Width - SplitWidth, y = Height / 2;
            pevent.Graphics.DrawLine(SystemPens.ControlDark, x, 4, x, Height - 4);
            // For Width 100 and Height 24, x is 82 and y is 12. The points (87,10), (95,10) and
            // (91,14) give a downward arrow centred in the 18-pixel strip.
            pevent.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x + 5, y - 2), new Point(x + 13, y - 2), new Point(x + 9, y + 2) });
        }
    }
}
