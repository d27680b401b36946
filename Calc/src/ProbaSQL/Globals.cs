/*
 * Shares the number and date format settings of the fixed en-US culture, so values formatted with
 * NFI or DFI come out the same whatever culture the device uses.
 */
using System.Windows.Forms;
using System.Data.SqlServerCe;
namespace ProbaSQL
{
    public class Globals
    {
        private static System.Globalization.CultureInfo ci =
                          new System.Globalization.CultureInfo("en-US");
        public static System.Globalization.NumberFormatInfo NFI =
                                                               ci.NumberFormat;
        public static System.Globalization.DateTimeFormatInfo DFI =
                                                              ci.DateTimeFormat;
    }
}
