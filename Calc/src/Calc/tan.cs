/*
 * Scans a formula for tangent calls and checks whether any argument evaluates to 90. Each "tan("
 * that is not part of "atan(" has its bracketed argument cut out by equation. The argument is then
 * evaluated through DBCal against calc.sdf in the executable's folder, converting back to degrees
 * when the argument holds "(pi()/180)". If a rounded argument equals 90, the result is "tg(90)";
 * otherwise, or on any exception, the formula comes back unchanged.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using ProbaSQL;
using System.IO;
using System.Reflection;

namespace Calc
{
	/// <summary>
	/// Summary description for tan.
	/// </summary>
	public class tan
	{
        DBCal dbcalculation;
        /// <summary>
        /// This initializer runs before the constructor body, so the constructor prefixes a
        /// directory that is already set.
        /// </summary>
        string dbLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

		public tan()
		{
            dbLocation = "Data Source = " + dbLocation + "\\calc.sdf";
            dbcalculation = new DBCal(dbLocation);
		}
        /// <summary>
        /// Checks the tangent calls of the formula through an sql calculation
        /// </summary>
        public string correction(string strFormula, int precision)
		{
            string tempStr = strFormula;
            try
            {
                string locLeft, locRight, locResult;
                Double dResult;
                // Once fewer than four characters remain, Substring throws and the catch returns
                // the formula, which is how the scan usually ends.
                for (int i = 0; i < tempStr.Length;i++)
                    if (tempStr.Substring(i, 4) == "tan(")
                    {
                        if (i > 0)
                        {
                            // A preceding "a" marks "atan(", which is skipped.
                            if (tempStr.Substring(i - 1, 1) == "a")
                                continue;
                        }
                        locLeft = String.Empty;
                        // The argument text starts at the bracket, for example "tan(45)+1" gives
                        // "(45)+1", and equation returns "(45)".
                        locRight = tempStr.Substring(i + 3, tempStr.Length - (i + 3));
                        locLeft = equation(locLeft, locRight, 0);
                        // Appending "/(pi()/180)" undoes the degree-to-radian factor, so
                        // "(45*(pi()/180))" is evaluated as 45.
                        if (locLeft.IndexOf("(pi()/180)") != -1)
                            locLeft = locLeft + "/(pi()/180)";
                        locResult = dbcalculation.Calculate(locLeft);
                        dResult = Double.Parse(locResult, Globals.NFI);
                        dResult = Math.Round(dResult, precision);
                        locResult = dResult.ToString(Globals.NFI);
                        // Compared after rounding to the requested precision, so 89.9999 with
                        // precision 2 still matches "90".
                        if (locResult == "90")
                            return "tg(90)";
                        i++;
                    }
                return tempStr;
            }
            catch (Exception)
            {
                return tempStr;
            }
        }
        /// <summary>
        /// Extracts the bracketed argument at the start of the given text
        /// </summary>
        private string equation(string left, string right, int countLeft)
        {
            int length = right.Length; int i;
            string locLeft;
            try
            {
                // Moves characters one at a time from right to left, tracking bracket depth in
                // countLeft, and stops when the depth returns to zero; for "(4*(2))+1" it returns
                // "(4*(2))".
                for (i = 0; ; )
                {
                    if (right.Substring(i, 1) == "(")
                    {
                        left = left + right.Substring(i, 1);
                        right = right.Substring(i + 1, right.Length - (i + 1));
                        countLeft++;
                        i = 0;
                    }
                    else if (right.Substring(i, 1) == ")" || left.Length == length)
                    {
                        countLeft--;
                        left = left + right.Substring(i, 1);
                        right = right.Substring(1, right.Length - (i + 1));
                        if (countLeft == 0 || left.Length == (length + 1))
                        {
                            locLeft = left;
                            break;
                        }

                        i = 0;
                    }
                    else
                    {
                        left = left + right.Substring(i, 1);
                        right = right.Substring(i + 1, right.Length - (i + 1));
                        i = 0;
                    }
                }
                return locLeft;
            }
            catch (Exception)
            {
                // Reached when right runs out before the brackets balance, returning the text
                // collected so far.
                return left;
            }
        }

    }
}
