/*
 * A gray container control holding one white-text label at its origin, with the label's text kept
 * in step with FullText, plus a hit test for mouse positions over that label.
 */
using System.Windows.Forms;
using System.Drawing;

namespace scrollNew
{
    public class ScrollLabel : Control
    {
        private Point pointDown;
        private Point pointUp;
        public Label labRef;
        private string fullText;
        public ScrollLabel(string FullText, int x, int y)
        {
            base.Location = new Point(x, y);
            this.BackColor = Color.Gray;
            this.labRef = new Label();
            // Assigned only after labRef exists, because the FullText setter writes to the label.
            this.FullText = FullText;
            this.labRef.Location = new Point(0, 0);
            this.labRef.Width = 200;
            this.labRef.Height = 17;
            this.labRef.ForeColor = Color.White;
            this.Controls.Add(labRef);
            this.labRef.BringToFront();
        }

        public string FullText
        {
            set { this.fullText = value; this.labRef.Text = value; }
            get { return this.fullText; }
        }

        /// <summary>
        /// labRef.Location appears on both sides of every comparison and cancels out, so the test
        /// reduces to 0 &lt;= e.X &lt;= Width and 0 &lt;= e.Y &lt;= Height, inclusive at both
        /// edges. For the 200x17 label, (150, 10) returns true and (201, 10) returns false.
        /// </summary>
        public bool CheckRegion(MouseEventArgs e)
        {
            if (this.labRef.Location.X <= e.X + this.labRef.Location.X)
            {
                if (this.labRef.Location.X + this.labRef.Width >= e.X + this.labRef.Location.X)
                {
                    if (this.labRef.Location.Y <= e.Y + this.labRef.Location.Y)
                    {
                        if (this.labRef.Location.Y + this.labRef.Height >= e.Y + this.labRef.Location.Y)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
