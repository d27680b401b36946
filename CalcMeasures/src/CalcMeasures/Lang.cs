/*
 * A language-picker dialog. It lists every lng*.dll in the language folder by its bare name. When
 * the user picks one and presses Load (the button or the menu item), it writes "lng" plus that
 * name into language.xml in the same folder and closes. Its own captions come from the currently
 * stored language through Languages, using keys prefixed "C-4-". The Help entries open a localized
 * HTML page chosen from the stored language, falling back to the English page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using OpenNETCF.Windows.Forms;

namespace CalcMeasures
{
    public class Lang : Form
	{
        /// <summary>
        /// Folder that holds the language DLLs and language.xml. File names are appended to it
        /// directly, so it must end with a directory separator.
        /// </summary>
        private string LocationLangDLL;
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
		
		public Lang(string LocationLangDLL)
		{
            this.LocationLangDLL = LocationLangDLL;
			// The controls must exist before FillListBox and SetLanguage touch them.
			InitializeComponent();
            FillListBox();
            if(!this.SetLanguage()) Application.Exit();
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuLoad = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuHowTo = new System.Windows.Forms.MenuItem();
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
            this.butLoad.Click += new EventHandler(this.butLoad_Click);
            // 
            // lbLang
            // 
            this.lbLang.Location = new System.Drawing.Point(12, 72);
            this.lbLang.Size = new System.Drawing.Size(212, 142);
            this.lbLang.SelectedIndexChanged += new EventHandler(this.lbLang_SelectedIndexChanged);
            // 
            // mainMenu1
            // 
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
            this.menuExit.Click += new EventHandler(this.menuExit_Click);
            // 
            // menuLoad
            // 
            this.menuLoad.Text = "Load";
            this.menuLoad.Click += new EventHandler(this.menuLoad_Click);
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
            this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // menuHowTo
            // 
            this.menuHowTo.Text = "How To ?";
            this.menuHowTo.Click += new EventHandler(this.menuHowTo_Click);
            // 
            // Lang
            // 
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
		/// Rebuilds the list from the language DLLs. Each file name loses its three-character "lng"
		/// prefix and its four-character ".dll" suffix, so lngGerman.dll appears as German.
		/// </summary>
		private void FillListBox()
		{
            string[] FullNames;
            string LangDLL;
            // Backslashes are swapped for the platform separator before searching, and only files
            // matching lng*.dll are returned.
            FullNames = System.IO.Directory.GetFiles(LocationLangDLL.Replace('\\', System.IO.Path.DirectorySeparatorChar),"lng*.dll");
            this.lbLang.Items.Clear();
            for(int i = 0; i < FullNames.Length; i++)
            {
                LangDLL = System.IO.Path.GetFileName(FullNames[i]);
                LangDLL = LangDLL.Substring(3);
                LangDLL = LangDLL.Substring(0, LangDLL.Length - 4);
                lbLang.Items.Add(LangDLL);
            }
		}

		/// <summary>
		/// Replaces the designer captions with strings from the stored language's resources, and a
		/// key missing from that table shows as "!". The separator item is not translated, and the
		/// How To item uses the key C-4-HowTo rather than a menu-prefixed name.
		/// </summary>
		private bool SetLanguage()
		{
			string moduleName = "C-4-";
			Languages mLang = new Languages(LocationLangDLL);			
			this.Text = mLang.GetFromStringTable(moduleName + "frmName");
            this.menuFile.Text = mLang.GetFromStringTable(moduleName + "menuFile");
            this.menuExit.Text = mLang.GetFromStringTable(moduleName + "menuExit");
            this.menuHelp.Text = mLang.GetFromStringTable(moduleName + "menuHelp");
            this.menuAbout.Text = mLang.GetFromStringTable(moduleName + "menuAbout");
            this.menuHowTo.Text = mLang.GetFromStringTable(moduleName + "HowTo");
            this.menuLoad.Text = mLang.GetFromStringTable(moduleName + "menuLoad");
            this.butLoad.Text = mLang.GetFromStringTable(moduleName + "butLoad");
			return true;
		}

        /// <summary>
        /// Persists the choice as a one-row, one-column DataSet (table Language, column Lang) in
        /// language.xml, which is the shape Languages.GetLanguageName reads back from Rows[0].
        /// Nothing is written when no language is selected. On an exception, the catch block writes
        /// lngEnglish instead, and both paths close the form.
        /// </summary>
        private void LoadLang()
        {
            if (this.txtSelectedLng.Text == "") return;
            System.Data.DataSet DS = new System.Data.DataSet();
            string tblName = "Language";
            object[] ColumnValue = new object[1];

            DS.Tables.Add(tblName);
            DS.Tables[tblName].Columns.Add("Lang", Type.GetType("System.String"));

            DataRow objRow = DS.Tables[ tblName ].NewRow();

            try
            {
                // Stores the DLL base name, so German becomes lngGerman, matching lngGerman.dll in
                // the folder.
                ColumnValue[0] =  "lng" + this.txtSelectedLng.Text;
                objRow.ItemArray = ColumnValue;
                DS.Tables[tblName].Rows.Add(objRow);
                DS.WriteXml(this.LocationLangDLL + @"language.xml");
                this.Close();
            }
            catch
            {               
                ColumnValue[0] = "lngEnglish";
                objRow.ItemArray = ColumnValue;
                DS.Tables[tblName].Rows.Add(objRow);
                DS.WriteXml(this.LocationLangDLL + @"language.xml");
                this.Close();
            }
        }

        /// <summary>
        /// Copies the clicked entry into the disabled box that LoadLang reads.
        /// </summary>
        private void lbLang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.txtSelectedLng.Text = this.lbLang.SelectedItem.ToString();
        }

        private void butLoad_Click(object sender, System.EventArgs e)
        {
            LoadLang();

        }
		
        private void menuLoad_Click(object sender, System.EventArgs e)
        {
            LoadLang();
        }

        private void menuExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Help pages live in Help_&lt;Language&gt;\CV&lt;Language&gt;_About_GalsaLio.htm beside
        /// the executable. The language name is the stored value with "lng" removed.
        /// </summary>
        private void menuAbout_Click(object sender, System.EventArgs e)
        {
            string language;
            // The help folders sit beside the executable, while the Languages folder is in the
            // parent directory, so this handler builds its own path instead of using the field.
            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string DirMain = System.IO.Path.GetDirectoryName(DirPath);
            string LocationLangDLL = DirMain + @"\Languages\";
            Languages mLang = new Languages(LocationLangDLL);
            // GetLanguageName rereads language.xml on each call and yields lngEnglish if the file
            // cannot be read. Substring(3) then strips "lng", so lngFrench gives French.
            if (mLang.GetLanguageName() != string.Empty)
            {
                language = mLang.GetLanguageName();
                language = language.Substring(3);
            }
            else
            {
                language = "English";
            }

            string FullName = DirPath + @"\Help_" + language + @"\CV" + language + @"_About_GalsaLio.htm";
            System.IO.FileInfo FI = new System.IO.FileInfo(FullName);
            if (FI.Exists)
            {
                OpenNETCF.Diagnostics.Process.Start(FullName);
            }
            else
            {
                // When the localized page is absent, the user is warned and the English page is
                // opened if it exists. If neither page exists, nothing opens.
                MessageBox.Show("There is no " + language + " help installed.","Info",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
                System.IO.FileInfo FInew = new System.IO.FileInfo(DirPath + @"\Help_English\CVEnglish_About_GalsaLio.htm");
                if (FInew.Exists)
                {
                    OpenNETCF.Diagnostics.Process.Start(DirPath + @"\Help_English\CVEnglish_About_GalsaLio.htm");
                }
            }

        }

        /// <summary>
        /// Uses the same lookup as the About handler but opens the How_to page for the stored
        /// language.
        /// </summary>
        private void menuHowTo_Click(object sender, System.EventArgs e)
        {
            string language;
            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string DirMain = System.IO.Path.GetDirectoryName(DirPath);
            string LocationLangDLL = DirMain + @"\Languages\";
            Languages mLang = new Languages(LocationLangDLL);
            if (mLang.GetLanguageName() != string.Empty)
            {
                language = mLang.GetLanguageName();
                language = language.Substring(3);
            }
            else
            {
                language = "English";
            }

            string FullName = DirPath + @"\Help_" + language + @"\CV" + language + @"_How_to.htm";
            System.IO.FileInfo FI = new System.IO.FileInfo(FullName);
            if (FI.Exists)
            {
                OpenNETCF.Diagnostics.Process.Start(FullName);
            }
            else
            {
                MessageBox.Show("There is no " + language + " help installed.","Info",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
                System.IO.FileInfo FInew = new System.IO.FileInfo(DirPath + @"\Help_English\CVEnglish_How_to.htm");
                if (FInew.Exists)
                {
                    OpenNETCF.Diagnostics.Process.Start(DirPath + @"\Help_English\CVEnglish_How_to.htm");
                }
            }

        }
	}
}
