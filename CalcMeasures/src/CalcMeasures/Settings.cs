/*
 * A per-topic settings dialog. It lists the measures of one topic from measures.sdf with check
 * boxes, plus a save-on-exit option, and passes both to the database helper when the form closes.
 * Captions and column headers are translated first, because the list view takes its header texts
 * from them when it is built. The database is measures.sdf next to the executable, whereas the
 * language folder is in the parent directory. Closing is cancelled with an error message when the
 * update returns a value above 9.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


namespace CalcMeasures
{
    public class Settings : Form
	{
        private CheckBox chbSave;
        private CustomListView.CustomListView custLV;
        private Calc.DBCal DBCE;
        private string ColName;
        private string ColAbbrev;
        private string ColView;
        private string message1;
        private string caption1;
        /// <summary>
        /// Topic id used to filter the measures_details rows shown in the list.
        /// </summary>
        private int m_iTopic = 0;
		
		public Settings(int iTopic)
		{
            m_iTopic = iTopic;
			InitializeComponent();
			// Must run before InitListView, which reads ColName, ColAbbrev and ColView as its
			// header texts.
			ChangeLanguage();
            InitListView();
            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string CEDBConnection = @"Data Source = " + DirPath + @"\measures.sdf";
            DBCE = new Calc.DBCal(CEDBConnection);
		}
		

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
            this.chbSave = new System.Windows.Forms.CheckBox();
            // 
            // chbSave
            // 
            this.chbSave.Location = new System.Drawing.Point(4, 248);
            this.chbSave.Size = new System.Drawing.Size(194, 20);
            this.chbSave.Text = "Save state on exit?";
            // 
            // Settings
            // 
            this.ClientSize = new System.Drawing.Size(234, 295);
            this.Controls.Add(this.chbSave);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Settings";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Settings_Closing);
            this.Load += new System.EventHandler(this.Settings_Load);
		}

        /// <summary>
        /// Builds the list view in code rather than in InitializeComponent. The three widths pair
        /// with the three selected columns, and the zero width hides iview even though it is still
        /// loaded.
        /// </summary>
        private void InitListView()
        {
            this.custLV = new CustomListView.CustomListView();

            this.Controls.Add(this.custLV);

            this.custLV.Location = new Point(0, 0);
            this.custLV.Size = new System.Drawing.Size(240, 200);
            this.custLV.CheckBoxes = true;
            System.Collections.ArrayList tblNames = new ArrayList();
            tblNames.Add(ColName);
            tblNames.Add(ColAbbrev);
            tblNames.Add(ColView);

            System.Collections.ArrayList tblWidths = new ArrayList();
            tblWidths.Add(160);
            tblWidths.Add(78);
            tblWidths.Add(0);

            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string CEDBConnection = @"Data Source = " + DirPath + @"\measures.sdf";

            // The topic number is concatenated into the SQL text, so topic 3 gives "where itopic =
            // 3".
            this.custLV.Fill(CEDBConnection, "select cmeasure_name, cmeasure_code, iview from measures_details where  itopic = " + this.m_iTopic.ToString(), tblNames, tblWidths);
        }

        private void Settings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // UpdateViewStatus receives the list view and the state of the save box. A result
            // greater than 9 shows the translated error and keeps the dialog open, while any other
            // value lets it close.
            if (this.DBCE.UpdateViewStatus(this.custLV, this.chbSave.Checked) > 9)
            {
                MessageBox.Show(this.message1, this.caption1, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
            }
        }
        private void Settings_Load(object sender, System.EventArgs e)
        {
            // The box is checked only when exactly one measures_sys row has isave = 1. Zero rows
            // or several rows leave it unchecked.
            if (this.DBCE.GetCountFromTable("measures_sys", "isave = 1") == 1) this.chbSave.Checked = true;
        }

        /// <summary>
        /// Keys come from tables with other module prefixes (M-1-, M-2-, M-3-), and none uses a
        /// Settings-specific prefix.
        /// </summary>
        private void ChangeLanguage()
        {
            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            DirPath = System.IO.Path.GetDirectoryName(DirPath);
            string LocationLangDLL = DirPath + @"\Languages\";

            this.chbSave.Text = Languages.GetFromStringTable(LocationLangDLL, "M-3-chbSave");
            this.Text = Languages.GetFromStringTable(LocationLangDLL, "M-1-menuItem4");
            this.ColName = Languages.GetFromStringTable(LocationLangDLL, "M-2-dataGridTextBoxColumn1");
            this.ColAbbrev = Languages.GetFromStringTable(LocationLangDLL, "M-2-labAbbreviation");
            this.ColView = Languages.GetFromStringTable(LocationLangDLL, "M-3-View");
            this.message1 = Languages.GetFromStringTable(LocationLangDLL, "M-1-mBoxText1");
            this.caption1 = Languages.GetFromStringTable(LocationLangDLL, "M-1-mBoxWarning");

        }

	}
}
