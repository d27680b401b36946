/*
 * Lists the constants in a list view with check boxes and lets the user add, edit or delete them
 * through the ConstantsEdit dialog. The list is filled from a query with a hidden ID column,
 * located through IDColumn, which identifies the row for each edit, delete and tick save. The
 * ticks are written back to the Selected column when the form closes with the save box checked.
 * They are also written before each add, edit or delete, because those reload the list afterwards.
 */
namespace Calc
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using CustomListView;
	using System.Data.SqlServerCe;
	using System.Data;

	public class ConstantsSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chkSave;
		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.MenuItem menuAdd;
		private CustomListView custLV;
		/// <summary>
		/// Column headers in query order: name, value, then the hidden ID and Selected columns.
		/// </summary>
		private ArrayList arrColNames;
		/// <summary>
		/// Widths matching arrColNames; the ID and Selected columns get width 0 so they are hidden.
		/// </summary>
		private ArrayList arrColWidth;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuConstants;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuHowTo;
		/// <summary>
		/// Index of the ID subitem within a list item, set by FillLV when the list has items.
		/// </summary>
		private int IDColumn;

		public ConstantsSettings()
		{
			InitializeComponent();

			// The list is built and loaded before the captions are translated, and a failure in
			// either step asks the application to exit.
			if (!InitializeComponentsAdditional()) Application.Exit();
			else if (!SetLanguage()) Application.Exit();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkSave = new System.Windows.Forms.CheckBox();
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuConstants = new System.Windows.Forms.MenuItem();
			this.menuAdd = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuHowTo = new System.Windows.Forms.MenuItem();
			// 
			// chkSave
			// 
			this.chkSave.Checked = true;
			this.chkSave.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSave.Location = new System.Drawing.Point(8, 245);
			this.chkSave.Size = new System.Drawing.Size(224, 20);
			this.chkSave.Text = "Save state on exit?";
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.Add(this.menuFile);
			this.MainMenu.MenuItems.Add(this.menuConstants);
			this.MainMenu.MenuItems.Add(this.menuHelp);
			// 
			// menuFile
			// 
			this.menuFile.MenuItems.Add(this.menuExit);
			this.menuFile.Text = "File";
			// 
			// menuExit
			// 
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuConstants
			// 
			this.menuConstants.MenuItems.Add(this.menuAdd);
			this.menuConstants.MenuItems.Add(this.menuEdit);
			this.menuConstants.MenuItems.Add(this.menuDelete);
			this.menuConstants.Text = "Constants";
			// 
			// menuAdd
			// 
			this.menuAdd.Text = "Add";
			this.menuAdd.Click += new System.EventHandler(this.menuAdd_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Text = "Edit";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Text = "Delete";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.MenuItems.Add(this.menuAbout);
			this.menuHelp.MenuItems.Add(this.menuItem4);
			this.menuHelp.MenuItems.Add(this.menuHowTo);
			this.menuHelp.Text = "Help";
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// menuHowTo
			// 
			this.menuHowTo.Text = "How To ?";
			this.menuHowTo.Click += new System.EventHandler(this.menuHowTo_Click);
			// 
			// ConstantsSettings
			// 
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(234, 272);
			this.Controls.Add(this.chkSave);
			this.MaximizeBox = false;
			this.Menu = this.MainMenu;
			this.MinimizeBox = false;
			this.Text = "Constants settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ConstantsSettings_Closing);

		}
		#endregion

		private bool InitializeComponentsAdditional()
		{
			custLV = new CustomListView();

			Controls.Add(custLV);
			custLV.Location = new System.Drawing.Point(0,0);
			custLV.Size = new System.Drawing.Size(240, 245);
			custLV.CheckBoxes = true;
			
			//kolony za custlv
			arrColNames = new ArrayList();
			
			// Column headers reuse the edit form's "C-2-" captions; a Status other than 1 makes
			// the whole setup fail.
			string LangTable = "C-2-";
			Languages lang = new Languages();
			if (lang.Status == 1)
			{
				arrColNames.Add(lang.GetFromStringTable(LangTable + "lblName"));
				arrColNames.Add(lang.GetFromStringTable(LangTable + "lblValue"));
				arrColNames.Add("ID");
				arrColNames.Add("Selected");
			}
			else return false;

			arrColWidth = new ArrayList();
			arrColWidth.Add(70);
			arrColWidth.Add(130);
			arrColWidth.Add(0);
			arrColWidth.Add(0);
			
			FillLV();

			return true;
		}

		private void FillLV()
		{
			// Column order here must match arrColNames and arrColWidth; Selected is converted to
			// int.
			String SQL = "Select Name, Val, ID, convert(int, Selected) from constants ORDER BY Name";
			custLV.Fill(DirectoryStructure.DatabaseLocation, SQL, arrColNames, arrColWidth);
			if (custLV.Items.Count > 0)
			{
				// The first row is preselected so Edit and Delete have a target.
				custLV.Items[0].Selected = true;

				// If each of the four columns becomes a subitem, Count is 4 and IDColumn is 2, the
				// ID column.
				IDColumn = custLV.Items[custLV.SelectedIndices[0]].SubItems.Count - 2;
			}

		}

		/// <summary>
		/// Writes the ticks back in at most two statements. Example: IDs 3 and 8 ticked and 5 not
		/// ticked give SET Selected = 1 WHERE ID = 3 OR ID = 8, then = 0 WHERE ID = 5; an empty
		/// list runs nothing. The event arguments are not read, so the menu handlers pass null.
		/// </summary>
		private void ConstantsSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (chkSave.Checked)
			{
				string SQL = "UPDATE constants SET Selected ";
				string Where = "";

				string OR = "";

				string NotSQL = "";
				string OR2 = "";

				DBCal db = new DBCal(DirectoryStructure.DatabaseLocation);

				for (int i = 0; i < custLV.Items.Count; i ++)
				{
					if (custLV.Items[i].Checked)
					{
						Where = Where + OR + " ID = " + custLV.Items[i].SubItems[IDColumn].Text;
						OR = " OR ";
					}
					else
					{
						NotSQL = NotSQL + OR2 + " ID = " + custLV.Items[i].SubItems[IDColumn].Text;
						OR2 = " OR ";
					}
				}
				
				if (Where != "") db.ExecuteSQLCEQuery(SQL + " = 1 WHERE " + Where);
				if (NotSQL != "") db.ExecuteSQLCEQuery(SQL + " = 0 WHERE " + NotSQL);
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuEdit_Click(object sender, System.EventArgs e)
		{
			string Where = "";
			try
			{
				// If nothing is selected the index lookup throws, and editing falls back to the
				// first row; with an empty list there is nothing to edit.
				Where = "WHERE ID = " + custLV.Items[custLV.SelectedIndices[0]].SubItems[IDColumn].Text;
			}
			catch (Exception) 
			{
				if (custLV.Items.Count == 0) return;
				Where = "WHERE ID = " + custLV.Items[0].SubItems[IDColumn].Text;
			}

			// The list is reloaded below, so its ticks are saved first, as on close.
			ConstantsSettings_Closing(this, null);

			// Edit mode loads only the row with that ID.
			Form frm = new ConstantsEdit(Where, false);
			frm.ShowDialog();
			FillLV();
		}

		private void menuAdd_Click(object sender, System.EventArgs e)
		{
			// The edit form rejects empty names, so this clause usually matches no row and only
			// loads the table's columns for add mode.
			string Where = "WHERE Name = ''";

			ConstantsSettings_Closing(this, null);
			Form frm = new ConstantsEdit(Where, true);
			frm.ShowDialog();
			FillLV();
		}

		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			// The confirmation defaults to its second button, No.
			if (MessageBox.Show(Languages.GetMessage("C-05"), Languages.GetMessage("C-06"), 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				string SQL = "";
				try
				{
					// Without a selection the index lookup throws and the delete is abandoned.
					SQL = "DELETE FROM constants WHERE ID = " + custLV.Items[custLV.SelectedIndices[0]].SubItems[IDColumn].Text;
				}
				catch (Exception) 
				{return;}

				ConstantsSettings_Closing(this, null);
				SqlCeConnection conn = new SqlCeConnection(DirectoryStructure.DatabaseLocation);
			
				try 
				{
					conn.Open();
			
					SqlCeCommand cmd = new SqlCeCommand(SQL, conn);
					cmd.ExecuteNonQuery();
				}
				catch (SqlCeException ex) 
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					if (conn.State == ConnectionState.Open)
						conn.Close();
				}
				FillLV();
			}
		}

		/// <summary>
		/// Same lookup as the edit form's, under the "C-3-" prefix; returns false when Status is
		/// not 1.
		/// </summary>
		private bool SetLanguage()
		{
			string LangTable = "C-3-";

			Languages lang = new Languages();
			if (lang.Status == 1)
			{
				//Form name
				this.Text = lang.GetFromStringTable(LangTable + "frmName");
 
				//menu name
				menuFile.Text = lang.GetFromStringTable(LangTable + "menuFile");
				menuExit.Text = lang.GetFromStringTable(LangTable + "menuExit");

				menuHelp.Text = lang.GetFromStringTable(LangTable + "menuHelp");
				menuAbout.Text = lang.GetFromStringTable(LangTable + "menuAbout");
				menuHowTo.Text = lang.GetFromStringTable(LangTable + "HowTo");

				menuConstants.Text = lang.GetFromStringTable(LangTable + "menuConstants");
				menuAdd.Text = lang.GetFromStringTable(LangTable + "menuAdd");
				menuEdit.Text = lang.GetFromStringTable(LangTable + "menuEdit");
				menuDelete.Text = lang.GetFromStringTable(LangTable + "menuDelete");

				//other controls
				chkSave.Text = lang.GetFromStringTable(LangTable + "chkSave");
						
				return true;
			}
			else return false;
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			CustomProcess.StartProcess(DirectoryStructure.AboutLocation());
		}

		private void menuHowTo_Click(object sender, System.EventArgs e)
		{
			CustomProcess.StartProcess(DirectoryStructure.ConstantsHelpLocation());
		}


	}
}
