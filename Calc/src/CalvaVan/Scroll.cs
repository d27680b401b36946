/*
 * Pages a long string through a label by mouse drags and moves a PictureBox marker along with it.
 * Down records the press X when the press is inside the label. GetScrolledText compares the
 * release X with it: a drag to the left shows the previous window of len characters, a drag to the
 * right shows the next one, and a release outside the label keeps the last result. Between calls
 * the state lives in start (window offset), moves (page count) and picCurrPositon (marker steps
 * from the right edge). All three are reset when a different text arrives.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CalvaVan
{
	public class Scroll
	{
		private Label label;
		private PictureBox ScrollIndicator ;
		
		private string val;
		private string ScrolledText;
		private string IsScrolled;
		private int X = 0;
		private int start = -1;
		private int len = 0;
		private int step = 1;
		
		private int moves = 1;
		private string prevText = String.Empty;
        private int picCurrPositon = 0;
		

		public Scroll(Label lbl, PictureBox scroll)
		{
			label = lbl;
			ScrollIndicator = scroll;
		}

		/// <summary>
		/// The point is compared with Location and Size, so it must be in the coordinates Location
		/// uses. Points on the edges count as inside.
		/// </summary>
		private bool CheckRegion(MouseEventArgs e)
		{
			if(label.Location.X <= e.X)
				if(label.Location.X + label.Size.Width >= e.X)
					if(label.Location.Y <= e.Y)
						if(label.Location.Y + label.Size.Height >= e.Y)
								return true;
			return false;
		}
        private bool CheckRegionUP(MouseEventArgs e)
        {
            if (label.Location.X <= e.X)
                if (label.Location.X + label.Size.Width >= e.X)
                    if (label.Location.Y <= e.Y)
                        if (label.Location.Y + label.Size.Height >= e.Y)
                            return true;
            return false;
        }

		/// <summary>
		/// Takes len characters from start when they fit. Returns true only when that window
		/// differs from the one last shown, so the marker moves only on a real change. A window
		/// past the end, or a negative start caught below, returns false.
		/// </summary>
		bool ChangeText()
		{
			if(start+len <= val.Length)
			{
				try
				{
					ScrolledText = val.Substring(start, len);
					if(ScrolledText == IsScrolled){ return false;}
					IsScrolled = ScrolledText; return true;
				}
				catch (ArgumentOutOfRangeException)
				{
                    return false;
				}  
			}
			else
				return false;
		}
		
        /// <summary>
        /// step splits the label width into moves parts: a width of 120 with moves 3 gives 40
        /// pixels. "+" steps right while picCurrPositon is at least 2, and otherwise snaps to the
        /// right edge. "-" steps left until moves-1 steps are used, then snaps to x 0. With moves 0
        /// the division throws, and the empty catch leaves the marker where it is.
        /// </summary>
        private void MoveIndicator(string Direction, bool max)
        {
            try
            {
                step = label.Width / moves;
            
                switch(Direction)
                {
                case "+" :
                    if(picCurrPositon - 1 > 0)
                    {
                        ScrollIndicator.Location = new Point(ScrollIndicator.Location.X + step, 
							ScrollIndicator.Location.Y);
                        picCurrPositon--;
                    }
                    else            
                    {
                        ScrollIndicator.Location = new Point(label.Width-7, 
                                                            ScrollIndicator.Location.Y);
                        picCurrPositon = 0;
                    }
                    break;

                case "-" :
                    if(picCurrPositon < moves-1)
                    {
                        ScrollIndicator.Location = new Point(ScrollIndicator.Location.X - step,
                                                            ScrollIndicator.Location.Y);
                        picCurrPositon++;
                    }
                    else
                        {
							ScrollIndicator.Location = new Point(0, ScrollIndicator.Location.Y);
							picCurrPositon = moves;
                        }
                    break;
                }
            }
            catch{}

        }
		
		public void Down(MouseEventArgs e)
		{
			if(CheckRegion(e)) 
				X = e.X;
		}
		private void Up(MouseEventArgs e)
		{
			// Starts from the full text, so a window that does not fit shows the whole string. A
			// release outside the label restores the previous result st.
			string st = ScrolledText;
			ScrolledText = val;

			if(CheckRegion(e))
			{
				// Example with 25 characters and len 10: start 15 drags left to 5, then to -5.
				// That value is clamped to 0, and the marker goes to the left end.
				if(e.X < X)
				{
					start -= len;
					if(start < 0)
					{
						start = 0;
						ChangeText();
						MoveIndicator("-", true);
					}
					else if (ChangeText())
						MoveIndicator("-", false);
				} 
				if(e.X > X)
				{
					// Moving right is clamped so the last window ends at the end of the text. From
					// 5, start becomes 15, and 15 + 10 >= 25, so start stays at 15 and the marker
					// snaps right.
					start += len;
					if(start + len >= val.Length)
					{
						start = val.Length - len;
						if(start<0) 
							start = 0;
						ChangeText();
						MoveIndicator("+", true);
					}
					else if (ChangeText())
						MoveIndicator("+", false);
				}
				// A release with no drag works out the current window again.
				if(e.X == X) 
					ChangeText();
			}
			else ScrolledText = st;
		}
		/// <summary>
		/// A new text resets paging to the rightmost window, start = length - len, and puts the
		/// marker at the label's right edge. A text shorter than len leaves start at its length, so
		/// no window fits and the whole text is shown. StringMaxLength must not be 0, or the
		/// division throws.
		/// </summary>
		public String GetScrolledText(string Value, int StringMaxLength, MouseEventArgs e)
		{
            if(prevText != Value)
            {
                this.prevText = Value;
                // moves is the number of whole windows: 25 characters with len 10 gives 2.
                int rem = Value.Length / StringMaxLength;
                double mul = (int)(((double) Value.Length) / StringMaxLength);
				start = Value.Length;

				if(rem < mul)
					moves = rem;
				else
					moves = rem;
                picCurrPositon = 0;

                ScrollIndicator.Location = new Point(label.Location.X  + label.Width -7, ScrollIndicator.Location.Y);
				if(Value.Length - StringMaxLength >= 0)
					start = Value.Length - StringMaxLength;



            }
			val = Value;
			len = StringMaxLength;
			if(start == -1) 
				start = val.Length - len;
            

			Up(e);
			return ScrolledText;
		}
	}
}
