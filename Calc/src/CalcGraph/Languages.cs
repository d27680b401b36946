/*
 * Reads the chosen language name from language.xml in a directory given by the caller, and returns
 * strings from the matching resource assembly in the same directory. The instance form loads once
 * and then answers GetFromStringTable calls. The static form reads the file and loads the assembly
 * again on every call. Failures are reported in fixed English message boxes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Resources;
namespace CalcGraph
{
    public class Languages
    {
        private Assembly m_asm = null;
        string LocationLangDLL;
        private string m_namespc;
        private string m_tbl;

        public int Status
        {
            get{ return m_status;}
        }

        private int m_status = -1;

        /// <summary>
        /// LocationLangDLL is used as a plain prefix, so it must end with a directory separator: a
        /// directory ending in "\Languages\" plus "lngEnglish" plus ".dll". If the name could not
        /// be read, loading ".dll" alone fails and ends in the catch.
        /// </summary>
        public Languages(string LocationLangDLL)
        {
            this.LocationLangDLL = LocationLangDLL;
            m_namespc = this.GetLanguageName();
            try
            {
                m_asm = Assembly.LoadFrom(LocationLangDLL +
                     m_namespc + ".dll");
            }
            catch(Exception)
            {
                MessageBox.Show("There was a problem at application startup. Please reinstall.", "System Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // On this path m_asm stays null and m_tbl stays unset.
                return;
            }

            m_tbl = m_namespc;
        }

        private string GetLanguageName()
        {
            string ltbl = "Language";
            DataSet dsXmlFile = new DataSet();

            try
            {                
                dsXmlFile.ReadXml(LocationLangDLL + "language.xml");
                return dsXmlFile.Tables[ltbl].Rows[0].ItemArray[0].ToString();
            }
            catch(Exception)
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. Please reinstall the application", "System Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // The empty name then makes the assembly load fail, which shows a second message
                // box from the constructor.
                return "";
                
            }
        }

        public string GetFromStringTable (string key)
        {
            ResourceManager m_ResManager = new ResourceManager(m_namespc + "." + m_tbl, m_asm);

            string tempStr = m_ResManager.GetString(key);
            if (tempStr != null)
                return tempStr;
            return "!";
        }

        /// <summary>
        /// Unlike the constructor, this does not catch a failed assembly load, so that exception
        /// reaches the caller.
        /// </summary>
        static public string GetFromStringTable(string LocationLangDLL, string key)
        {
            string NameSpace =  Languages.GetLanguageName(LocationLangDLL);
            string m_tbl = NameSpace;
            Assembly m_asm = Assembly.LoadFrom(LocationLangDLL +
                NameSpace + ".dll");

            ResourceManager m_ResManager = new ResourceManager(NameSpace + "." + m_tbl, m_asm);

            string tempStr = m_ResManager.GetString(key);
            if (tempStr != null)
                return tempStr;
            return "!";
        }



        /// <summary>
        /// The same read as the instance version, made static so the static lookup can use it
        /// without an instance.
        /// </summary>
        static private string GetLanguageName(string LocationLangDLL)
        {
            string ltbl = "Language";
            DataSet dsXmlFile = new DataSet();

            try
            {                
                dsXmlFile.ReadXml(LocationLangDLL + "language.xml");
                return dsXmlFile.Tables[ltbl].Rows[0].ItemArray[0].ToString();
            }
            catch(Exception )
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. Please reinstall the application", "System Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return "";
                
            }
        }

    }
}
