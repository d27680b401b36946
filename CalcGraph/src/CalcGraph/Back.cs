/*
 * Keeps a ten-slot history of plot views and sets the enabled state of a back button and a forward
 * button from it. Each view holds the smallest and largest X, the smallest and largest Y, and a
 * grid step. makeRecord stores a view after the current slot and zeroes every later slot. goBack
 * and goFore move the current index and return that slot as [smallX, bigX, smallY, bigY,
 * gridStep]. Every button check treats a slot whose four ranges are all zero as empty.
 */
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace CalcGraph
{
	public class Back
	{
		private ButtonEx butonBack;
		private ButtonEx butonFore;

		private  double[] biggerX = new double[10];
		private  double[] biggerY = new double[10];
		private  double[] smallerX = new double[10];
		private  double[] smallerY = new double[10];
		private  double[] gridStep = new double[10];
		/// <summary>
		/// Index of the slot on screen. It is -1 until the first makeRecord, which writes slot 0.
		/// </summary>
		private int current = -1;

		public Back(ButtonEx butB, ButtonEx butF)
		{
			butonBack = butB;
			butonFore = butF;
			butonFore.Enabled = false;
		}

	
		public double[] goBack()
		{
			double[] arr = new double[5];
			// Stepping back from slot 3 returns slot 2. At slot 1 or below, the else branch
			// returns slot 0 and disables back.
			if(current>1)
			{
				if(current == smallerX.Length)
					current = smallerX.Length-1;
				
				current--;
				arr[0] = smallerX[current];
				arr[1] = biggerX[current];
				arr[2] = smallerY[current];
				arr[3] = biggerY[current];
				arr[4] = gridStep[current];

				// Forward is offered only when the slot just left still holds a nonzero view.
				if(smallerX[current+1] != 0 || smallerY[current+1] != 0 || biggerX[current+1] != 0 || biggerY[current+1] != 0)
					butonFore.Enabled = true;
				else
					butonFore.Enabled = false;

				return arr;
			}
			else
			{
				current = 0;
				butonBack.Enabled = false; 
				arr[0] = smallerX[0];
				arr[1] = biggerX[0];
				arr[2] = smallerY[0];
				arr[3] = biggerY[0];
				arr[4] = gridStep[0];

				if(smallerX[current+1] != 0 || smallerY[current+1] != 0 || biggerX[current+1] != 0 || biggerY[current+1] != 0)
					butonFore.Enabled = true;
				else
					butonFore.Enabled = false;
				return arr;

			}
		}

		public void makeRecord(double smallX, double bigX, double smallY, double bigY, double grStep)
		{
			// While space remains, the view goes into the next slot. With current at 9, the else
			// branch instead moves slots 1..9 down to 0..8, drops the oldest view and writes slot
			// 9, leaving current at 9.
			if(current < smallerX.Length-1)
			{
				current++;
				smallerX[current] = smallX;
				biggerX[current] = bigX;
				biggerY[current] = bigY;
				smallerY[current] = smallY;
				gridStep[current] = grStep;
				// Zeroing the later slots discards the forward history once a new view is
				// recorded.
				reNullArrays();
			}
			else
			{
				int ii = 0;
				for(; ii<smallerX.Length-1; ii++)
				{
					smallerX[ii] = smallerX[ii+1];
					biggerX[ii] = biggerX[ii+1];
					biggerY[ii] = biggerY[ii+1];
					smallerY[ii] = smallerY[ii+1];
					gridStep[ii] = gridStep[ii+1];
				}

				smallerX[ii] = smallX;
				biggerX[ii] = bigX;
				biggerY[ii] = bigY;
				smallerY[ii] = smallY;
				gridStep[ii] = grStep;
				
				
				reNullArrays();
			}
			// Back needs at least two stored views, because slot 0 is the oldest one.
			if(current >= 1)
				butonBack.Enabled = true;
			if(current+1 < smallerX.Length && (smallerX[current+1] != 0 || smallerY[current+1] != 0 || biggerX[current+1] != 0 || biggerY[current+1] != 0))
				butonFore.Enabled = true;
			else
				butonFore.Enabled = false;
		}

		public double[] goFore()
		{
			double[] arr = new double[5];
			if(current < smallerX.Length)
			{
				if(current == smallerX.Length)
					current = smallerX.Length-1;
				// From slot 2 this returns slot 3 and re-enables back. Forward stays on only if
				// slot 4 is nonzero.
				current++;
				arr[0] = smallerX[current];
				arr[1] = biggerX[current];
				arr[2] = smallerY[current];
				arr[3] = biggerY[current];
				arr[4] = gridStep[current];

				butonBack.Enabled = true;
				if(current+1 < smallerX.Length && (smallerX[current+1] != 0 || smallerY[current+1] != 0 || biggerX[current+1] != 0 || biggerY[current+1] != 0))
					butonFore.Enabled = true;
				else
					butonFore.Enabled = false;

				return arr;
			}
			else
			{
				current = smallerX.Length-1;

				arr[0] = smallerX[current];
				arr[1] = biggerX[current];
				arr[2] = smallerY[current];
				arr[3] = biggerY[current];
				arr[4] = gridStep[current];
				butonFore.Enabled = false;
				butonBack.Enabled = true;
				return arr;
			}
		}

		public void reNullArrays()
		{
			// Zeroes every slot after current. These zero ranges are what the forward-button
			// checks read as an empty slot.
			for(int i = current+1; i<smallerX.Length; i++)
			{
				smallerX[i] = 0;
				smallerY[i]  = 0;
				biggerX[i]  =  0;
				biggerY[i]  =  0;
				gridStep[i]   =0;
			}
		}
	}
}
