/*
 * Lets the user pick a UI language and loads localized strings from the chosen language assembly.
 * Lang lists the lng*.dll files in LocationLangDLL, showing the names without prefix and
 * extension. On Load it writes "lng" plus the chosen name into language.xml in the same folder,
 * then closes. Languages reads that file's first value to choose the assembly, then looks strings
 * up in a resource table named after it. The instance loads the assembly once, while the static
 * overload repeats the file read and load on every call, so a saved choice shows in strings read
 * afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;
using OpenNETCF.Windows.Forms;
using ProbaSQL;

namespace CalcGraph
{
    /// <summary>
    /// Summary description for Lang.
    /// </summary>
    public class Lang : System.Windows.Forms.Form
    {
        /// <summary>
        /// This folder holds the language assemblies and language.xml; file names are appended
        /// directly, so it must end with a path separator.
        /// </summary>
        string LocationLangDLL;
        private System.Windows.Forms.ListBox lbLang;
        private System.Windows.Forms.TextBox txtSelectedLng;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuLoad;
        private System.Windows.Forms.MenuItem menuHowTo;
        private System.Windows.Forms.Button butLoad;

        /// <summary>
        /// InitializeComponent must run first because FillListBox and SetLanguage fill and relabel
        /// the controls it creates.
        /// </summary>
        public Lang(string LocationLangDLL)
        {
            this.LocationLangDLL = LocationLangDLL;
            InitializeComponent();
            //СЕТВАНЕ на ЕЗИКА/;
            FillListBox();
            if (!SetLanguage())
                Application.Exit();
        }
  
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);          
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtSelectedLng = new System.Windows.Forms.TextBox();
            this.butLoad = new System.Windows.Forms.Button();
            this.lbLang = new System.Windows.Forms.ListBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuLoad = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuHowTo = new System.Windows.Forms.MenuItem();
            this.txtSelectedLng.Enabled = false;
            this.txtSelectedLng.Location = new System.Drawing.Point(12, 24);
            this.txtSelectedLng.Size = new System.Drawing.Size(160, 22);
            this.txtSelectedLng.Text = "";
            this.butLoad.Location = new System.Drawing.Point(179, 24);
            this.butLoad.Size = new System.Drawing.Size(48, 22);
            this.butLoad.Text = "Load";
            this.butLoad.Click += new System.EventHandler(this.butLoad_Click);
            this.lbLang.Location = new System.Drawing.Point(12, 72);
            this.lbLang.Size = new System.Drawing.Size(212, 142);
            this.lbLang.SelectedIndexChanged += new System.EventHandler(this.lbLang_SelectedIndexChanged);
            this.mainMenu1.MenuItems.Add(this.menuFile);
            this.mainMenu1.MenuItems.Add(this.menuHelp);
            this.menuFile.MenuItems.Add(this.menuExit);
            this.menuFile.MenuItems.Add(this.menuLoad);
            this.menuFile.Text = "File";
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            this.menuLoad.Text = "Load";
            this.menuLoad.Click += new System.EventHandler(this.menuLoad_Click);
            this.menuHelp.MenuItems.Add(this.menuAbout);
            this.menuHelp.MenuItems.Add(this.menuItem5);
            this.menuHelp.MenuItems.Add(this.menuHowTo);
            this.menuHelp.Text = "Help";
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            this.menuItem5.Text = "-";
            this.menuHowTo.Text = "How To ?";
            this.menuHowTo.Click += new System.EventHandler(this.menuHowTo_Click);
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(234, 272);
            this.Controls.Add(this.lbLang);
            this.Controls.Add(this.butLoad);
            this.Controls.Add(this.txtSelectedLng);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Language settings";
        }
        #endregion

        /// <summary>
        /// Изливежда масива със всички налични езици и го поства в listBox
        /// </summary>
        private void FillListBox()
        {
            // Backslashes become the platform separator before listing; each name loses its
            // 3-character prefix and 4-character extension, e.g. "lngEnglish.dll" becomes
            // "English".
            string[] buf = Directory.GetFiles(LocationLangDLL.Replace('\\', System.IO.Path.DirectorySeparatorChar), "lng*.dll");
            lbLang.Items.Clear();
            string str; //временен стринг
            for (int i = 0; i < buf.Length; i++)
            {
                str = Path.GetFileName(buf[i]); //вземане само на името на файла
                str = str.Substring(3);    //махане на lng ( от името на файла "lng"+name+"dll")
                str = str.Substring(0, str.Length - 4); //махане на .dll от името на файла
                lbLang.Items.Add(str);          //сетване на вече готовото име в listBoxa
            }
        }

        /// <summary>
        /// Подмяна на всички текстове в приложението
        /// </summary>
        private bool SetLanguage()
        {
           
            // Captions come from the language already recorded in language.xml, using keys
            // prefixed "C-4-"; a missing key shows as "!".
            string pref = "C-4-";
            Languages rm = new Languages(LocationLangDLL);
            this.Text = rm.GetFromStringTable(pref + "frmName");
            this.menuFile.Text = rm.GetFromStringTable(pref + "menuFile");
            this.menuExit.Text = rm.GetFromStringTable(pref + "menuExit");
            this.menuHelp.Text = rm.GetFromStringTable(pref + "menuHelp");
            this.menuAbout.Text = rm.GetFromStringTable(pref + "menuAbout");
            this.menuHowTo.Text = rm.GetFromStringTable(pref + "HowTo");
            this.menuLoad.Text = rm.GetFromStringTable(pref + "menuLoad");
            this.butLoad.Text = rm.GetFromStringTable(pref + "butLoad");
            return true;
        }

        /// <summary>
        /// Saves a DataSet with table "Language", one string column and one row, which
        /// GetLanguageName reads back as the first value of the first row; nothing is saved when no
        /// language is selected.
        /// </summary>
        private void LoadLang()
        {
            if (this.txtSelectedLng.Text == "") return;
            DataSet ds = new DataSet();
            string mTable = "Language";
            object[] objArr = new object[1];
            ds.Tables.Add(mTable);
            ds.Tables[mTable].Columns.Add("Lang", System.Type.GetType("System.String"));

            DataRow row = ds.Tables[mTable].NewRow();
            try
            {
                // The "lng" prefix restores the base name FillListBox cut off, so Languages can
                // load name + ".dll"; "English" is stored as "lngEnglish".
                objArr[0] = "lng" + this.txtSelectedLng.Text; ;
                row.ItemArray = objArr;

                ds.Tables[mTable].Rows.Add(row);
                ds.WriteXml(LocationLangDLL + "language.xml");
                Close();
                return;
            }
            catch
            {
                // If adding the row or writing the file throws, this path stores "lngEnglish"
                // instead and still closes the form.
                objArr[0] = "lngEnglish";
                row.ItemArray = objArr;
                ds.Tables[mTable].Rows.Add(row);
                ds.WriteXml(LocationLangDLL + "language.xml");
                Close();
            }

        }

        #region events

        /// <summary>
        /// Промяна на езика
        /// </summary>
        private void lbLang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Copies the picked name into the disabled text box, which LoadLang reads as the
            // selection.
            txtSelectedLng.Text = lbLang.SelectedItem.ToString();
        }

        private void butLoad_Click(object sender, System.EventArgs e)
        {
            LoadLang();
        }
        #endregion
    
        #region MENU EVENTS

        private void menuLoad_Click(object sender, System.EventArgs e)
        {
            LoadLang();
        }

        private void menuExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void menuAbout_Click(object sender, System.EventArgs e)
        {

        }

        private void menuHowTo_Click(object sender, System.EventArgs e)
        { }
        #endregion

     
    }

    /// <summary>
    /// This class loads string from a resources
    /// </summary>
    public class  Languages
    {
        /// <summary>
        /// The language resource assembly; it stays null if loading it in the constructor fails.
        /// </summary>
        private System.Reflection.Assembly m_asm = null;
        private string LocationLangDLL;
        private string m_namespc = null; //Устанавя името на папката, където се намират лок файловете
        private string m_tbl = null; //Подразбира се да е същото като папката където се намират лок файловете

        public int Status
        {
            get { return(m_status); }
        }

        private int m_status = -1;

        /// <summary>
        /// m_namespc and m_tbl both become the language name, so resources are looked up under
        /// "name.name", e.g. "lngEnglish.lngEnglish"; if loading fails, a message is shown and
        /// m_tbl stays null.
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
                MessageBox.Show("There was a problem at application startup. Please reinstall.", 
                "System Error", 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Hand,
                MessageBoxDefaultButton.Button1);
                return;
            }
            m_tbl = m_namespc;
        }

        /// <summary>
        /// Returns the first value of the first row of table "Language" in language.xml; any
        /// failure shows a message and falls back to "lngEnglish".
        /// </summary>
        public string GetLanguageName()
        {
            string tableName = "Language";
            DataSet ds = new DataSet();
            try
            {
                ds.ReadXml(LocationLangDLL + "language.xml");
                return ds.Tables[tableName].Rows[0].ItemArray[0].ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. " +
                    "Please reinstall the application", "System Error", MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return "lngEnglish";
            }
        }

        //Извежда дадения стринг от масива със стрингове който се намира в същия namespace
        public string GetFromStringTable(string key)
        {
            // A new ResourceManager is built on every lookup; a key not in the table yields null,
            // returned as "!".
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(m_namespc + "." + m_tbl, m_asm);
            string str = rm.GetString(key);         
            if (str != null)
                return str;
            else
                return "!";
        }

        /// <summary>
        /// Rereads language.xml and loads the assembly on every call, with no handler, so a missing
        /// language assembly throws to the caller; Intersec.ChangeLanguage uses this overload.
        /// </summary>
        public static string GetFromStringTable(string LocationLangDLL, string key)
        {
            string lang = GetLanguageName(LocationLangDLL);
            string m_tbl = lang;
                System.Reflection.Assembly m_asm = Assembly.LoadFrom(LocationLangDLL + lang + ".dll");                    
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(lang + "." + m_tbl, m_asm);
            string str = rm.GetString(key);
            if (str != null)
                return str;
            else
                return "!";
        }

        /// <summary>
        /// Static twin of GetLanguageName used by the static lookup, with the same fallback.
        /// </summary>
        private static string GetLanguageName(string LocationLangDLL)
        {
            string tableName = "Language";
            DataSet ds = new DataSet();
            try
            {
                ds.ReadXml(LocationLangDLL + "language.xml");
                return ds.Tables[tableName].Rows[0].ItemArray[0].ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("The application file language.xml is missing or is corrupt. " +
                    "Please reinstall the application", "System Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return "lngEnglish";
            }
        }
    }

}
