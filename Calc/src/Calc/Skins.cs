/*
 * Lists the skin libraries found in the skin directory and lets the user pick one, preview it and
 * save the choice. FillListBox reduces each file name matching "skn*.dll" to a bare skin name and
 * fills the list in sorted order. Selecting a name loads that library and shows its embedded
 * preview image. Load, from the button or the menu, writes the name with its "skn" prefix back
 * into an XML settings file and closes the form. The constructor fills the controls before
 * localizing them, and asks the application to exit if the string table does not load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Calc;
using ProbaSQL;

namespace Calc
{
	/// <summary>
	/// Form for choosing the calculator skin
	/// </summary>
	public class Skins : System.Windows.Forms.Form
	{
        #region Things
        private System.Windows.Forms.TextBox txtSelectedSkin;
		private System.Windows.Forms.ListBox lbSkins;
		private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuLoad;
        private System.Windows.Forms.MenuItem menuHowTo;
        public Skins()
		{
			// Must run first, because FillListBox and SetLanguage both write into controls that
			// are created here.
			InitializeComponent();
            FillListBox();
            // SetLanguage returns false when the string table did not load; the constructor itself
            // still returns normally.
            if (!this.SetLanguage()) 
                Application.Exit();
		}
		/// <summary>
		/// Release form resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        private Button butLoad;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Skins));
			this.txtSelectedSkin = new System.Windows.Forms.TextBox();
			this.butLoad = new System.Windows.Forms.Button();
			this.lbSkins = new System.Windows.Forms.ListBox();
			this.pbPreview = new System.Windows.Forms.PictureBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuLoad = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuHowTo = new System.Windows.Forms.MenuItem();

            this.txtSelectedSkin.Enabled = false;
            this.txtSelectedSkin.Location = new System.Drawing.Point(12, 24);
            this.txtSelectedSkin.Size = new System.Drawing.Size(160, 22);
			this.txtSelectedSkin.Text = "";

			this.butLoad.Location = new System.Drawing.Point(179, 24);
			this.butLoad.Size = new System.Drawing.Size(48, 22);
			this.butLoad.Text = "Load";
            this.butLoad.Click += new System.EventHandler(this.butLoad_Click);

			this.lbSkins.Location = new System.Drawing.Point(12, 72);
			this.lbSkins.Size = new System.Drawing.Size(92, 156);
            this.lbSkins.SelectedIndexChanged += new System.EventHandler(this.lbSkins_SelectedIndexChanged);
            
			this.pbPreview.Image = ((System.Drawing.Image)(resources.GetObject("pbPreview.Image")));
			this.pbPreview.Location = new System.Drawing.Point(107, 72);
			this.pbPreview.Size = new System.Drawing.Size(120, 156);
			this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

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
			this.Controls.Add(this.pbPreview);
			this.Controls.Add(this.lbSkins);
			this.Controls.Add(this.butLoad);
			this.Controls.Add(this.txtSelectedSkin);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
			this.Text = "Skin settings";
		}
        #endregion
        #region Functions
        /// <summary>
        /// Load skins from folder
        /// </summary>
        private void FillListBox()
        {
            string[] skins;
            string skinName;
            ArrayList tempSkin = new ArrayList();
            // Backslashes in the configured directory are swapped for the platform separator
            // before searching.
            skins = Directory.GetFiles(DirectoryStructure.SkinDirectory.Replace('\\', Path.DirectorySeparatorChar), "skn*.dll");
            lbSkins.Items.Clear();
            for (int i = 0; i < skins.Length; i++)
            {
                skinName = Path.GetFileName(skins[i]);
                // Example: "sknBlue.dll" becomes "Blue.dll" here and "Blue" on the next line, once
                // the four-character ".dll" is dropped.
                skinName = skinName.Substring(3);
                skinName = skinName.Substring(0, skinName.Length - 4);
                // The library named "sknResources.dll" matches the pattern but is not a selectable
                // skin, so it is filtered out.
                if (skinName != "Resources")
                    tempSkin.Add(skinName);
            }
            // The names are sorted with the default comparer, so the list box shows them in order
            // regardless of file-system order.
            tempSkin.Sort();
            for (int i = 0; i < tempSkin.Count; i++)
                lbSkins.Items.Add(tempSkin[i]);
        }
        /// <summary>
        /// Set user interface texts from the selected language
        /// </summary>
        private bool SetLanguage()
        {
            // Every lookup key is this prefix plus a suffix, for example "C-5-frmName" for the
            // window title.
            string lngKey = "C-5-";
            Languages MSG = new Languages();
            // A Status of 1 means the string table is usable; anything else leaves the designer
            // texts in place and reports failure.
            if (MSG.Status == 1)
            {
                this.Text = MSG.GetFromStringTable(lngKey + "frmName");
                menuFile.Text = MSG.GetFromStringTable(lngKey + "menuFile");
                menuExit.Text = MSG.GetFromStringTable(lngKey + "menuExit");
                menuHelp.Text = MSG.GetFromStringTable(lngKey + "menuHelp");
                menuAbout.Text = MSG.GetFromStringTable(lngKey + "menuAbout");
                menuHowTo.Text = MSG.GetFromStringTable(lngKey + "HowTo");
                menuLoad.Text = MSG.GetFromStringTable(lngKey + "menuLoad");
                butLoad.Text = MSG.GetFromStringTable(lngKey + "butLoad");
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Write the selected skin to the skin settings file
        /// </summary>
        private void LoadSkin()
        {
            // With nothing selected, nothing is written and the form stays open.
            if (txtSelectedSkin.Text == "") return;
            DataSet TempDataSet = new DataSet();
            String TableName = "Skin";
            object[] MyArray = new object[1];
            // Builds a one-table, one-column, one-row DataSet so that WriteXml produces the
            // settings file, for example holding "sknBlue" in SkinName.
            TempDataSet.Tables.Add(TableName);
            TempDataSet.Tables[TableName].Columns.Add("SkinName", System.Type.GetType("System.String"));
            DataRow Newdr = TempDataSet.Tables[TableName].NewRow();
            // The "skn" prefix removed in FillListBox is restored, so the stored value matches the
            // library file name without ".dll".
            MyArray[0] = "skn" + txtSelectedSkin.Text;
            Newdr.ItemArray = MyArray;
            TempDataSet.Tables[TableName].Rows.Add(Newdr);
            TempDataSet.WriteXml(DirectoryStructure.SkinFileLocation);
            // The form closes only after WriteXml has returned.
            this.Close();
        }
        #endregion
		#region Events
        /// <summary>
        /// Take the selected skin name and show its preview
        /// </summary>  
		private void lbSkins_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtSelectedSkin.Text = lbSkins.SelectedItem.ToString();
			// Rebuilds the library base name, for example "sknBlue", which is also the resource
			// namespace inside that library.
			string tempStr = "skn" + txtSelectedSkin.Text;
			try
			{
                // Loads SkinDirectory + "sknBlue.dll" and reads its "sknBlue.preview.gif" resource
                // stream into a new bitmap.
                pbPreview.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.LoadFrom(DirectoryStructure.SkinDirectory + tempStr + ".dll").GetManifestResourceStream(tempStr + ".preview.gif"));
			}
			catch(Exception)
			{
                // Any failure, such as a missing library or missing preview resource, shows a
                // localized message built around the library name, and the previous preview stays
                // visible.
                MessageBox.Show(Languages.GetMessage("C-08") + tempStr + Languages.GetMessage("C-09"), Languages.GetMessage("C-02"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
		}
        /// <summary>
        /// Print changes to file
        /// </summary>
        private void butLoad_Click(object sender, System.EventArgs e)
        {
            // The button and the Load menu item share LoadSkin, so both follow the same
            // empty-selection rule.
            LoadSkin();
        }
        /// <summary>
        /// Print changes to file
        /// </summary>
        private void menuLoad_Click(object sender, System.EventArgs e)
        {
            LoadSkin();
        }
        /// <summary>
        /// Close skin form
        /// </summary>
        private void menuExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Calc about
        /// </summary>
        private void menuAbout_Click(object sender, System.EventArgs e)
        {
            // Opens the about document through CustomProcess, using the location that
            // DirectoryStructure provides.
            CustomProcess.StartProcess(DirectoryStructure.AboutLocation());
        }
        /// <summary>
        /// How to calk work
        /// </summary>       
        private void menuHowTo_Click(object sender, System.EventArgs e)
        {
            CustomProcess.StartProcess(DirectoryStructure.CalcHelpLocation());
        }
		#endregion
    }
}
