/*
 * Lets the user pick the interface language and stores the choice in an XML file that the
 * Languages class reads back. The form lists each lng*.dll in the language directory by the middle
 * part of its file name, and translates its own captions through Languages. On Load it writes the
 * chosen name, with the lng prefix restored, as the one row of table Language. Languages turns
 * that stored name into an assembly path and a resource base name, and returns strings by key.
 * Each new Languages instance rereads the stored name and, if that works, loads the assembly
 * again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Calc
{
	public class Lang : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbLang;
        private System.Windows.Forms.TextBox txtSelectedLng;
        private MainMenu mainMenu1;
        private MenuItem menuFile;
        private MenuItem menuExit;
        private MenuItem menuHelp;
        private MenuItem menuAbout;
        private MenuItem menuItem5;
        private MenuItem menuLoad;
        private MenuItem menuHowTo;
		private System.Windows.Forms.Button butLoad;

        /// <summary>
        /// The list is filled before the captions are translated. If the language assembly cannot
        /// be loaded, Application.Exit is requested and the constructor still returns.
        /// </summary>
        public Lang()
        {
            InitializeComponent();
            FillListBox();
            if (!SetLanguage())
                Application.Exit();
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
			this.txtSelectedLng = new System.Windows.Forms.TextBox();
			this.butLoad = new System.Windows.Forms.Button();
			this.lbLang = new System.Windows.Forms.ListBox();
            this.mainMenu1 = new MainMenu();
            this.menuFile = new MenuItem();
            this.menuExit = new MenuItem();
            this.menuLoad = new MenuItem();
            this.menuHelp = new MenuItem();
            this.menuAbout = new MenuItem();
            this.menuItem5 = new MenuItem();
            this.menuHowTo = new MenuItem();
            // 
            // txtSelectedLng
            // 
            this.txtSelectedLng.Enabled = false;
            this.txtSelectedLng.Location = new System.Drawing.Point(12, 24);
            this.txtSelectedLng.Size = new System.Drawing.Size(160, 22);
            this.txtSelectedLng.Text = "";
            // 
            // butLoad
            // 
            this.butLoad.Location = new System.Drawing.Point(179, 24);
            this.butLoad.Size = new System.Drawing.Size(48, 22);
            this.butLoad.Text = "Load";

            this.butLoad.Click += new System.EventHandler(this.butLoad_Click);
            // 
            // lbLang
            // 
            this.lbLang.Location = new System.Drawing.Point(12, 72);
            this.lbLang.Size = new System.Drawing.Size(212, 142);
            this.lbLang.SelectedIndexChanged += new System.EventHandler(this.lbLang_SelectedIndexChanged);

            this.mainMenu1.MenuItems.Add(this.menuFile);
            this.mainMenu1.MenuItems.Add(this.menuHelp);
            // 
            // menuFile
            // 
            this.menuFile.MenuItems.Add(this.menuExit);
            this.menuFile.MenuItems.Add(this.menuLoad);
            this.menuFile.Text = "File";
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuLoad
            // 
            this.menuLoad.Text = "Load";
            this.menuLoad.Click += new System.EventHandler(this.menuLoad_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.MenuItems.Add(this.menuAbout);
            this.menuHelp.MenuItems.Add(this.menuItem5);
            this.menuHelp.MenuItems.Add(this.menuHowTo);
            this.menuHelp.Text = "Help";
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // menuHowTo
            // 
            this.menuHowTo.Text = "How To ?";
            this.menuHowTo.Click += new System.EventHandler(this.menuHowTo_Click);

            this.BackColor = Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(234, 272);
			this.Controls.Add(this.lbLang);
			this.Controls.Add(this.butLoad);
			this.Controls.Add(this.txtSelectedLng);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Language settings";
        }

        /// <summary>
        /// Builds display names from file names: "lngEnglish.dll" loses its first three and last
        /// four characters and becomes "English", which LoadLang turns back into "lngEnglish".
        /// Backslashes in the directory path are swapped for the platform separator before the
        /// search. Names are sorted with the default string comparison before they are added.
        /// </summary>
        private void FillListBox()
        {
            string[] _csFiles = Directory.GetFiles(DirectoryStructure.LanguageDirectory.Replace('\\', Path.DirectorySeparatorChar), 
                "lng*.dll");
            string _file;
            ArrayList _ar = new ArrayList();
            lbLang.Items.Clear();
            for (int i = 0; i < _csFiles.Length; i++)
            {
                _file = Path.GetFileName(_csFiles[i]);
                  
                _file = _file.Substring(3);                
                _file = _file.Substring(0, _file.Length - 4);
                _ar.Add(_file);
            }
            _ar.Sort();
            // _ar holds one entry per file, so the file count also bounds this loop.
            for (int i = 0; i < _csFiles.Length; i++)
                lbLang.Items.Add(_ar[i]);
        }

        /// <summary>
        /// Every caption key starts with "C-4-", and a key missing from the resources shows as "!".
        /// When Languages has a Status other than 1, the captions are left as they are and the
        /// method returns false.
        /// </summary>
        private bool SetLanguage()
        {            
            string key = "C-4-";
            Languages lng = new Languages();
            if (lng.Status == 1)
            {
                Text = lng.GetFromStringTable(key + "frmName");
                menuFile.Text = lng.GetFromStringTable(key + "menuFile");
                menuExit.Text = lng.GetFromStringTable(key + "menuExit");
                menuHelp.Text = lng.GetFromStringTable(key + "menuHelp");
                menuAbout.Text = lng.GetFromStringTable(key + "menuAbout");
                menuHowTo.Text = lng.GetFromStringTable(key + "HowTo");
                menuLoad.Text = lng.GetFromStringTable(key + "menuLoad");
				butLoad.Text = lng.GetFromStringTable(key + "butLoad");

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Saves the choice as a DataSet with one table, one column and one row, the same shape
        /// GetLanguageName reads (table Language, first row, first value), then closes the form.
        /// With nothing selected it returns at once and the form stays open. Nothing here
        /// translates the open form again.
        /// </summary>
        private void LoadLang()
        {
            if (this.txtSelectedLng.Text == "") return;
            DataSet dsXmlFile = new DataSet();
            string ltbl = "Language";
            object[] objects = new object[1];
            dsXmlFile.Tables.Add(ltbl);
            dsXmlFile.Tables[ltbl].Columns.Add("Lang", System.Type.GetType("System.String"));


            DataRow newRow = dsXmlFile.Tables[ltbl].NewRow();
            try
            {
                // Restores the "lng" prefix that FillListBox removed, so the value names both the
                // assembly file and the resource namespace that Languages expects.
                objects[0] = "lng" + this.txtSelectedLng.Text;
                newRow.ItemArray = objects;
                dsXmlFile.Tables[ltbl].Rows.Add(newRow);
                dsXmlFile.WriteXml(DirectoryStructure.LanguageDirectory + "language.xml");                

                Close();
            }
            catch
            {
                
                // If writing fails in any way, it falls back to recording "lngEnglish" and still
                // closes the form.
                objects[0] = "lngEnglish";
                newRow.ItemArray = objects;
                dsXmlFile.Tables[ltbl].Rows.Add(newRow);
                dsXmlFile.WriteXml(DirectoryStructure.LanguageDirectory + "language.xml");
                Close();
            }
        }

        private void lbLang_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The text box is disabled, so only a list selection can fill it, and LoadLang reads
            // the choice from here.
            this.txtSelectedLng.Text = this.lbLang.SelectedItem.ToString();
        }

        private void butLoad_Click(object sender, EventArgs e)
        {
            LoadLang();
        }

        private void menuLoad_Click(object sender, EventArgs e)
        {
            LoadLang();
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            CustomProcess.StartProcess(DirectoryStructure.AboutLocation());
        }

        private void menuHowTo_Click(object sender, EventArgs e)
        {
            CustomProcess.StartProcess(DirectoryStructure.LanguagesHelpLocation());
        }

	}

    /// <summary>
    /// Finds strings by key in the assembly named after the stored language. The resource base name
    /// repeats that name, for example "lngEnglish.lngEnglish" inside lngEnglish.dll.
    /// </summary>
    public class Languages
    {
        private Assembly m_asm = null;
        private string m_namespc;
        private string m_tbl;

        /// <summary>
        /// Once the constructor has run, this is always 0 or 1: 0 when reading the name or loading
        /// the assembly failed, and 1 when strings can be looked up.
        /// </summary>
        public int Status
        {
            get{ return m_status;}
        }

        private int m_status = -1;
        // Set while a failure is reported: the message's own lookup fails the same way and then
        // reports nothing, instead of recursing.
        private static bool m_reporting = false;

        /// <summary>
        /// If GetLanguageName has already failed, status is 0 and no assembly is loaded. Otherwise
        /// the path is the language directory, then the stored name, then ".dll".
        /// </summary>
        public Languages()
        {
            m_namespc = GetLanguageName();
            if (m_status == 0)
            {
            }
            else
            {
                try
                {
                    m_asm = Assembly.LoadFrom(DirectoryStructure.LanguageDirectory +
                            m_namespc + ".dll");                    
                }
                catch(Exception)
                {
                    if (!m_reporting)
                    {
                        m_reporting = true;
                        MessageBox.Show(GetMessage("C-01"), GetMessage("C-02"), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        m_reporting = false;
                    }
                    // Status 0 makes GetMessage return "" and makes SetLanguage leave the captions
                    // unchanged.
                    m_status = 0;
                    return;
                }

                m_tbl = m_namespc;
                m_status = 1;
            }
        }

        /// <summary>
        /// Returns the first value of the first row of table Language. A missing file, table or row
        /// ends in the catch, which reports the problem, sets status 0 and returns "lngEnglish".
        /// </summary>
        private string GetLanguageName()
        {
            string ltbl = "Language";
            DataSet dsXmlFile = new DataSet();

            try
            {                
                dsXmlFile.ReadXml(DirectoryStructure.LanguageFileLocation);
                return dsXmlFile.Tables[ltbl].Rows[0].ItemArray[0].ToString();
            }
            catch(Exception)
            {
                if (!m_reporting)
                {
                    m_reporting = true;
                    MessageBox.Show(GetMessage("C-03"), GetMessage("C-02"), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    m_reporting = false;
                }
                m_status = 0;
                return "lngEnglish";
                
            }
        }

        public string GetFromStringTable (string key)
        {
            // A new ResourceManager is built on every call, with base name "<name>.<name>". A key
            // with no string gives "!" instead of null.
            ResourceManager m_ResManager = new ResourceManager(m_namespc + "." + m_tbl, m_asm);

            string tempStr = m_ResManager.GetString(key);
            if (tempStr != null)
                return tempStr;
            return "!";
        }

        /// <summary>
        /// Builds a full Languages instance for every message, so each call rereads the language
        /// file and loads the assembly again. Returns "" when that fails.
        /// </summary>
        static public string GetMessage(string key)
        {
            Languages lng = new Languages();
            if (lng.Status == 1)
                return lng.GetFromStringTable(key);
            else
                return "";
        }

        /// <summary>
        /// Turns the stored name into a suffix: "lngEnglish" gives "_English". When the instance
        /// could not load, the result is "_English" as well.
        /// </summary>
        static public string GetLanguage()
        {
            Languages lng = new Languages();
            string temp = lng.GetLanguageName();
            if (lng.Status == 1)
            {
                return "_" + temp.Substring(3);
            }
            else
                return "_English";
        }
    }
}
