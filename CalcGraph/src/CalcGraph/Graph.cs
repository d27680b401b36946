/*
 * Samples one plotted formula at 240 points and draws it. When funkY is true, X starts at
 * firstValueX and rises by stepX, and Y is computed from the formula. Otherwise Y starts at
 * firstValueY and falls by stepY, and X is computed. The formula, after stringCorrection, carries
 * "#x" where each sample value is substituted. SQL Server Compact evaluates it as a SELECT on
 * calc_table in graph.sdf, which sits beside the executing assembly. All points go in one query
 * first, and a per-point fallback runs on SqlCeException. In that fallback a point that fails gets
 * 123456, and graphPaint skips any line segment that touches that value.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Drawing;

using ProbaSQL;

namespace CalcGraph
{
	public class Graph
	{
		/// <summary>
		/// Number of decimal places that sample and result values are rounded to.
		/// </summary>
		private const int ACCURACY = 4;
		private double[] arrX;
		private double[] arrY;

		private stringCorrection strCorectionObject;
		private bool toBeRecalculated;
		private SqlCeCommand dbcecommand = null;

		/// <summary>
		/// stepX and stepY are the spacing between samples. stepBackX and stepBackY are the pixels
		/// per unit that graphPaint uses.
		/// </summary>
		private double stepX = 1;
		private double stepY = 1;
		private double stepBackX = 1;
		private double stepBackY = 1;
		private double scaleX=1;
		private double scaleY=1;
		private double firstValueX =1;
		private double firstValueY =1;
		private double lastValueX;
		private double lastValueY;
		
		/// <summary>
		/// Pixel offset of the axis origin that graphPaint adds to each scaled value.
		/// </summary>
		private double centerX = 120;
		private double centerY = 120; 
		private string functionToCalculate = string.Empty;
		private string inputFunction = string.Empty;
		
		private Graphics grfx;
		private Color clr;

		/// <summary>
		/// True for y as a function of x. It picks which array is the input and which is computed.
		/// </summary>
		public bool funkY = true;

		public Graph()
		{
		}

		public Graph(bool funkY, string inputFunction, Color clr, double firstValueX, double firstValueY, double lastValueX, double lastValueY, double stepX, double stepY, double stepBackX, double stepBackY, double scaleX, double scaleY, double centerX, double centerY)
		{
			dbcecommand = new SqlCeCommand(); 
			strCorectionObject =  new stringCorrection();
			functionToCalculate = strCorectionObject.strCorrect(inputFunction);
			this.inputFunction = inputFunction;

			this.clr = clr; 
			this.funkY = funkY;
			this.firstValueX = firstValueX;
			this.firstValueY = firstValueY;
			this.lastValueX = lastValueX;
			this.lastValueY = lastValueY;
			this.stepX = stepX;
			this.stepY = stepY;
			this.stepBackX = stepBackX;
			this.stepBackY = stepBackY;
			this.scaleX = scaleX;
			this.scaleY = scaleY;
			this.centerX = centerX;
			this.centerY = centerY;
			arrX = new double[240];
			arrY = new double[240];
			if(funkY)
			{
				// Each sample is formatted with the shared en-US format and parsed back, so the
				// stored value is the one its printed text gives.
				string calcValue =  firstValueX.ToString(ProbaSQL.Globals.NFI);                   
				arrX[0] = double.Parse(calcValue, ProbaSQL.Globals.NFI);
				
				for(int i = 1; i < arrX.Length; i++)
				{
					calcValue =  (arrX[i-1] + stepX).ToString(ProbaSQL.Globals.NFI);                   
					arrX[i] = double.Parse(calcValue, ProbaSQL.Globals.NFI);
				}
				arrY = setArrY(arrX, functionToCalculate);
				
			}	
			else
			{
				string calcValue =  firstValueY.ToString(ProbaSQL.Globals.NFI);                   
				arrY[0] = double.Parse(calcValue, ProbaSQL.Globals.NFI);
				
				for(int i = 1; i < arrY.Length; i++)
				{
					// In this mode the Y samples run downward from firstValueY.
					calcValue =  (arrY[i-1] - stepY).ToString(ProbaSQL.Globals.NFI);                   
					arrY[i] = double.Parse(calcValue, ProbaSQL.Globals.NFI);
				}
				arrX = setArrX(arrY, functionToCalculate);
				
			}
		}

		public double[] ArrX
		{
			get
			{
				return arrX;
			}
		}

		public double[] ArrY
		{
			get
			{
				return arrY;
			}
		}

		public bool ToBeRecalculated
		{
			get
			{
				return toBeRecalculated;
			}
			set
			{
				toBeRecalculated = value;
			}
		}

		public Color Clr
		{
			get
			{
				return clr;
			}
			set
			{
				clr = value;
			}
		}

		public string FunctionToCalculate
		{
			get
			{
				return functionToCalculate;
			}
			set
			{
				functionToCalculate = strCorectionObject.strCorrect(value);
			}
		}

		public string InputFunction
		{
			get
			{
				return inputFunction;
			}
			set
			{
				// Stores the raw text and its corrected form together. The FunctionToCalculate
				// setter updates only the corrected form.
				functionToCalculate = strCorectionObject.strCorrect(value);
				inputFunction = value;
			}

		}

		public double StepX
		{
			get
			{
				return stepX;
			}
			set{stepX = value;}
		}
						
		public double StepY
		{
			get
			{
				return stepY;
			}
			set{stepY = value;}
		}
						
		public double StepBackX
		{
			get
			{
				return stepBackX;
			}
			set{stepBackX = value;}
		}

		public double StepBackY
		{
			get
			{
				return stepBackY;
			}
			set{stepBackY = value;}
		}

		public double ScaleX
		{
			get
			{
				return scaleX;
			}
			set{scaleX = value;}
		}

		public double ScaleY
		{
			get
			{
				return scaleY;
			}
			set{scaleY = value;}
		}

		public double FirstValueX
		{
			get
			{
				return firstValueX;
			}
			set{firstValueX = value;}
		}

		public double FirstValueY
		{
			get
			{
				return firstValueY;
			}
			set{firstValueY = value;}
		}

		public double LastValueX
		{
			get
			{
				return lastValueX;
			}
			set{lastValueX = value;}
		}

		public double LastValueY
		{
			get
			{
				return lastValueY;
			}
			set{lastValueY = value;}
		}

		public double CenterX
		{
			get
			{
				return centerX;
			}
			set{centerX = value;}
		}

		public double CenterY
		{
			get
			{
				return centerY;
			}
			set{centerY = value;}
		}

		public double[] setArrY(double[] arrX, string formula)
		{
			string string1 = string.Empty;
			for(int i =0; i <arrX.Length;i++)
			{
				// Builds one column per point. With formula "1-#x" and x = -2, this gives "1- -2".
				// The added space keeps the two minus signs from forming "--", which SQL reads as
				// a comment.
				string1 = string1 + formula.Replace("#x", " "+ arrX[i].ToString(ProbaSQL.Globals.NFI)) +",";
			}
			// Drops the trailing comma. An empty array would make the length -1 here.
			string1 = string1.Substring(0,string1.Length-1);
			arrY = Calculate2("Select " + string1 +" FROM calc_table");
			return arrY;
		}
		public double[] setArrX(double[] arrY, string formula)
		{
			string string1 = string.Empty;
			for(int i =0; i <arrX.Length;i++)
			{
				string1 = string1 + formula.Replace("#x", " "+ arrY[i].ToString(ProbaSQL.Globals.NFI)) +",";
			}
			string1 = string1.Substring(0,string1.Length-1);
			arrX = Calculate2("Select " + string1 +" FROM calc_table");
			return arrX;
		}

		/// <summary>
		/// Unlike the constructor, this rounds each sample to ACCURACY places. For example,
		/// starting at 0 with step 0.1 yields 0.1, 0.2, 0.3 rather than drifting sums.
		/// </summary>
		public void setArrXAndArrY(int arrLenght, bool FunkY)
		{
			if(FunkY)
			{
				arrX[0] = firstValueX;
				for(int i = 1; i < arrX.Length; i++)
					arrX[i] = Math.Round(arrX[i-1] + stepX, ACCURACY);

				arrY = setArrY(arrX, functionToCalculate);
			}
			else  
			{
				arrY[0] = firstValueY;
				for(int i = 1; i < arrY.Length; i++)
					arrY[i] = Math.Round(arrY[i-1] - stepY,ACCURACY);

				arrX = setArrX(arrY, functionToCalculate);
			}
		}

		/// <summary>
		/// Runs the one-row, 240-column query from setArrY or setArrX and writes the results into
		/// the computed array field, which is also returned. Column i maps to point i.
		/// </summary>
		public double[] Calculate2(string sExpression) 
		{
			string thisFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string connectionStringLocal = "Data Source = "+ thisFolder + "\\graph.sdf";
			SqlCeConnection sqlCeConnection1 = new SqlCeConnection(connectionStringLocal);
			double[]  arr = new double[arrX.Length];
			dbcecommand.CommandText = sExpression;
			dbcecommand.Connection = sqlCeConnection1;
			SqlCeDataReader reader = null;
			try 
			{	
				sqlCeConnection1.Open();
				reader = dbcecommand.ExecuteReader();
				
				if (reader.Read())
				{
					if(funkY)
					{
						for(int i=0; i<arrX.Length;i++)
						{
							if(!Convert.IsDBNull(reader.GetValue(i)))
							{
								// The value is converted to text, commas become periods, and the
								// result is parsed with the en-US format. A DBNull column leaves
								// the previous value at that index.
								string string1 = reader.GetValue(i).ToString().Replace(",", ".");
								double d = Math.Round(double.Parse(string1, ProbaSQL.Globals.NFI), ACCURACY);
								arrY[i] = d;
							}
						}
						arr = arrY;
					}
					else
					{
						for(int i = 0; i<arrY.Length; i++)
						{
							if(!Convert.IsDBNull(reader.GetValue(i)))
							{
								string string1 = reader.GetValue(i).ToString().Replace(",", ".");
								double d = Math.Round(double.Parse(string1, ProbaSQL.Globals.NFI), ACCURACY);
								arrX[i] = d;
							}
						}
						arr = arrX;
					}
				}
				return arr;
			}

			catch (SqlCeException)
			{
				if(sqlCeConnection1.State == ConnectionState.Open) 
					sqlCeConnection1.Close();

				if(funkY)
					return arrY = newArrCalculate(funkY);
				else
					return arrX = newArrCalculate(funkY);
			}

			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); 
				// Any other failure is shown to the user, and the caller receives null.
				return null;
			}
			finally
			{
				if(sqlCeConnection1.State == ConnectionState.Open) 
					sqlCeConnection1.Close();
			}
		}

		public void graphPaint(Graphics g, bool funkY) 
		{
			Pen pen = new Pen(clr);
			if(funkY) 
			{
				// Despite their names, x and y hold the row pixels of the segment's two ends. The
				// column is the sample index itself.
				double x, y;
				for(int i = 1; i<arrX.Length; i++)
				{
					
					if(arrY[i-1]<=0)
					{
						// For stepBackY of 0 or more, both branches give the same row. For
						// example, a value of 2 with stepBackY 10 and centerY 120 is row 100,
						// because larger values sit higher on screen.
						x = Math.Abs(arrY[i-1] * stepBackY) + centerY;
						y = - (arrY[i] * stepBackY) + centerY;
					}
					else
					{
						x = - (arrY[i-1] * stepBackY) + centerY;
						y = - (arrY[i] * stepBackY) + centerY;
					}
					if(arrY[i-1] != 123456 && arrY[i] != 123456)
						g.DrawLine(pen, i-1, (int)x, i, (int)y);
				}
			}
			else 
			{
				double x, y;
				for(int i = 1; i<arrY.Length; i++)
				{
					// In x-of-y mode the row is the sample index, and the X value is scaled into a
					// column.
					x = arrX[i-1] * stepBackX + centerX;
					y = arrX[i] * stepBackX + centerX;
					if(arrX[i-1] != 123456 && arrX[i] != 123456)
						g.DrawLine(pen, (int)x, i-1, (int)y, i);
				}
			}
			pen.Dispose();
		}

		/// <summary>
		/// Per-point fallback that refills whichever array funkY marks as computed, then returns
		/// it.
		/// </summary>
		public double[] newArrCalculate(bool funky)
		{
			if(funky)
			{
				arrY = Calculate(functionToCalculate, arrX);
				return arrY;
			}
			else 
			{
				arrX = Calculate(functionToCalculate, arrY);
				return arrX;
			}
		}

		/// <summary>
		/// Результат выводится в числовых форматах.
		/// </summary>
		public static string Calculate(string sExpression) 
		{
			string thisFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string connectionStringLocal = "Data Source = "+ thisFolder + "\\graph.sdf";
			SqlCeConnection sqlCeConnection1 = new SqlCeConnection(connectionStringLocal);
			SqlCeCommand dbcecommand = new SqlCeCommand();
			dbcecommand.CommandText = "SELECT " + sExpression + " FROM calc_table";
			dbcecommand.Connection = sqlCeConnection1;
			SqlCeDataReader reader = null;

			try 
			{	
				sqlCeConnection1.Open();
				reader = dbcecommand.ExecuteReader();
				
				if (reader.Read())
				{
                    if(!Convert.IsDBNull(reader.GetValue(0)))
					{
						string string1 = reader.GetValue(0).ToString().Replace(",", ".");
						double d = double.Parse(string1, ProbaSQL.Globals.NFI);
						return d.ToString(ProbaSQL.Globals.NFI);
					}
					else return string.Empty;
                }
				else
					return string.Empty;
			}

			catch (SqlCeException)
			{
				return 123456.ToString(ProbaSQL.Globals.NFI);
			}

			finally
			{
				if(sqlCeConnection1.State == ConnectionState.Open) 
					sqlCeConnection1.Close();
				if(reader != null) reader.Dispose();
				dbcecommand.Dispose();
			}
		}

		/// <summary>
		/// Runs one query per element over a single open connection. A failing element gets 123456
		/// and a DBNull result gets 0. If the connection itself fails, the method returns null.
		/// </summary>
		public static double[] Calculate(string sExpression, double[] arr) 
		{
	
			string thisFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string connectionStringLocal = "Data Source = "+ thisFolder + "\\graph.sdf";
			SqlCeConnection sqlCeConnection1 = new SqlCeConnection(connectionStringLocal);
			SqlCeCommand dbcecommand = new SqlCeCommand();
			dbcecommand.Connection = sqlCeConnection1;

			double[]  arrY = new double[arr.Length];
			try 
			{	
				sqlCeConnection1.Open();
				
				for(int i = 0; i < arr.Length; i++)
				{
					try 
					{
						dbcecommand.CommandText = "SELECT " + sExpression.Replace("#x", " "+ arr[i].ToString(ProbaSQL.Globals.NFI)) + " FROM calc_table";
						SqlCeDataReader reader = dbcecommand.ExecuteReader();

				
						if (reader.Read())
						{
							if(!Convert.IsDBNull(reader.GetValue(0)))
							{
								string string1 = reader.GetValue(0).ToString().Replace(",", ".");
								arrY[i] = Math.Round(double.Parse(string1, ProbaSQL.Globals.NFI), ACCURACY);
							}
							else
								arrY[i] = 0;
						}
						reader.Dispose();
					}
				
					catch (SqlCeException)
					{
						arrY[i] = 123456;
					}
				}
				return arrY;
			}

			catch (SqlCeException)
			{
				return null;
			}

			finally
			{
				if(sqlCeConnection1.State == ConnectionState.Open) 
					sqlCeConnection1.Close();
			}
		}

        public static bool formulaCheck(string strFormula)
        {
            // Tries the formula with 2 for "#x", then with 1 if that fails. So a formula that
            // errors only at 2 still passes, and false means both points failed.
            string strForCalc = strFormula.Replace("#x", " " + 2.ToString(ProbaSQL.Globals.NFI));
            strForCalc = strForCalc.Replace(",", ".");
            // Commas become periods first, then "^" becomes the argument comma. For example,
            // "POWER(#x^3)" turns into "POWER( 2,3)".
            strForCalc = strForCalc.Replace("^", ",");
            string difference = string.Empty;
            difference = Graph.Calculate(strForCalc);
            if (difference == 123456.ToString(ProbaSQL.Globals.NFI))
            {
                strForCalc = strFormula.Replace("#x", " " + 1.ToString(ProbaSQL.Globals.NFI));
                strForCalc = strForCalc.Replace(",", ".");
                strForCalc = strForCalc.Replace("^", ",");
                difference = Graph.Calculate(strForCalc);
                if (difference == 123456.ToString(ProbaSQL.Globals.NFI))
                    return false;
                else return true;
            }
            else return true;
        }
	} //class
} //namespace
