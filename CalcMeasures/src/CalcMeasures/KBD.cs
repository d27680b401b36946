/*
 * A gray on-screen numeric keypad panel whose digit, decimal-point and backspace image buttons
 * edit the text of whatever TextBox txtBoxRef holds. InitializeComponent creates and positions the
 * buttons in a three-column grid and routes every digit and the point button to btn_Click and
 * backspace to btnbs_Click. The panel keeps no text of its own. Until a caller assigns txtBoxRef,
 * the keys edit a TextBox created in InitializeComponent that is never added to the panel.
 */
using System;
using System.Windows.Forms;
using IFD_ImageButton;

namespace CalcMeasures
{
	/// <summary>
	/// Summary description for KBD.
	/// </summary>
	public class KBD : Panel
	{
		#region Controls
		private ImageButton but0;
		private ImageButton but9;
		private ImageButton but8;
		private ImageButton but7;
		private ImageButton but6;
		private ImageButton but5;
		private ImageButton but4;
		private ImageButton but3;
		private ImageButton but2;
		private ImageButton but1;
		private ImageButton butBack;
		private ImageButton butP;
		#endregion
		#region Private Members
		/// <summary>
		/// btn_Click and btnbs_Click skip their edits when this is null.
		/// </summary>
		public TextBox m_txtBoxRef = null;
		#endregion

		#region Constructor
	
		public KBD()
		{
			InitializeComponent();
			// Raising each button after InitializeComponent puts it on top of the panel's z-order.
			this.but0.BringToFront();
			this.but1.BringToFront();
			this.but2.BringToFront();
			this.but3.BringToFront();
			this.but4.BringToFront();
			this.but5.BringToFront();
			this.but6.BringToFront();
			this.but7.BringToFront();
			this.but8.BringToFront();
			this.but9.BringToFront();
			this.butBack.BringToFront();
			this.butP.BringToFront();
		}
		#endregion
	
		#region Public Properties
		//  Public property accessor to modify the Textbox instance.
		public TextBox txtBoxRef 
		{
			get{return m_txtBoxRef;}
			set{m_txtBoxRef = value;}
		}
		#endregion

		#region Public Members
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#endregion

		#region Private Members
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(System.Windows.Forms.Control));
			this.but0 = new IFD_ImageButton.ImageButton();
			this.but9 = new IFD_ImageButton.ImageButton();
			this.but8 = new IFD_ImageButton.ImageButton();
			this.but7 = new IFD_ImageButton.ImageButton();
			this.but6 = new IFD_ImageButton.ImageButton();
			this.but5 = new IFD_ImageButton.ImageButton();
			this.but4 = new IFD_ImageButton.ImageButton();
			this.but3 = new IFD_ImageButton.ImageButton();
			this.but2 = new IFD_ImageButton.ImageButton();
			this.but1 = new IFD_ImageButton.ImageButton();
			this.butBack = new IFD_ImageButton.ImageButton();
			this.butP = new IFD_ImageButton.ImageButton();
			this.txtBoxRef = new System.Windows.Forms.TextBox();
			// 
			// but0
			// 
			this.but0.Action = 0;
			this.but0.AssemblyName = "ConvRes.dll";
			this.but0.ImagePath = "0.gif";
			this.but0.Location = new System.Drawing.Point(27, 58);
			this.but0.NamespaceName = "ConvRes";
			this.but0.Size = new System.Drawing.Size(25, 15);
			this.but0.Type = 0;
			this.but0.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but9
			// 
			this.but9.Action = 9;
			this.but9.AssemblyName = "ConvRes.dll";
			this.but9.ImagePath = "9.gif";
			this.but9.Location = new System.Drawing.Point(54, 1);
			this.but9.NamespaceName = "ConvRes";
			this.but9.Size = new System.Drawing.Size(25, 15);
			this.but9.Type = 0;
			this.but9.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but8
			// 
			this.but8.Action = 8;
			this.but8.AssemblyName = "ConvRes.dll";
			this.but8.ImagePath = "8.gif";
			this.but8.Location = new System.Drawing.Point(27, 1);
			this.but8.NamespaceName = "ConvRes";
			this.but8.Size = new System.Drawing.Size(25, 15);
			this.but8.Type = 0;
			this.but8.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but7
			// 
			this.but7.Action = 7;
			this.but7.AssemblyName = "ConvRes.dll";
			this.but7.ImagePath = "7.gif";
			this.but7.Location = new System.Drawing.Point(0, 1);
			this.but7.NamespaceName = "ConvRes";
			this.but7.Size = new System.Drawing.Size(25, 15);
			this.but7.Type = 0;
			this.but7.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but6
			// 
			this.but6.Action = 6;
			this.but6.AssemblyName = "ConvRes.dll";
			this.but6.ImagePath = "6.gif";
			this.but6.Location = new System.Drawing.Point(54, 20);
			this.but6.NamespaceName = "ConvRes";
			this.but6.Size = new System.Drawing.Size(25, 15);
			this.but6.Type = 0;
			this.but6.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but5
			// 
			this.but5.Action = 5;
			this.but5.AssemblyName = "ConvRes.dll";
			this.but5.ImagePath = "5.gif";
			this.but5.Location = new System.Drawing.Point(27, 20);
			this.but5.NamespaceName = "ConvRes";
			this.but5.Size = new System.Drawing.Size(25, 15);
			this.but5.Type = 0;
			this.but5.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but4
			// 
			this.but4.Action = 4;
			this.but4.AssemblyName = "ConvRes.dll";
			this.but4.ImagePath = "4.gif";
			this.but4.Location = new System.Drawing.Point(0, 20);
			this.but4.NamespaceName = "ConvRes";
			this.but4.Size = new System.Drawing.Size(25, 15);
			this.but4.Type = 0;
			this.but4.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but3
			// 
			this.but3.Action = 3;
			this.but3.AssemblyName = "ConvRes.dll";
			this.but3.ImagePath = "3.gif";
			this.but3.Location = new System.Drawing.Point(54, 39);
			this.but3.NamespaceName = "ConvRes";
			this.but3.Size = new System.Drawing.Size(25, 15);
			this.but3.Type = 0;
			this.but3.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but2
			// 
			this.but2.Action = 2;
			this.but2.AssemblyName = "ConvRes.dll";
			this.but2.ImagePath = "2.gif";
			this.but2.Location = new System.Drawing.Point(27, 39);
			this.but2.NamespaceName = "ConvRes";
			this.but2.Size = new System.Drawing.Size(25, 15);
			this.but2.Type = 0;
			this.but2.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// but1
			// 
			this.but1.Action = 1;
			this.but1.AssemblyName = "ConvRes.dll";
			this.but1.ImagePath = "1.gif";
			this.but1.Location = new System.Drawing.Point(0, 39);
			this.but1.NamespaceName = "ConvRes";
			this.but1.Size = new System.Drawing.Size(25, 15);
			this.but1.Type = 0;
			this.but1.CustomClick += new ImageButtonEventHandler(this.btn_Click);
			// 
			// KBD
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.but0,
																		  this.but9,
																		  this.but8,
																		  this.but7,
																		  this.but6,
																		  this.but5,
																		  this.but4,
																		  this.but3,
																		  this.but2,
																		  this.but1,
																		  this.butBack,
																		  this.butP});
			this.Width = 100;
			this.Height = 71;
			this.BackColor = System.Drawing.Color.Gray;
			// 
			// butBack
			// 
			this.butBack.Action = 12;
			this.butBack.AssemblyName = "ConvRes.dll";
			this.butBack.ImagePath = "back.gif";
			this.butBack.Location = new System.Drawing.Point(54, 58);
			this.butBack.NamespaceName = "ConvRes";
			this.butBack.Size = new System.Drawing.Size(25, 15);
			this.butBack.Type = -1;
			this.butBack.CustomClick += new ImageButtonEventHandler(this.btnbs_Click);
			// 
			// butP
			// 
			this.butP.Action = 11;
			this.butP.AssemblyName = "ConvRes.dll";
			this.butP.ImagePath = "p.gif";
			this.butP.Location = new System.Drawing.Point(0, 58);
			this.butP.NamespaceName = "ConvRes";
			this.butP.Size = new System.Drawing.Size(25, 15);
			this.butP.Type = -1;
			this.butP.CustomClick += new ImageButtonEventHandler(this.btn_Click);
		}

		
		private void btn_Click(object sender,System.EventArgs e)
		{	
			string InputData	=	string.Empty;
			
			if(m_txtBoxRef != null)
			{
				// this line is added to remove the cursor from the form
				((ImageButton) sender).Focus();
				// Action values 0 to 9 produce that digit. Action 11 produces a point only if the
				// text has none yet, so "3.1" stays unchanged. No button on this panel is created
				// with action 13 or 14.
				switch(((IFD_ImageButton.ImageButton) sender).Action)
				{
					case 1: InputData = "1"; break;
					case 2: InputData = "2"; break;
					case 3: InputData = "3"; break;
					case 4: InputData = "4"; break;
					case 5: InputData = "5"; break;
					case 6: InputData = "6"; break;
					case 7: InputData = "7"; break;
					case 8: InputData = "8"; break;
					case 9: InputData = "9"; break;
					case 0: InputData = "0"; break;
					case 11: if(!IsDots()) InputData ="."; break;
					case 13: plusMinus();break;
					case 14: InputData ="pi()";break;
				}
			
				// InputData stays empty for unmatched actions and for 13, whose sign change has
				// already edited the text, so the append then adds nothing.
				if (((ImageButton) sender).Text != "-")
					m_txtBoxRef.Text += InputData;
			}
		}

		private bool IsDots()
		{
			if(m_txtBoxRef != null)
			{
				return (m_txtBoxRef.Text.IndexOf('.') == -1) ? false : true;
			}
			else
				return false;
		}

		private void btnbs_Click(object sender,System.EventArgs e)
		{
			// this line is added to remove the cursor from the form
			((ImageButton) sender).Focus();
			// Removes only the last character, so "12." becomes "12". An empty text is left as it
			// is.
			if(m_txtBoxRef != null && m_txtBoxRef.Text.Length > 0)
				m_txtBoxRef.Text = m_txtBoxRef.Text.Substring(0,m_txtBoxRef.Text.Length - 1);
		}

		private void plusMinus()
		{
			// Reads the first character, so it expects a non-empty text. A leading minus leads to
			// Replace, which removes every '-'. Otherwise one '-' is inserted at the front, so "5"
			// becomes "-5".
			if(m_txtBoxRef.Text.Substring(0,1) == "-")
				m_txtBoxRef.Text = m_txtBoxRef.Text.Replace("-","");
			else 
				if(m_txtBoxRef.Text.Substring(0,1) != "-")
				m_txtBoxRef.Text = m_txtBoxRef.Text.Insert(0,"-");
		}

		#endregion

	}
}
