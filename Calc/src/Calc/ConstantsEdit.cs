/*
 * Edits or adds one row of the constants table in a SQL Server CE database, chosen by the mode
 * passed to the constructor. Loading reads the rows matching the given WHERE clause into a
 * DataSet. In edit mode the fields are bound to that table, while in add mode a new ID is computed
 * and the fields start empty. Save is reached from both the button and the menu: it validates the
 * fields, then uses the mode and the captured ID to run an INSERT or an UPDATE built from the
 * field texts. Both Cancel paths just close the form.
 */
namespace Calc
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.SqlServerCe;
	using System.Data;
	using Microsoft.WindowsCE.Forms;

	public class ConstantsEdit : System.Windows.Forms.Form
	{
		private string Table = "constants";
		/// <summary>
		/// Key of the row being edited or added; it is captured from the hidden txtID at the end of
		/// loading and used by Save.
		/// </summary>
		private string ID = "";
		/// <summary>
		/// Full clause, including the WHERE keyword, that is appended to the load query, e.g.
		/// "WHERE ID = 5".
		/// </summary>
		private string WHERE = "";
		/// <summary>
		/// True means add mode (new ID, INSERT); false means edit mode (bound fields, UPDATE).
		/// </summary>
		private bool NEWROW = false;

		private SqlCeConnection conn;
		private SqlCeDataAdapter da;
		private DataSet ds;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.CheckBox chkSelected;
		private System.Windows.Forms.TextBox txtDescription;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox txtID;
		private System.Windows.Forms.TextBox txtMeasure;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDescr;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.Label lblMeasure;
		private System.Windows.Forms.MenuItem menuHowTo;
		private System.Windows.Forms.Button butCancel;

		public ConstantsEdit(string SQL_Where, bool NewRow)
		{
			WHERE = SQL_Where;
			NEWROW = NewRow;

			InitializeComponent();
			// SetLanguage returns false when the language table's Status is not 1, and the
			// application is then asked to exit.
			if (!SetLanguage()) Application.Exit();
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
			this.butSave = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblDescr = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.chkSelected = new System.Windows.Forms.CheckBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuHowTo = new System.Windows.Forms.MenuItem();
			this.txtID = new System.Windows.Forms.TextBox();
			this.lblMeasure = new System.Windows.Forms.Label();
			this.txtMeasure = new System.Windows.Forms.TextBox();
			// 
			// butSave
			// 
			this.butSave.Location = new System.Drawing.Point(8, 163);
			this.butSave.Text = "Save";
			this.butSave.Click += new System.EventHandler(this.butSave_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(152, 163);
			this.butCancel.Text = "Cancel";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(16, 16);
			this.txtName.MaxLength = 5;
			this.txtName.Size = new System.Drawing.Size(64, 22);
			this.txtName.Text = "";
			this.txtName.GotFocus += new System.EventHandler(this.txtName_GotFocus);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(16, 0);
			this.lblName.Size = new System.Drawing.Size(64, 16);
			this.lblName.Text = "Name";
			// 
			// lblDescr
			// 
			this.lblDescr.Location = new System.Drawing.Point(16, 80);
			this.lblDescr.Size = new System.Drawing.Size(208, 16);
			this.lblDescr.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(16, 96);
			this.txtDescription.MaxLength = 50;
			this.txtDescription.Multiline = true;
			this.txtDescription.Size = new System.Drawing.Size(208, 40);
			this.txtDescription.Text = "";
			this.txtDescription.GotFocus += new System.EventHandler(this.txtDescription_GotFocus);
			// 
			// lblValue
			// 
			this.lblValue.Location = new System.Drawing.Point(16, 40);
			this.lblValue.Size = new System.Drawing.Size(120, 16);
			this.lblValue.Text = "Value";
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(16, 56);
			this.txtValue.MaxLength = 20;
			this.txtValue.Size = new System.Drawing.Size(120, 22);
			this.txtValue.Text = "";
			this.txtValue.GotFocus += new System.EventHandler(this.txtValue_GotFocus);
			// 
			// chkSelected
			// 
			this.chkSelected.Location = new System.Drawing.Point(16, 136);
			this.chkSelected.Size = new System.Drawing.Size(200, 20);
			this.chkSelected.Text = "Show in the menu";
			// 
			// inputPanel1
			// 
			this.inputPanel1.Enabled = true;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuFile);
			this.mainMenu1.MenuItems.Add(this.menuHelp);
			// 
			// menuFile
			// 
			this.menuFile.MenuItems.Add(this.menuSave);
			this.menuFile.MenuItems.Add(this.menuCancel);
			this.menuFile.Text = "File";
			// 
			// menuSave
			// 
			this.menuSave.Text = "Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.MenuItems.Add(this.menuAbout);
			this.menuHelp.MenuItems.Add(this.menuItem3);
			this.menuHelp.MenuItems.Add(this.menuHowTo);
			this.menuHelp.Text = "Help";
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// menuHowTo
			// 
			this.menuHowTo.Text = "How To ?";
			this.menuHowTo.Click += new System.EventHandler(this.menuHowTo_Click);
			// 
			// txtID
			// 
			this.txtID.Location = new System.Drawing.Point(8, 248);
			this.txtID.MaxLength = 5;
			this.txtID.Size = new System.Drawing.Size(64, 22);
			this.txtID.Text = "";
			this.txtID.Visible = false;
			// 
			// lblMeasure
			// 
			this.lblMeasure.Location = new System.Drawing.Point(144, 40);
			this.lblMeasure.Size = new System.Drawing.Size(80, 16);
			this.lblMeasure.Text = "Measurement";
			// 
			// txtMeasure
			// 
			this.txtMeasure.Location = new System.Drawing.Point(144, 56);
			this.txtMeasure.MaxLength = 20;
			this.txtMeasure.Size = new System.Drawing.Size(80, 22);
			this.txtMeasure.Text = "";
			this.txtMeasure.GotFocus += new System.EventHandler(this.txtMeasure_GotFocus);
			// 
			// ConstantsEdit
			// 
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(234, 272);
			this.ControlBox = false;
			this.Controls.Add(this.lblMeasure);
			this.Controls.Add(this.txtMeasure);
			this.Controls.Add(this.txtID);
			this.Controls.Add(this.chkSelected);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.lblDescr);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butSave);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Constants edit";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ConstantsEdit_Closing);
			this.Load += new System.EventHandler(this.ConstantsEdit_Load);
		}
		#endregion

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ConstantsEdit_Load(object sender, System.EventArgs e)
		{
			string SQL = "";

			#region View constants
			conn = new SqlCeConnection(DirectoryStructure.DatabaseLocation);

			try 
			{
				conn.Open();


				SQL = "SELECT ID, Name, Description, Val, Measurement, Selected FROM " +
					Table + " " + WHERE;
  
				da = new SqlCeDataAdapter(SQL,conn);

				ds = new DataSet();

				ds.Tables.Add(Table);
				da.Fill(ds.Tables[Table]);

				if (NEWROW)
				{
					// The new ID is the current maximum plus one; on an empty table max(ID) is
					// NULL, which counts as 0, so the first ID is 1.
					SqlCeDataAdapter daID = new SqlCeDataAdapter("SELECT COALESCE(max(ID), 0) + 1 FROM " + Table, conn);

					// A separate table receives the single value of the ID query; its first cell
					// is the new ID.
					ds.Tables.Add("ID");
					daID.Fill(ds.Tables["ID"]);

					txtID.Text = ds.Tables["ID"].Rows[0].ItemArray[0].ToString();
					ds.Tables[Table].Rows.Add(ds.Tables[Table].NewRow());
				}
				

				if (!NEWROW)
				{
					// Bound controls show the table's current row, which is the first one loaded.
					// Save later reads the values back from these controls, not from the DataSet.
					txtName.DataBindings.Add("Text", ds.Tables[Table], "Name");
					txtDescription.DataBindings.Add("Text", ds.Tables[Table], "Description");
					txtValue.DataBindings.Add("Text", ds.Tables[Table], "Val");
					txtMeasure.DataBindings.Add("Text", ds.Tables[Table], "Measurement");
					
					chkSelected.DataBindings.Add("Checked", ds.Tables[Table], "Selected");

					txtID.DataBindings.Add("Text", ds.Tables[Table], "ID");
				}

				// In edit mode this is the bound row's ID; in add mode it is the computed value,
				// e.g. 8 when the highest ID is 7.
				ID = txtID.Text;

				inputPanel1.Enabled = true;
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
			#endregion
		}

		private void butSave_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void txtName_GotFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void txtValue_GotFocus(object sender, System.EventArgs e)
		{
			try 
			{
				inputPanel1.Enabled = true;
			}
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void txtDescription_GotFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void txtMeasure_GotFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void ConstantsEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Turns the input panel off so it does not stay up after the form closes.
			inputPanel1.Enabled = false;
		}

		/// <summary>
		/// Checks the name, then the value, and stops at the first failure. The failing box is
		/// tinted aqua, a warning is shown, the box gets focus and false is returned; a box that
		/// passes is reset to white.
		/// </summary>
		private bool Validate()
		{
			//name
			if (txtName.Text == "")
			{
				txtName.BackColor = Color.Aqua;
				MessageBox.Show(Languages.GetMessage("C-15"), Languages.GetMessage("C-04"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				txtName.Focus();
				return false;
			}
			else
			{
				txtName.BackColor = Color.White;
			}

			try 
			{
				// The parsed value is discarded; once the text parses with the
				// ProbaSQL.Globals.NFI format, it is stored as typed.
				double.Parse(txtValue.Text, ProbaSQL.Globals.NFI);

				txtValue.BackColor = Color.White;
			}
			catch (Exception) 
			{
				txtValue.BackColor = Color.Aqua;
				MessageBox.Show(Languages.GetMessage("C-16"), Languages.GetMessage("C-04"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				txtValue.Focus();
				return false;
			}

			return true;
		}

		private void Save()
		{
			// Holds the Selected flag, 0 or 1, until it is spliced into the statement; after that
			// the same variable holds the full SQL.
			string SQL = "0";
			if (!Validate())
			{
				conn.Close();
				return;
			}

			conn = new SqlCeConnection(DirectoryStructure.DatabaseLocation);

			// Quotes are removed because these texts go inside quoted SQL literals; txtValue has
			// already had to parse as a number.
			txtDescription.Text = txtDescription.Text.Replace("'", "");
			txtName.Text = txtName.Text.Replace("'", "");
			txtMeasure.Text = txtMeasure.Text.Replace("'", "");

			try 
			{
				conn.Open();
						
				if (chkSelected.Checked) SQL = "1";

				if (NEWROW)
				{
					// Example: ID 8, name g, an empty description, value 9.81, measurement m/s2
					// and the box ticked give VALUES (8, 'g', '', '9.81', 'm/s2', 1).
					SQL = "INSERT INTO " + Table + "(ID, Name, Description, Val, Measurement, Selected) VALUES (" + 
						ID +", '" + 
						txtName.Text +"', '" +
						txtDescription.Text + "', '" + 
						txtValue.Text + "', '" +
						txtMeasure.Text + "', " +
						SQL + ")";

					da.InsertCommand = new SqlCeCommand(SQL, conn);
					da.InsertCommand.ExecuteNonQuery();
				}
				else
				{
					SQL = "UPDATE " + Table + " SET Name = '" + txtName.Text +
						"', Description = '" + txtDescription.Text + 
						"', Val = '" + txtValue.Text + 
						"', Measurement = '" + txtMeasure.Text +
						"', Selected = " + SQL +
						" WHERE ID = '" + ID + "'";

					da.UpdateCommand = new SqlCeCommand(SQL, conn);
					da.UpdateCommand.ExecuteNonQuery();
				}

				// Reached only if the statement ran; a SqlCeException instead shows its message
				// and leaves the form open.
				this.Close();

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
		}

		/// <summary>
		/// Looks up each caption under the "C-2-" prefix plus a control key. When Status is not 1
		/// it returns false and leaves the designer captions in place.
		/// </summary>
		private bool SetLanguage()
		{
			string LangTable = "C-2-";

			Languages lang = new Languages();
			if (lang.Status == 1)
			{
				//Form name
				this.Text = lang.GetFromStringTable(LangTable + "frmName");
 
				//menu name
				menuFile.Text = lang.GetFromStringTable(LangTable + "menuFile");
				menuSave.Text = lang.GetFromStringTable(LangTable + "menuSave");
				menuCancel.Text = lang.GetFromStringTable(LangTable + "menuCancel");

				menuHelp.Text = lang.GetFromStringTable(LangTable + "menuHelp");
				menuAbout.Text = lang.GetFromStringTable(LangTable + "menuAbout");
				menuHowTo.Text = lang.GetFromStringTable(LangTable + "HowTo");


				//other controls
				butSave.Text = lang.GetFromStringTable(LangTable + "butSave");
				butCancel.Text = lang.GetFromStringTable(LangTable + "butCancel");
				lblName.Text = lang.GetFromStringTable(LangTable + "lblName");
				lblValue.Text = lang.GetFromStringTable(LangTable + "lblValue");
				lblMeasure.Text = lang.GetFromStringTable(LangTable + "lblMeasure");
				lblDescr.Text = lang.GetFromStringTable(LangTable + "lblDescr");
				chkSelected.Text = lang.GetFromStringTable(LangTable + "chkSelected");
						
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
