/*
 * Loads user-visible strings from a per-language resource assembly. The language name, such as
 * lngEnglish, is read from the first row of the Language table in language.xml. The assembly is
 * then lngEnglish.dll in the same folder, and its resource table is named lngEnglish.lngEnglish.
 * The instance methods load the assembly once in the constructor, while the static pair rereads
 * the XML and reloads the assembly on every lookup. A lookup whose key is absent returns "!"
 * rather than null.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

namespace CalcMeasures
{
    public class Languages
    {
        private Assembly m_asm;
        private string m_namespc;
        private string m_tbl;  
        private int m_status = -1;
        private string LocationLangDLL;
        public int Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// If the assembly cannot be loaded, the constructor shows a reinstall message and returns
        /// early, leaving m_tbl unset.
        /// </summary>
        public Languages(string LocationLangDLL)
        {
            this.LocationLangDLL = LocationLangDLL;
            m_namespc = this.GetLanguageName();
            try
            {
                m_asm = Assembly.LoadFrom(LocationLangDLL + m_namespc + ".dll");
            }
            catch (Exception)
            {
                MessageBox.Show("There was a problem at application startup. Please reinstall.", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return;
            }
            m_tbl = m_namespc;
        }

        /// <summary>
        /// A missing or unreadable file, or one without a Language table or first row, lands in the
        /// catch block. There the user sees a reinstall message and lngEnglish is returned.
        /// </summary>
        public string GetLanguageName()
        {
            string tblName = "Language";
            DataSet DS = new DataSet();
            try
            {
                DS.ReadXml(LocationLangDLL + @"language.xml");
                return DS.Tables[ tblName ].Rows[0].ItemArray[0].ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. Please reinstall the application", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return "lngEnglish";
            }
        }

        public string GetFromStringTable(string key)
        {
            ResourceManager rm = new ResourceManager(this.m_namespc + "." + this.m_tbl, this.m_asm);
            string s = rm.GetString(key);
            if(s != null)
                return s;
            else
                return "!";
        }

        /// <summary>
        /// Static variant for callers that hold no instance. Each call reads language.xml and loads
        /// the assembly again, so a form translating several captions repeats both steps for every
        /// key.
        /// </summary>
        public static string GetFromStringTable(string LocationLangDLL, string key)
        {
            string namespc = GetLanguageName(LocationLangDLL);
            string tbl = namespc;

            Assembly  m_asm = Assembly.LoadFrom(LocationLangDLL + namespc + ".dll");          

            ResourceManager rm = new ResourceManager(namespc + "." + tbl, m_asm);
            string s = rm.GetString(key);
            if(s != null)
                return s;
            else
                return "!";
        }

        /// <summary>
        /// Same logic as the instance GetLanguageName, usable before any Languages object exists.
        /// </summary>
        public static string GetLanguageName(string LocationLangDLL)
        {
            string tblName = "Language";
            DataSet DS = new DataSet();
            try
            {
                DS.ReadXml(LocationLangDLL + @"language.xml");
                return DS.Tables[ tblName ].Rows[0].ItemArray[0].ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. Please reinstall the application", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return "lngEnglish";
            }
        }
    }
}
