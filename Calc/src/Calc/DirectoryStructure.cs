/*
 * Builds every path the calculator uses from the directory of the running assembly. The database,
 * skin and help paths sit below that directory. The status, formula and language paths cut the
 * assembly path at the first occurrence of the calculator folder name in CalculatorPath and append
 * to what precedes it, so they need that name to be part of the path. Without it, IndexOf gives
 * -1, Substring throws, and the type's static initialization fails. Static fields are initialized
 * in text order, so a field may only read fields declared above it, apart from constants.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Calc
{
    class DirectoryStructure
    {
        #region Assembly Name
        public const string AsmName = "sknResources";
        #endregion

        #region Executing Assembly Path
        /// <summary>
        /// Get the path of the executing files.
        /// </summary>
        static string ExecutingAssemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        #endregion

        #region SqlCe Database Files

        /// <summary>
        /// With the assembly in "\A" this gives "Data Source = \A\calc.sdf".
        /// </summary>
        public static string DatabaseLocation =
            "Data Source = " + ExecutingAssemblyPath + DatabaseFileName;

        private const string DatabaseFileName = @"\calc.sdf";
        #endregion

        #region Status File

        /// <summary>
        /// The Replace turns the constant's backslash into the platform separator before the
        /// search. If the assembly path is "\A" followed by the calculator folder and "\bin", the
        /// cut keeps "\A" and this gives "\A\status.xml".
        /// </summary>
        public static string StatusFileLocation =
            ExecutingAssemblyPath.Substring(0, ExecutingAssemblyPath.IndexOf(CalculatorPath.Replace('\\', Path.DirectorySeparatorChar))) + StatusFileName;
        #endregion

        #region Formula File

        public static string FormulaFileLocation =
            ExecutingAssemblyPath.Substring(0, ExecutingAssemblyPath.IndexOf(CalculatorPath.Replace('\\', Path.DirectorySeparatorChar))) + FormulaPath + FormulaFileName;

        private const string FormulaPath = @"\IFDFormula";
        private const string FormulaFileName = @"\IFDFormula.exe";
        #endregion

        #region Calculator

        private const string CalculatorPath = @"\IFDCalc";
        private const string StatusFileName = @"\status.xml";
        #endregion

        #region Language File
        public static string LanguageFileLocation =
            ExecutingAssemblyPath.Substring(0, ExecutingAssemblyPath.IndexOf(CalculatorPath.Replace('\\', Path.DirectorySeparatorChar))) + LanguagePath + LanguageFileName;
        private const string LanguagePath = @"\Languages";
        private const string LanguageFileName = @"\language.xml";
        #endregion

        #region Help
        /// <summary>
        /// The calculator, languages, skins and constants help all name the same file, so those
        /// four locations resolve to one page; only the About page differs.
        /// </summary>
        private const string HelpPath = @"\Help";
        private const string CalcHelpFile = @"How_to.htm";
        private const string LanguagesHelpFile = @"How_to.htm";
        private const string SkinsHelpFile = @"How_to.htm";
        private const string ConstantsHelpFile = @"How_to.htm";
        private const string AboutFile = @"About_Scientific_Calculator.htm";

        /// <summary>
        /// Is a method rather than a field because the language is read on each call. The language
        /// value is appended straight after "\Help", then again with underscores removed after
        /// "\CA": a value of "\en_US" gives "...\Help\en_US\CA\enUS_How_to.htm".
        /// </summary>
        public static string CalcHelpLocation()
        {
            return ExecutingAssemblyPath +
                HelpPath +
                Languages.GetLanguage() +
                "\\CA" +
                Languages.GetLanguage().Replace("_", "") +
                "_" + CalcHelpFile;
        }
        public static string LanguagesHelpLocation()
        {
            return ExecutingAssemblyPath +
                HelpPath +
                Languages.GetLanguage() +
                "\\CA" +
                Languages.GetLanguage().Replace("_", "") +
                "_" + LanguagesHelpFile;
        }
        public static string SkinsHelpLocation()
        {
            return ExecutingAssemblyPath +
                HelpPath +
                Languages.GetLanguage() +
                "\\CA" +
                Languages.GetLanguage().Replace("_", "") +
                "_" + SkinsHelpFile;
        }
        public static string ConstantsHelpLocation()
        {
            return ExecutingAssemblyPath +
                HelpPath +
                Languages.GetLanguage() +
                "\\CA" +
                Languages.GetLanguage().Replace("_", "") +
                "_" + ConstantsHelpFile;
        }
        public static string AboutLocation()
        {
            return ExecutingAssemblyPath +
                HelpPath +
                Languages.GetLanguage() +
                "\\CA" +
                Languages.GetLanguage().Replace("_", "") +
                "_" + AboutFile;
        }

        #endregion
        #region Skin File

        public static string SkinFileLocation =
            ExecutingAssemblyPath + SkinPath + SkinFileName;
        private const string SkinPath = @"\Skins";
        private const string SkinFileName = @"\skin.xml";

        /// <summary>
        /// Ends with a separator so that a skin file name can be appended directly.
        /// </summary>
        public static string SkinDirectory =
            ExecutingAssemblyPath + SkinPath + "\\";
        #endregion

        #region Language Directory
        /// <summary>
        /// Like the language file path, this sits beside the calculator folder rather than inside
        /// it.
        /// </summary>
        public static string LanguageDirectory =
            ExecutingAssemblyPath.Substring(0, ExecutingAssemblyPath.IndexOf(CalculatorPath.Replace('\\', Path.DirectorySeparatorChar))) + LanguagePath + "\\";
        #endregion
    }
}
