/*
 * Supplies fixed display styling through static accessors: bold Tahoma fonts and black text on
 * white.
 */
using System.Drawing;

namespace Settings
{
    public class ChangeSettings
    {
        /// <summary>
        /// Each call builds a new Font, which the caller owns and disposes; result text is one
        /// point larger than GetFont.
        /// </summary>
        public static System.Drawing.Font GetResultFont() => new System.Drawing.Font("Tahoma", 9.25f, FontStyle.Bold);
        public static System.Drawing.Font GetFont() => new System.Drawing.Font("Tahoma", 8.25f, FontStyle.Bold);

        public static System.Drawing.Color GetBackColor() => System.Drawing.Color.White;

        public static System.Drawing.Color GetForeColor() => System.Drawing.Color.Black;

}
}
