/*
 * Shares one en-US number and date format so every double prints and parses with a period decimal
 * separator.
 */
using System.Globalization;

namespace ProbaSQL
{
	public class Globals
	{
		private static CultureInfo ci = new CultureInfo("en-US");
		public static NumberFormatInfo NFI = ci.NumberFormat;
		public static DateTimeFormatInfo DFI = ci.DateTimeFormat;
						 
		public Globals()
		{
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
		}
	}
}
