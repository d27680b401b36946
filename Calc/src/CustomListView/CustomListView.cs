/*
 * A details-mode ListView that fills itself from a SQL Server Compact query, or from a DataTable
 * or DataView assigned to DataSource. Fill loads the query into a DataSet, wraps the table in a
 * DataView carrying the current filter and sort, and assigns that view to DataSource, whose setter
 * calls RefreshList to rebuild the columns and rows. A click on a column header flips a shared
 * ascending/descending state, stores a sort string for that column and rebuilds the list. With
 * CheckBoxes on, each row's last column must hold an Int32, and a value of 1 ticks the item.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.Common;


namespace CustomListView
{
	/// <summary>
	/// Summary description for CustomListView.
	/// </summary>
	public class CustomListView : System.Windows.Forms.ListView
	{
		/// <summary>
		/// The DataSet and adapter are reused across Fill calls; the connection is replaced on each
		/// call.
		/// </summary>
		private DataSet ds;
		private SqlCeDataAdapter da;
		private SqlCeConnection conn;

		private object m_DataSource = null;
		private ArrayList m_arrColumnCaptions = null;
		private ArrayList m_arrColumnWidth = null;
		private string m_strDataFilter = string.Empty;
		private string m_strSort = string.Empty;
		/// <summary>
		/// The sort direction state: 0 for ascending and 1 for descending, as SetSortValue reads
		/// it.
		/// </summary>
		private int m_nCurrOrderState = 0;

		public CustomListView()
		{
			this.View = System.Windows.Forms.View.Details;
			this.FullRowSelect = true; 
			this.HeaderStyle = ColumnHeaderStyle.Clickable;

			this.ColumnClick += new ColumnClickEventHandler(ColumnClick_method);

			ds = new DataSet();
			da = new SqlCeDataAdapter();
			// Mono keeps a list view's selection only once its window has been made, and the
			// dialogs select an item before they are shown. A window made this early draws its
			// column captions blank, so it is let go again and made anew when shown.
			this.CreateHandle();
			this.DestroyHandle();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Datasource

		public object DataSource 
		{
			get {return m_DataSource;}
			// Assigning null stores null but skips the refresh, so the old items stay on screen.
			set 
			{
				m_DataSource = value;
				if(m_DataSource != null)
					AutoBind();
			}
		}

		public ArrayList arrColumnCaptions
		{
			get {return m_arrColumnCaptions; }
			set { m_arrColumnCaptions = value; }
		}

		public ArrayList arrColumnWidth
		{
			get { return m_arrColumnWidth; }
			set { m_arrColumnWidth = value; }
		}
		public string strDataFilter
		{
			get { return m_strDataFilter; }
			set { m_strDataFilter = value; }
		}

		public string strSort
		{
			get { return m_strSort; }
			set { m_strSort = value; }
		}

		public int nCurrOrderState
		{
			get { return m_nCurrOrderState; }
			set { m_nCurrOrderState = value; }
		}

		private void AutoBind() 
		{
			RefreshList(m_DataSource);
		}

		private void DataChanged() 
		{
			RefreshList(m_DataSource);
		}
	
		/// <summary>
		/// Matches only the exact DataTable or DataView type. Any other object leaves dt as an
		/// empty new table, so the list ends up with no columns and no items. The filter and sort
		/// are applied only to a DataView.
		/// </summary>
		public void RefreshList(object bmb) 
		{
			DataTable dt = new DataTable();
			DataView dv = new DataView();

			if(bmb.GetType() == typeof(DataTable))
				dt = (DataTable)bmb;
			else if(bmb.GetType() == typeof(DataView))
			{
				dv = (DataView)bmb;
				dv.RowFilter = this.strDataFilter;
				dv.Sort = this.strSort;
				dt = dv.Table;
			}

			int nCounter = 0;

			this.Columns.Clear();

			foreach(DataColumn dci in dt.Columns)
			{

				ColumnHeader ch = new ColumnHeader();
				try
				{
					// Captions and widths are taken by column index. A list shorter than the
					// columns makes the ArrayList indexer throw ArgumentOutOfRangeException, which
					// is shown and skipped, and the column is still added with any value already
					// set. Widths must be boxed ints, or the cast throws.
					if(m_arrColumnCaptions == null)
						ch.Text = dci.ColumnName; 
					else
						ch.Text = m_arrColumnCaptions[nCounter].ToString();

					if(arrColumnWidth == null)
						ch.Width = 100;
					else
						ch.Width = (int)m_arrColumnWidth[nCounter];
				}
				catch(ArgumentOutOfRangeException ex)
				{
					MessageBox.Show(ex.Message);
				}
				ch.TextAlign = HorizontalAlignment.Left;				
		
				// Int32 and Decimal columns are right-aligned; every other type stays
				// left-aligned.
				if (dci.DataType == typeof(System.Int32) || dci.DataType == typeof(System.Decimal))
					ch.TextAlign = HorizontalAlignment.Right;

				this.Columns.Add(ch);
				nCounter++;
			} // foreach


			this.Items.Clear();
			if(bmb.GetType() == typeof(DataTable))
			{
				for (int i = 0; i < dt.Rows.Count; i++) 
				{
					ListViewItem lvi = new ListViewItem();
					// The first column becomes the item text and the remaining columns its
					// subitems, in table order.
					lvi.Text = dt.Rows[i][0].ToString();
					for (int j = 1; j < dt.Columns.Count; j++)
						lvi.SubItems.Add(dt.Rows[i][j].ToString());
					this.Items.Add(lvi);

					// The tick is set after the item is added and needs an Int32 in the last
					// column; any other type makes the cast throw.
					if(this.CheckBoxes == true)
						if((int)dt.Rows[i][dt.Columns.Count-1] == 1)
							lvi.Checked = true;
				} // for

			} // if
			else if(bmb.GetType() == typeof(DataView))
			{
				for (int i = 0; i < dv.Count; i++) 
				{
					ListViewItem lvi = new ListViewItem();
					// Values are read by column name through the view, so rows come out in the
					// view's filtered and sorted order.
					lvi.Text = dv[i][dt.Columns[0].ColumnName].ToString();
					for (int j = 1; j < dt.Columns.Count; j++)
						lvi.SubItems.Add(dv[i][dt.Columns[j].ColumnName].ToString());
					this.Items.Add(lvi);
					if(this.CheckBoxes == true)
						if((int)dv[i][dt.Columns.Count-1] == 1)
							lvi.Checked = true;

				} // for
			} // if

		} // function RefreshList

		#endregion
		
		public void Fill(string strConnStr, string strStmt, ArrayList arrColNames, ArrayList arrColWidth)
		{
			string sConString = strConnStr;

			conn = new SqlCeConnection(sConString);
			SqlCeCommand objCommand = new SqlCeCommand(strStmt, conn);

			da.TableMappings.Clear();
			da.TableMappings.Add("tab1", "tab1");
			da.SelectCommand = objCommand;
			
			// Clears the tables and adds a fresh one on each call, so rows of an earlier query do
			// not carry over.
			ds.Tables.Clear();
			ds.Tables.Add("Table");

			try
			{
				da.Fill(ds.Tables["Table"]); 			
			}
			catch(SqlCeException ex)
			{
				MessageBox.Show(ex.Message);
				// After a failed query the captions and DataSource keep their old values, so the
				// list shows its previous content.
				return;
			}
			finally
			{
				if(conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
			}
			
			// Stored before DataSource is assigned, because that assignment runs RefreshList,
			// which reads them.
			arrColumnCaptions = arrColNames;
			arrColumnWidth = arrColWidth;

			DataView dv = new DataView(ds.Tables["Table"]);
			dv.RowFilter = this.strDataFilter;
			dv.Sort = this.strSort;

			DataSource = dv;
			
		} // function Fill

		/// <summary>
		/// Flips the state before building the sort string, so with the starting state 0 the first
		/// click sorts descending and the next one ascending. The state is shared by all columns,
		/// so clicking another column just continues the alternation.
		/// </summary>
		public void ColumnClick_method(object sender,	ColumnClickEventArgs  e)
		{
			this.SetSortValue((DataSource is DataView ? ((DataView)DataSource).Table : (DataTable)DataSource).Columns[e.Column].ColumnName,GetNextOrderState());
			this.RefreshList(DataSource);
		} // function

		/// <summary>
		/// Any order other than 0 or 1 leaves strSort unchanged; column "Name" with 0 gives "Name
		/// ASC ".
		/// </summary>
		public void SetSortValue(string strSortColumns, int nOrder)
		{
			switch(nOrder)
			{
				case 0: this.strSort = strSortColumns + c_strSortOrderAsc;break;
				case 1: this.strSort = strSortColumns + c_strSortOrderDesc;break;
			} //switch
		} // function SetSortValue

		private int GetNextOrderState()
		{
			switch(this.nCurrOrderState)
			{
				case 0: this.nCurrOrderState = 1;break;
				case 1: this.nCurrOrderState = 0;break;
			} //switch
			return this.nCurrOrderState;
		} // function GetNextOrderState



		#region Sorting Helper und Konstanten

		/// <summary>
		/// The surrounding spaces keep the direction apart from the column name and from any text
		/// that follows.
		/// </summary>
		private const string c_strSortOrderAsc = " ASC ";
		private const string c_strSortOrderDesc = " DESC "; 

		#endregion
	} // class
} // namespace
