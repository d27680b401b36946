using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;

namespace CalcMeasures
{
	/// <summary>
	/// The converter's main window: the entry field that the keypad writes into, the scroll label
	/// that shows the entry, one topic button a topic of measures.sdf, and the menu.
	/// </summary>
	public class GalsaLio : Form
	{
		private reg_test.zennodor_reg register;
		private System.Windows.Forms.TextBox txtEntry;
		private scrollNew.ScrollLabel scrollEntry;
		private KBD kbd;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuLanguages;
		private System.Windows.Forms.MenuItem menuExit;
		private int currentTopic = 0;

		/// <summary>
		/// The window is titled and translated before the registry object is made, and the trial
		/// check itself waits for Load.
		/// </summary>
		public GalsaLio()
		{
			InitializeComponent();
			InitializeTopics();
			ChangeLanguage();
			register = new reg_test.zennodor_reg("GalsaLio", "BN1", "CV1");
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.txtEntry = new System.Windows.Forms.TextBox();
			this.scrollEntry = new scrollNew.ScrollLabel("", 4, 30);
			this.kbd = new KBD();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuLanguages = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			// 
			// txtEntry
			// 
			this.txtEntry.Location = new System.Drawing.Point(4, 4);
			this.txtEntry.Size = new System.Drawing.Size(232, 22);
			this.txtEntry.Text = "";
			this.txtEntry.TextChanged += new System.EventHandler(this.txtEntry_TextChanged);
			// 
			// scrollEntry
			// 
			this.scrollEntry.Size = new System.Drawing.Size(200, 17);
			// 
			// kbd
			// 
			this.kbd.Location = new System.Drawing.Point(70, 180);
			this.kbd.txtBoxRef = this.txtEntry;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuFile);
			// 
			// menuFile
			// 
			this.menuFile.MenuItems.Add(this.menuItem4);
			this.menuFile.MenuItems.Add(this.menuLanguages);
			this.menuFile.MenuItems.Add(this.menuExit);
			this.menuFile.Text = "File";
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Settings";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuLanguages
			// 
			this.menuLanguages.Text = "Languages";
			this.menuLanguages.Click += new System.EventHandler(this.menuLanguages_Click);
			// 
			// menuExit
			// 
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// GalsaLio
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtEntry);
			this.Controls.Add(this.scrollEntry);
			this.Controls.Add(this.kbd);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Unit Converter";
			this.Load += new System.EventHandler(this.GalsaLio_Load);
		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new GalsaLio());
		}

		/// <summary>
		/// One button a topic of measures_details, in topic order; the first is the current topic.
		/// </summary>
		private void InitializeTopics()
		{
			string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			SqlCeConnection conn = new SqlCeConnection(@"Data Source = " + DirPath + @"\measures.sdf");
			SqlCeCommand cmd = new SqlCeCommand("SELECT DISTINCT itopic FROM measures_details ORDER BY itopic", conn);
			try
			{
				conn.Open();
				SqlCeDataReader r = cmd.ExecuteReader();
				for (int i = 0; r.Read(); i++)
				{
					TopicButton topic = new TopicButton();
					// The cast requires itopic to be an int column.
					topic.iNum = (int)r.GetValue(0);
					topic.ImagePath = "topic" + topic.iNum + ".gif";
					// Four buttons a row on a 52 px pitch, which is a 48 px button plus a 4 px
					// gap, starting at y 56. For example, i = 5 lands at column 1, row 1, which is
					// (56, 108).
					topic.Location = new System.Drawing.Point(4 + 52 * (i % 4), 56 + 52 * (i / 4));
					topic.Size = new System.Drawing.Size(48, 48);
					topic.SizeMode = PictureBoxSizeMode.StretchImage;
					topic.Click += new System.EventHandler(this.topic_Click);
					this.Controls.Add(topic);
					// The first topic is selected so that currentTopic names a real topic. If the
					// table is empty, currentTopic stays 0.
					if (i == 0) SelectTopic(topic);
				}
			}
			catch (SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				// The connection is closed on failure as well. Only SqlCeException is caught.
				if (conn.State == ConnectionState.Open)
					conn.Close();
			}
		}

		private void SelectTopic(TopicButton topic)
		{
			// Clears every border so that exactly one topic shows the 3D border.
			foreach (Control c in this.Controls)
				if (c is TopicButton) ((TopicButton)c).BorderStyle = BorderStyle.None;
			topic.BorderStyle = BorderStyle.Fixed3D;
			currentTopic = topic.iNum;
		}

		private void topic_Click(object sender, System.EventArgs e)
		{
			SelectTopic((TopicButton)sender);
		}

		private void txtEntry_TextChanged(object sender, System.EventArgs e)
		{
			scrollEntry.FullText = txtEntry.Text;
		}

		private void GalsaLio_Load(object sender, System.EventArgs e)
		{
			// Whether the program keeps running is decided inside progResgister, which calls
			// Application.Exit when the licence check fails.
			register.progResgister();
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// Settings opens on the topic currently selected.
			Form settings = new Settings(currentTopic);
			settings.ShowDialog();
		}

		private void menuLanguages_Click(object sender, System.EventArgs e)
		{
			Form lang = new Lang(LanguageDirectory());
			lang.ShowDialog();
			// Reapplies the texts in case the Lang dialog changed the language.
			ChangeLanguage();
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The suite's Languages folder, beside the program's folder.
		/// </summary>
		private string LanguageDirectory()
		{
			string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			return System.IO.Path.GetDirectoryName(DirPath) + @"\Languages\";
		}

		private void ChangeLanguage()
		{
			string LocationLangDLL = LanguageDirectory();
			this.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-frmName");
			this.menuFile.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-menuFile");
			this.menuItem4.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-menuItem4");
			this.menuLanguages.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-menuLanguages");
			this.menuExit.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-menuExit");
		}
	}
}
