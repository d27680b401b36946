/*
 * Plots up to five typed formulas on a 240-by-240 pixel view inside a compact-framework Windows
 * Forms window, with overlay panels for entering a function, setting the scale, changing settings,
 * viewing or editing plotted functions and listing intersections. The visible window lives in
 * shared fields: the bounds, world units per pixel (step), pixels per unit (stepBack) and the
 * pixel position of the origin. initPolygon derives all of them from four bounds and a grid step.
 * New scales from the scale panel or a dragged zoom box are recorded in a Back history object,
 * which the back and forward buttons walk through. Stored Graph objects are resynced to the view
 * through initValuesNew, either at once or on the next Paint through the undo, zoom and
 * ToBeRecalculated flags. On Load, interface texts come from a Languages string table and the
 * math-function list from the SQL Server CE file graph.sdf next to the executable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms; 
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Reflection;
using ProbaSQL;

namespace CalcGraph
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class GarneBex : System.Windows.Forms.Form
	{  //objekt CultureInfo is added in project with name ci
        CultureInfo ci;
        private reg_test.zennodor_reg register;
        private System.Windows.Forms.TextBox textBox1;

		//strings for messageboxes
		private string mBoxWarning = "Warning";
		private string mBoxMessage = "Message";
		private string mBoxError = "Error";
		//strings for colors
		private string Red = "Red";
		private string Green = "Green";
		private string Blue = "Blue";
		private string Yellow = "Yellow";
		private string Orange = "Orange";
		private string White = "White";
		private string Black = "Black";
		private string Gray = "Gray";
		private string DarkGray = "Dark Gray";
		private string LightGray = "Light Gray";
		//strings for messageboxes---------------------------
		private string mbText1 = "The maximum number of functions to be drawn is: ";
		private string mbText2 = "The Input Formula is incorrect.";
		private string mbText3 = "Grid step value is incorrect.";
		private string mbText4 = "You can not zoom more";
		private string mbText5 = "The minimal grid distance can not be ";
		private string mbText5_1 = ", so it is automaticlly changed to the minimal distance possible: ";
		private string mbText6 = "Dynamic Grid Step might not have been initialized";
		private string mbText7 = "The Edited Function is incorrect: ";
		private string mbText8 = "Select Graphic to change color";
		private string mbText9 = "Select Grafic to edit.";
		private string mbText10 = "Choose different Grafics.";
		private string mbText11 = "The scale exceeds 2000. Set a smaller scale.";
        

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labMasY;
		private System.Windows.Forms.Label labMasX;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label labMouse;
		private System.Windows.Forms.Button butDraw;
		private System.Windows.Forms.Button butClear;
		private System.Windows.Forms.Button butMastab;
		private System.Windows.Forms.RadioButton rbFunkX;
		private System.Windows.Forms.RadioButton rbFunkY;
		private bool RBfunkYFlag = true;
		private System.Windows.Forms.Label labFunk;
		private System.Windows.Forms.CheckBox chBoxMastab;
		private System.Windows.Forms.Label labFXY;
		private System.Windows.Forms.ComboBox cbColors;
		private System.Windows.Forms.Label labColFunc;
		private System.Windows.Forms.Button butSet;
		private System.Windows.Forms.Panel panSet;
		private System.Windows.Forms.ComboBox cbBackColor;
		private System.Windows.Forms.ComboBox cbGridColor;
		private System.Windows.Forms.Label labBacColor;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.CheckBox chBoxGridOnOff;
		private System.Windows.Forms.Button butSetOK;
		private System.Windows.Forms.Button butSetCancel;
		private System.Windows.Forms.Button butDefolt;
		private System.Windows.Forms.Button butSetDefolt;
		private MenuItem miFunc;
		private MenuItem miSetFunction;
		private MenuItem miSetScale;
		private MenuItem miSettings;
		private MenuItem miView;
		private System.Windows.Forms.Panel PanViewFunc;
		private OpenNETCF.Windows.Forms.ListBoxEx listBoxFunction;
		private Button butViewCancel;
		private Label labPanIntecY1;
		private Label labPanIntecY2;
		private Panel panIntersec;
		private MenuItem miIntersec;
		private ComboBox cbPIntecY2;
		private ComboBox cbPIntecY1;
		private Button butPanIntecOK;
		private Button butPanIntecCancel;
		private ListBox lbPanIntec;
		private Timer timerZoom;
		private Button butZoom1;
		private ButtonEx butZoom;
		private Button butViewClear;
		private Panel panFunction;
		private Button butFuncCancel;
		private TextBox tbFunction;
		private Button button1;
		private Label labMathFunc;
		private ComboBox cbMathFunc;
		private Button butFuncOK;
		private Label AccuracyLab;
		private NumericUpDown spinAccuracy;
		private TextBox tbGridStep;
		private Label labGridStep;
		private TextBox tbDinamicGridStep;
		private Label labDinamicStepGrid;
		private CheckBox chboxDinGrid;
		private ComboBox cbViewPanColor;
		private Label labViewPanColor;
		private TextBox tbEditFunc;
		private Label labPViewEditFunc;
		private Button button2;
		private Label labPSetXYColor;
		private ComboBox cbPSetXYClr;
		/// <summary>
		/// Text of tbFunction captured when the function panel opens, put back by
		/// butFuncCancel_Click.
		/// </summary>
		private String functionCancel;
		private OpenNETCF.Windows.Forms.ButtonEx butFore;
		private OpenNETCF.Windows.Forms.ButtonEx butBack;
		private MenuItem miHelpM;
		private MenuItem miAbout;
		private MenuItem menuItem4;
		private MenuItem miHilpH;
		private Button butPInerClose;
		private Label labPixel;
		private MenuItem menuItem6;
		private MenuItem miFile;
		private MenuItem miExit;
		private MenuItem miLanguages;
		private MenuItem menuItem1;
		private MenuItem menuItem5;
		private MainMenu mainMenu1;
		private RadioButton rbFX;
		private RadioButton rbFY;
		/// <summary>
		/// True while the f(x) radio button is chosen and false for f(y); butDraw_Click passes it
		/// to each new Graph, and the intersection panel filters stored graphs by the same flag.
		/// </summary>
		private bool funkY = true;

		/// <summary>
		/// History of scales; each record is x min, x max, y min, y max, grid step, the same order
		/// in which goBack and goFore hand back a five-element array for initPolygon.
		/// </summary>
		private Back backObject;
		/// <summary>
		/// Formula being edited in the view panel, kept in step with tbEditFunc and written into
		/// the selected graph by button2_Click.
		/// </summary>
		private String strTmpFunc = String.Empty;

		/// <summary>
		/// Count of zoom-timer ticks since zoom mode started; even counts paint the zoom button
		/// red.
		/// </summary>
		private int timerInterval = 0;
		/// <summary>
		/// Number of decimal places for every Math.Round in the view arithmetic, so a step of
		/// 10/240 is stored as 0.0417.
		/// </summary>
		private int accuracy = 4;
		private Grid gridObject;
		private Font fontStrings;

		/// <summary>
		/// Number of filled slots in grafika; slots 0 to whichGrafik-1 hold graphs, and list
		/// indices in the view panel equal these slot indices.
		/// </summary>
		private int whichGrafik = 0;

		/// <summary>
		/// Five fixed slots, which cap how many functions can be plotted at once.
		/// </summary>
		private Graph[] grafika = new Graph[5];

		/// <summary>
		/// Set once a graph has been stored and cleared when the view panel deletes the last one;
		/// Paint draws graphs only while it is set.
		/// </summary>
		private bool created = false;

		private bool mouseDown = false;
		/// <summary>
		/// Set by back and forward so the next Paint recomputes each graph for the restored scale;
		/// Paint clears it once graphs are drawn.
		/// </summary>
		private bool undo = false;//flag for undo


		//we use this porperties from grafic transforming
			private Color gridColor = Color.LightGray;
			private Color backGroundColor = Color.Black;

			private Color coordSysColor = Color.White;
			private Color clr = Color.Red;
			private Color colorLabelText = Color.Black;

			//coordSys or polygone koordinates
			private double gridStep = 1;// e (x & y)
			/// <summary>
			/// Pixel spacing passed to the grid when DGrid is unchecked; butSetOk_Click raises
			/// anything below minDistance to minDistance.
			/// </summary>
			private int dinamicGridStep = 40;
			private int minDistance = 20;
			/// <summary>
			/// World units per pixel; 240 pixels over -5..5 gives 10/240, rounded to 0.0417.
			/// </summary>
			private double stepX =  0.0417;//(lastValueX-firstValueX)/240;
			private double stepY =  0.0417;//(lastValueY-firstValueY)/240;
			/// <summary>
			/// Pixels per world unit, the reciprocal of the step: 24 for a range of width 10.
			/// </summary>
			private double stepBackX = 24;//1/stepX=240/(lastValueX-firstValueX);
			private double stepBackY = 24;//1/stepY=240/(lastValueY-firstValueY);
			private double scaleX = 30;//2*lastValueX
			private double scaleY = 30;//2*lastValueY
			
			//grafic properties    (5;-5 --- -5;5)
			private double firstValueX = -5;
			private double lastValueX = 5;
			private double firstValueY = 5;
			private double lastValueY = -5;
			//graphic have period 2*pi---for given fuctions it svrjnost value=240,so:
			private double centerX = 120;
			private double centerY = 120;	
		
			//coordSys or polygone koordinates
		private bool zoomPressed = false;
		private bool zoom = false;
			private bool gridOn = true;
			//coordSys or polygone koordinates
			private double previousGridStep = 1;// e (x & y)
			private double previousStepX = 0.0417;//(lastValueX-firstValueX)/240;
			private double previousStepY = 0.0417;//(lastValueY-firstValueY)/240;
			private double previousStepBackX = 24;//1/stepX=240/(lastValueX-firstValueX);
			private double previousStepBackY = 24;//1/stepY=240/(lastValueY-firstValueY);
			private double previousScaleX = 30;//2*lastValueX
			private double previousScaleY = 30;//2*lastValueY
			
			//grafic properties    (5;-5 --- -5;5)
			private double previousFirstValueX = -5;
			private double previousLastValueX = 5;
			private double previousFirstValueY = 5;
			private double previousLastValueY = -5;
			//graphic have period 2*pi---for given fuctions it svrjnost value=240,so:
			private double previousCenterX = 120;
			private double previousCenterY = 120;
		/// <summary>
		/// Client-pixel points where the last drag started and ended.
		/// </summary>
		private Point mPressed;
		private Point mUp;

		private Point zoomPointMouseDown;
		/// <summary>
		/// The drag rectangle, ordered so upperLeft holds the smaller X and Y and downRight the
		/// larger, whichever way the drag went.
		/// </summary>
		private Point upperLeft;
		private Point downRight;

		/// <summary>
		/// The order of each colour Add must match the case numbers in the switch statements of
		/// cbColors_SelectedIndexChanged, butSetOk_Click, butSetDefolt_Click and
		/// cbViewPanColor_SelectedIndexChanged, which map index 0 to Red or White and so on. The
		/// Back object receives the back and forward buttons, and the Grid object receives the
		/// rounding accuracy and the read-out label's font.
		/// </summary>
		public GarneBex()
		{
			
			InitializeComponent();

			//cbColors addItems
			cbColors.Items.Add(Red);
			cbColors.Items.Add(Green);
			cbColors.Items.Add(Blue);
			cbColors.Items.Add(Yellow);
			cbColors.Items.Add(Orange);

			//cbBackColors
			cbBackColor.Items.Add(White);
			cbBackColor.Items.Add(Black);
			cbBackColor.Items.Add(Gray);
			cbBackColor.Items.Add(DarkGray);
			cbBackColor.Items.Add(LightGray);

			cbPSetXYClr.Items.Add(White);
			cbPSetXYClr.Items.Add(Black);
			cbPSetXYClr.Items.Add(Gray);
			cbPSetXYClr.Items.Add(DarkGray);
			cbPSetXYClr.Items.Add(LightGray);

			//cbGridColor
			cbGridColor.Items.Add(White);
			cbGridColor.Items.Add(Black);
			cbGridColor.Items.Add(Gray);
			cbGridColor.Items.Add(DarkGray);
			cbGridColor.Items.Add(LightGray);

			cbViewPanColor.Items.Add(Red);
			cbViewPanColor.Items.Add(Green);
			cbViewPanColor.Items.Add(Blue);
			cbViewPanColor.Items.Add(Yellow);
			cbViewPanColor.Items.Add(Orange);
			
			// Created with three fixed strings; CalcGraph_Load calls progResgister on it.
			register =
				new reg_test.zennodor_reg("GarneBex", "BN1", "GR1");
			//object Back-go next-previous
			backObject = new Back(butBack,butFore);
			
			//object Grid -to draw on
			gridObject = new Grid(accuracy,labMouse.Font);
			fontStrings = new Font("Microsoft Sans Serif",6.75f,FontStyle.Regular);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GarneBex));
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.butDraw = new System.Windows.Forms.Button();
			this.butClear = new System.Windows.Forms.Button();
			this.butMastab = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labGridStep = new System.Windows.Forms.Label();
			this.tbGridStep = new System.Windows.Forms.TextBox();
			this.butDefolt = new System.Windows.Forms.Button();
			this.chBoxMastab = new System.Windows.Forms.CheckBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.labMasX = new System.Windows.Forms.Label();
			this.labMasY = new System.Windows.Forms.Label();
			this.labFXY = new System.Windows.Forms.Label();
			this.butOK = new System.Windows.Forms.Button();
			this.labColFunc = new System.Windows.Forms.Label();
			this.cbColors = new System.Windows.Forms.ComboBox();
			this.labFunk = new System.Windows.Forms.Label();
			this.rbFunkX = new System.Windows.Forms.RadioButton();
			this.rbFunkY = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.butFore = new OpenNETCF.Windows.Forms.ButtonEx();
			this.chboxDinGrid = new System.Windows.Forms.CheckBox();
			this.butZoom = new OpenNETCF.Windows.Forms.ButtonEx();
			this.butZoom1 = new System.Windows.Forms.Button();
			this.butSet = new System.Windows.Forms.Button();
			this.butBack = new OpenNETCF.Windows.Forms.ButtonEx();
			this.labMouse = new System.Windows.Forms.Label();
			this.panSet = new System.Windows.Forms.Panel();
			this.labPixel = new System.Windows.Forms.Label();
			this.cbPSetXYClr = new System.Windows.Forms.ComboBox();
			this.labPSetXYColor = new System.Windows.Forms.Label();
			this.labDinamicStepGrid = new System.Windows.Forms.Label();
			this.tbDinamicGridStep = new System.Windows.Forms.TextBox();
			this.butSetDefolt = new System.Windows.Forms.Button();
			this.butSetCancel = new System.Windows.Forms.Button();
			this.butSetOK = new System.Windows.Forms.Button();
			this.chBoxGridOnOff = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.labBacColor = new System.Windows.Forms.Label();
			this.cbGridColor = new System.Windows.Forms.ComboBox();
			this.cbBackColor = new System.Windows.Forms.ComboBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.miLanguages = new System.Windows.Forms.MenuItem();
			this.miFunc = new System.Windows.Forms.MenuItem();
			this.miSetFunction = new System.Windows.Forms.MenuItem();
			this.miSetScale = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miView = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miIntersec = new System.Windows.Forms.MenuItem();
			this.miSettings = new System.Windows.Forms.MenuItem();
			this.miHelpM = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miHilpH = new System.Windows.Forms.MenuItem();
			this.PanViewFunc = new System.Windows.Forms.Panel();
			this.labPViewEditFunc = new System.Windows.Forms.Label();
			this.tbEditFunc = new System.Windows.Forms.TextBox();
			this.labViewPanColor = new System.Windows.Forms.Label();
			this.cbViewPanColor = new System.Windows.Forms.ComboBox();
			this.butViewClear = new System.Windows.Forms.Button();
			this.listBoxFunction = new OpenNETCF.Windows.Forms.ListBoxEx();
			this.butViewCancel = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.timerZoom = new System.Windows.Forms.Timer();
			this.panFunction = new System.Windows.Forms.Panel();
			this.butFuncCancel = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.labMathFunc = new System.Windows.Forms.Label();
			this.cbMathFunc = new System.Windows.Forms.ComboBox();
			this.butFuncOK = new System.Windows.Forms.Button();
			this.tbFunction = new System.Windows.Forms.TextBox();
			this.panIntersec = new System.Windows.Forms.Panel();
			this.rbFY = new System.Windows.Forms.RadioButton();
			this.rbFX = new System.Windows.Forms.RadioButton();
			this.AccuracyLab = new System.Windows.Forms.Label();
			this.spinAccuracy = new System.Windows.Forms.NumericUpDown();
			this.butPInerClose = new System.Windows.Forms.Button();
			this.butPanIntecCancel = new System.Windows.Forms.Button();
			this.butPanIntecOK = new System.Windows.Forms.Button();
			this.lbPanIntec = new System.Windows.Forms.ListBox();
			this.cbPIntecY2 = new System.Windows.Forms.ComboBox();
			this.cbPIntecY1 = new System.Windows.Forms.ComboBox();
			this.labPanIntecY2 = new System.Windows.Forms.Label();
			this.labPanIntecY1 = new System.Windows.Forms.Label();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(80, 128);
			this.textBox1.Size = new System.Drawing.Size(88, 22);
			this.textBox1.Text = "sin(#x)";
			this.textBox1.Visible = false;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// butDraw
			// 
			this.butDraw.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.butDraw.Location = new System.Drawing.Point(6, 4);
			this.butDraw.Size = new System.Drawing.Size(46, 20);
			this.butDraw.Text = "Plot";
			this.butDraw.Click += new System.EventHandler(this.butDraw_Click);
			// 
			// butClear
			// 
			this.butClear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.butClear.Location = new System.Drawing.Point(56, 4);
			this.butClear.Size = new System.Drawing.Size(52, 20);
			this.butClear.Text = "Edit";
			this.butClear.Click += new System.EventHandler(this.butClear_Click);
			// 
			// butMastab
			// 
			this.butMastab.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.butMastab.Location = new System.Drawing.Point(40, 40);
			this.butMastab.Size = new System.Drawing.Size(40, 18);
			this.butMastab.Text = "Masstab";
			this.butMastab.Click += new System.EventHandler(this.butMastab_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Gainsboro;
			this.panel1.Controls.Add(this.labGridStep);
			this.panel1.Controls.Add(this.tbGridStep);
			this.panel1.Controls.Add(this.butDefolt);
			this.panel1.Controls.Add(this.chBoxMastab);
			this.panel1.Controls.Add(this.textBox5);
			this.panel1.Controls.Add(this.textBox4);
			this.panel1.Controls.Add(this.textBox3);
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.labMasX);
			this.panel1.Controls.Add(this.labMasY);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.labFXY);
			this.panel1.Controls.Add(this.butOK);
			this.panel1.Location = new System.Drawing.Point(24, 24);
			this.panel1.Size = new System.Drawing.Size(200, 168);
			this.panel1.Visible = false;
			// 
			// labGridStep
			// 
			this.labGridStep.Location = new System.Drawing.Point(32, 8);
			this.labGridStep.Size = new System.Drawing.Size(80, 20);
			this.labGridStep.Text = "Step Grid";
			// 
			// tbGridStep
			// 
			this.tbGridStep.Location = new System.Drawing.Point(136, 8);
			this.tbGridStep.Size = new System.Drawing.Size(40, 22);
			this.tbGridStep.Text = "1";
			// 
			// butDefolt
			// 
			this.butDefolt.Location = new System.Drawing.Point(32, 144);
			this.butDefolt.Text = "Default";
			this.butDefolt.Click += new System.EventHandler(this.butDefolt_Click);
			// 
			// chBoxMastab
			// 
			this.chBoxMastab.Location = new System.Drawing.Point(32, 96);
			this.chBoxMastab.Size = new System.Drawing.Size(160, 20);
			this.chBoxMastab.Text = "enable Premas";
			this.chBoxMastab.CheckStateChanged += new System.EventHandler(this.chBoxMastab_CheckStateChanged);
			// 
			// textBox5
			// 
			this.textBox5.Enabled = false;
			this.textBox5.Location = new System.Drawing.Point(136, 72);
			this.textBox5.Size = new System.Drawing.Size(40, 22);
			this.textBox5.Text = "5";
			this.textBox5.TextChanged += new System.EventHandler(this.textBox5_TextChanged);
			// 
			// textBox4
			// 
			this.textBox4.Enabled = false;
			this.textBox4.Location = new System.Drawing.Point(32, 72);
			this.textBox4.Size = new System.Drawing.Size(40, 22);
			this.textBox4.Text = "-5";
			this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
			// 
			// textBox3
			// 
			this.textBox3.Enabled = false;
			this.textBox3.Location = new System.Drawing.Point(136, 40);
			this.textBox3.Size = new System.Drawing.Size(40, 22);
			this.textBox3.Text = "5";
			this.textBox3.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(32, 40);
			this.textBox2.Size = new System.Drawing.Size(40, 22);
			this.textBox2.Text = "-5";
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			// 
			// labMasX
			// 
			this.labMasX.Location = new System.Drawing.Point(8, 48);
			this.labMasX.Size = new System.Drawing.Size(32, 20);
			this.labMasX.Text = "X = ";
			// 
			// labMasY
			// 
			this.labMasY.Location = new System.Drawing.Point(8, 80);
			this.labMasY.Size = new System.Drawing.Size(32, 20);
			this.labMasY.Text = "Y =";
			// 
			// labFXY
			// 
			this.labFXY.Location = new System.Drawing.Point(40, 128);
			this.labFXY.Size = new System.Drawing.Size(32, 20);
			this.labFXY.Text = "f(x)=";
			this.labFXY.Visible = false;
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(120, 144);
			this.butOK.Size = new System.Drawing.Size(40, 20);
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// labColFunc
			// 
			this.labColFunc.Location = new System.Drawing.Point(16, 112);
			this.labColFunc.Size = new System.Drawing.Size(40, 20);
			this.labColFunc.Text = "Color:";
			// 
			// cbColors
			// 
			this.cbColors.Location = new System.Drawing.Point(16, 136);
			this.cbColors.Size = new System.Drawing.Size(136, 22);
			this.cbColors.SelectedIndexChanged += new System.EventHandler(this.cbColors_SelectedIndexChanged);
			// 
			// labFunk
			// 
			this.labFunk.Location = new System.Drawing.Point(8, 8);
			this.labFunk.Size = new System.Drawing.Size(40, 20);
			this.labFunk.Text = "f(x)=";
			// 
			// rbFunkX
			// 
			this.rbFunkX.Checked = true;
			this.rbFunkX.Location = new System.Drawing.Point(16, 40);
			this.rbFunkX.Size = new System.Drawing.Size(48, 20);
			this.rbFunkX.Text = "f(x) ";
			this.rbFunkX.CheckedChanged += new System.EventHandler(this.rbFunkX_CheckedChanged);
			// 
			// rbFunkY
			// 
			this.rbFunkY.Location = new System.Drawing.Point(64, 40);
			this.rbFunkY.Size = new System.Drawing.Size(48, 20);
			this.rbFunkY.Text = "f(y)";
			this.rbFunkY.CheckedChanged += new System.EventHandler(this.rbFunkY_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Gainsboro;
			this.panel2.Controls.Add(this.butFore);
			this.panel2.Controls.Add(this.chboxDinGrid);
			this.panel2.Controls.Add(this.butZoom);
			this.panel2.Controls.Add(this.butZoom1);
			this.panel2.Controls.Add(this.butMastab);
			this.panel2.Controls.Add(this.butDraw);
			this.panel2.Controls.Add(this.butClear);
			this.panel2.Controls.Add(this.butSet);
			this.panel2.Controls.Add(this.butBack);
            this.panel2.Location = new System.Drawing.Point(0, 241);
            this.panel2.Size = new System.Drawing.Size(240, 56);
			// 
			// butFore
			// 
			this.butFore.ActiveForeColor = System.Drawing.Color.Red;
			this.butFore.Enabled = false;
			this.butFore.Image = ((System.Drawing.Image)(resources.GetObject("butFore.Image")));
			this.butFore.Location = new System.Drawing.Point(160, 4);
			this.butFore.Size = new System.Drawing.Size(20, 20);
			this.butFore.Click += new System.EventHandler(this.butFore_Click);
			// 
			// chboxDinGrid
			// 
			this.chboxDinGrid.Checked = true;
            this.chboxDinGrid.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chboxDinGrid.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.chboxDinGrid.Location = new System.Drawing.Point(192, 4);
			this.chboxDinGrid.Size = new System.Drawing.Size(48, 20);
			this.chboxDinGrid.Text = "DGrid";
			this.chboxDinGrid.CheckStateChanged += new System.EventHandler(this.chboxDinGrid_CheckStateChanged);
			// 
			// butZoom
			// 
			this.butZoom.ActiveForeColor = System.Drawing.Color.Red;
			this.butZoom.BackColor = System.Drawing.Color.Gainsboro;
			this.butZoom.Image = ((System.Drawing.Image)(resources.GetObject("butZoom.Image")));
			this.butZoom.Location = new System.Drawing.Point(136, 4);
			this.butZoom.Size = new System.Drawing.Size(20, 20);
			this.butZoom.Click += new System.EventHandler(this.butZoom_Click);
			// 
			// butZoom1
			// 
			this.butZoom1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butZoom1.Location = new System.Drawing.Point(96, 40);
			this.butZoom1.Size = new System.Drawing.Size(48, 18);
			this.butZoom1.Text = "Zoom";
			this.butZoom1.Click += new System.EventHandler(this.butZoom_Click);
			// 
			// butSet
			// 
			this.butSet.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butSet.Location = new System.Drawing.Point(0, 40);
			this.butSet.Size = new System.Drawing.Size(40, 18);
			this.butSet.Text = "Settings";
			this.butSet.Click += new System.EventHandler(this.butSet_Click);
			// 
			// butBack
			// 
			this.butBack.ActiveForeColor = System.Drawing.Color.Red;
			this.butBack.Enabled = false;
			this.butBack.Image = ((System.Drawing.Image)(resources.GetObject("butBack.Image")));
			this.butBack.Location = new System.Drawing.Point(112, 4);
			this.butBack.Size = new System.Drawing.Size(20, 20);
			this.butBack.Click += new System.EventHandler(this.butBack_Click);
			// 
			// labMouse
			// 
			this.labMouse.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labMouse.ForeColor = System.Drawing.SystemColors.Window;
			this.labMouse.Location = new System.Drawing.Point(72, 0);
			this.labMouse.Size = new System.Drawing.Size(56, 24);
			this.labMouse.Text = "label13";
			this.labMouse.Visible = false;
			// 
			// panSet
			// 
			this.panSet.BackColor = System.Drawing.Color.Gainsboro;
			this.panSet.Controls.Add(this.labPixel);
			this.panSet.Controls.Add(this.cbPSetXYClr);
			this.panSet.Controls.Add(this.labPSetXYColor);
			this.panSet.Controls.Add(this.labDinamicStepGrid);
			this.panSet.Controls.Add(this.tbDinamicGridStep);
			this.panSet.Controls.Add(this.butSetDefolt);
			this.panSet.Controls.Add(this.butSetCancel);
			this.panSet.Controls.Add(this.butSetOK);
			this.panSet.Controls.Add(this.chBoxGridOnOff);
			this.panSet.Controls.Add(this.label13);
			this.panSet.Controls.Add(this.labBacColor);
			this.panSet.Controls.Add(this.cbGridColor);
			this.panSet.Controls.Add(this.cbBackColor);
			this.panSet.Location = new System.Drawing.Point(16, 24);
			this.panSet.Size = new System.Drawing.Size(200, 184);
			this.panSet.Visible = false;
			// 
			// labPixel
			// 
			this.labPixel.Location = new System.Drawing.Point(152, 80);
			this.labPixel.Size = new System.Drawing.Size(40, 20);
			this.labPixel.Text = "pxl";
			// 
			// cbPSetXYClr
			// 
			this.cbPSetXYClr.Location = new System.Drawing.Point(112, 56);
			this.cbPSetXYClr.Size = new System.Drawing.Size(80, 22);
			// 
			// labPSetXYColor
			// 
			this.labPSetXYColor.Location = new System.Drawing.Point(8, 56);
			this.labPSetXYColor.Size = new System.Drawing.Size(104, 16);
			this.labPSetXYColor.Text = "X and Y Color:";
			// 
			// labDinamicStepGrid
			// 
			this.labDinamicStepGrid.Location = new System.Drawing.Point(8, 80);
			this.labDinamicStepGrid.Size = new System.Drawing.Size(96, 32);
			this.labDinamicStepGrid.Text = "Dynamic Grid step:";
			// 
			// tbDinamicGridStep
			// 
			this.tbDinamicGridStep.Location = new System.Drawing.Point(112, 80);
			this.tbDinamicGridStep.Size = new System.Drawing.Size(32, 22);
			this.tbDinamicGridStep.Text = "40";
			// 
			// butSetDefolt
			// 
			this.butSetDefolt.Location = new System.Drawing.Point(8, 136);
			this.butSetDefolt.Text = "Default";
			this.butSetDefolt.Click += new System.EventHandler(this.butSetDefolt_Click);
			// 
			// butSetCancel
			// 
			this.butSetCancel.Location = new System.Drawing.Point(136, 136);
			this.butSetCancel.Size = new System.Drawing.Size(56, 20);
			this.butSetCancel.Text = "Cancel";
			this.butSetCancel.Click += new System.EventHandler(this.butSetCancel_Click);
			// 
			// butSetOK
			// 
			this.butSetOK.Location = new System.Drawing.Point(88, 136);
			this.butSetOK.Size = new System.Drawing.Size(40, 20);
			this.butSetOK.Text = "OK";
			this.butSetOK.Click += new System.EventHandler(this.butSetOk_Click);
			// 
			// chBoxGridOnOff
			// 
			this.chBoxGridOnOff.Checked = true;
            this.chBoxGridOnOff.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chBoxGridOnOff.Location = new System.Drawing.Point(8, 112);
			this.chBoxGridOnOff.Text = "Grid on/off";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 32);
			this.label13.Size = new System.Drawing.Size(96, 24);
			this.label13.Text = "Grid Color:";
			// 
			// labBacColor
			// 
			this.labBacColor.Location = new System.Drawing.Point(8, 8);
			this.labBacColor.Size = new System.Drawing.Size(96, 20);
			this.labBacColor.Text = "Back Color:";
			// 
			// cbGridColor
			// 
			this.cbGridColor.Location = new System.Drawing.Point(112, 32);
			this.cbGridColor.Size = new System.Drawing.Size(80, 22);
			// 
			// cbBackColor
			// 
			this.cbBackColor.Location = new System.Drawing.Point(112, 8);
			this.cbBackColor.Size = new System.Drawing.Size(80, 22);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miFile);
			this.mainMenu1.MenuItems.Add(this.miFunc);
			this.mainMenu1.MenuItems.Add(this.miSettings);
			this.mainMenu1.MenuItems.Add(this.miHelpM);
			// 
			// miFile
			// 
			this.miFile.MenuItems.Add(this.miExit);
			this.miFile.MenuItems.Add(this.menuItem6);
			this.miFile.MenuItems.Add(this.miLanguages);
			this.miFile.Text = "File";
			// 
			// miExit
			// 
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "-";
			// 
			// miLanguages
			// 
			this.miLanguages.Text = "Languages";
			this.miLanguages.Click += new System.EventHandler(this.miLanguages_Click);
			// 
			// miFunc
			// 
			this.miFunc.MenuItems.Add(this.miSetFunction);
			this.miFunc.MenuItems.Add(this.miSetScale);
			this.miFunc.MenuItems.Add(this.menuItem5);
			this.miFunc.MenuItems.Add(this.miView);
			this.miFunc.MenuItems.Add(this.menuItem1);
			this.miFunc.MenuItems.Add(this.miIntersec);
			this.miFunc.Text = "Function";
			this.miFunc.Click += new System.EventHandler(this.miFunc_Click_Click);
			// 
			// miSetFunction
			// 
			this.miSetFunction.Text = "Set Function";
			this.miSetFunction.Click += new System.EventHandler(this.miSetFunction_Click);
			// 
			// miSetScale
			// 
			this.miSetScale.Text = "Set Scale";
			this.miSetScale.Click += new System.EventHandler(this.miSetScale_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// miView
			// 
			this.miView.Text = "View Functions";
			this.miView.Click += new System.EventHandler(this.miView_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// miIntersec
			// 
			this.miIntersec.Text = "Intersections";
			this.miIntersec.Click += new System.EventHandler(this.miIntersec_Click);
			// 
			// miSettings
			// 
			this.miSettings.Text = "Settings";
			this.miSettings.Click += new System.EventHandler(this.miSettings_Click);
			// 
			// miHelpM
			// 
			this.miHelpM.MenuItems.Add(this.miAbout);
			this.miHelpM.MenuItems.Add(this.menuItem4);
			this.miHelpM.MenuItems.Add(this.miHilpH);
			this.miHelpM.Text = "Help";
			// 
			// miAbout
			// 
			this.miAbout.Text = "About CalcGraph";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// miHilpH
			// 
			this.miHilpH.Text = "Help";
			this.miHilpH.Click += new System.EventHandler(this.miHilpH_Click);
			// 
			// PanViewFunc
			// 
			this.PanViewFunc.BackColor = System.Drawing.Color.Gainsboro;
			this.PanViewFunc.Controls.Add(this.labPViewEditFunc);
			this.PanViewFunc.Controls.Add(this.tbEditFunc);
			this.PanViewFunc.Controls.Add(this.labViewPanColor);
			this.PanViewFunc.Controls.Add(this.cbViewPanColor);
			this.PanViewFunc.Controls.Add(this.butViewClear);
			this.PanViewFunc.Controls.Add(this.listBoxFunction);
			this.PanViewFunc.Controls.Add(this.butViewCancel);
			this.PanViewFunc.Controls.Add(this.button2);
			this.PanViewFunc.Location = new System.Drawing.Point(16, 24);
			this.PanViewFunc.Size = new System.Drawing.Size(200, 200);
			this.PanViewFunc.Visible = false;
			// 
			// labPViewEditFunc
			// 
			this.labPViewEditFunc.Location = new System.Drawing.Point(8, 80);
			this.labPViewEditFunc.Size = new System.Drawing.Size(96, 16);
			this.labPViewEditFunc.Text = "Edit:";
			// 
			// tbEditFunc
			// 
			this.tbEditFunc.Location = new System.Drawing.Point(8, 96);
			this.tbEditFunc.Size = new System.Drawing.Size(160, 22);
			this.tbEditFunc.Text = "";
			this.tbEditFunc.TextChanged += new System.EventHandler(this.tbEditFunc_TextChanged);
			// 
			// labViewPanColor
			// 
			this.labViewPanColor.Location = new System.Drawing.Point(8, 120);
			this.labViewPanColor.Size = new System.Drawing.Size(88, 20);
			this.labViewPanColor.Text = "Color:";
			// 
			// cbViewPanColor
			// 
			this.cbViewPanColor.Location = new System.Drawing.Point(8, 144);
			this.cbViewPanColor.Size = new System.Drawing.Size(160, 22);
			this.cbViewPanColor.SelectedIndexChanged += new System.EventHandler(this.cbViewPanColor_SelectedIndexChanged);
			// 
			// butViewClear
			// 
			this.butViewClear.Location = new System.Drawing.Point(8, 176);
			this.butViewClear.Text = "Clear";
			this.butViewClear.Click += new System.EventHandler(this.butViewClear_Click);
			// 
			// listBoxFunction
			// 
			this.listBoxFunction.BackColor = System.Drawing.SystemColors.Window;
			this.listBoxFunction.DataSource = null;
			this.listBoxFunction.DisplayMember = null;
			this.listBoxFunction.EvenItemColor = System.Drawing.SystemColors.Window;
			this.listBoxFunction.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listBoxFunction.ImageList = null;
			this.listBoxFunction.ItemHeight = 13;
			this.listBoxFunction.LineColor = System.Drawing.SystemColors.ControlText;
			this.listBoxFunction.Location = new System.Drawing.Point(8, 8);
			this.listBoxFunction.SelectedIndex = 0;
			this.listBoxFunction.ShowLines = true;
			this.listBoxFunction.ShowScrollbar = true;
			this.listBoxFunction.Size = new System.Drawing.Size(184, 64);
			this.listBoxFunction.Text = "listBoxEx1";
			this.listBoxFunction.TopIndex = 0;
			this.listBoxFunction.WrapText = false;
			this.listBoxFunction.SelectedIndexChanged += new System.EventHandler(this.listBoxFunction_SelectedIndexChanged);
			// 
			// butViewCancel
			// 
			this.butViewCancel.Location = new System.Drawing.Point(104, 176);
			this.butViewCancel.Size = new System.Drawing.Size(56, 20);
			this.butViewCancel.Text = "OK";
			this.butViewCancel.Click += new System.EventHandler(this.butViewCancel_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(176, 96);
			this.button2.Size = new System.Drawing.Size(16, 20);
			this.button2.Text = ">";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// timerZoom
			// 
			this.timerZoom.Interval = 500;
			this.timerZoom.Tick += new System.EventHandler(this.timerZoom_Tick);
			// 
			// panFunction
			// 
			this.panFunction.BackColor = System.Drawing.Color.Gainsboro;
			this.panFunction.Controls.Add(this.butFuncCancel);
			this.panFunction.Controls.Add(this.button1);
			this.panFunction.Controls.Add(this.labMathFunc);
			this.panFunction.Controls.Add(this.cbMathFunc);
			this.panFunction.Controls.Add(this.butFuncOK);
			this.panFunction.Controls.Add(this.tbFunction);
			this.panFunction.Controls.Add(this.cbColors);
			this.panFunction.Controls.Add(this.labColFunc);
			this.panFunction.Controls.Add(this.rbFunkY);
			this.panFunction.Controls.Add(this.rbFunkX);
			this.panFunction.Controls.Add(this.labFunk);
			this.panFunction.Location = new System.Drawing.Point(16, 24);
			this.panFunction.Size = new System.Drawing.Size(200, 200);
			this.panFunction.Visible = false;
			// 
			// butFuncCancel
			// 
			this.butFuncCancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butFuncCancel.Location = new System.Drawing.Point(120, 168);
			this.butFuncCancel.Text = "Cancel";
			this.butFuncCancel.Click += new System.EventHandler(this.butFuncCancel_Click);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.button1.Location = new System.Drawing.Point(168, 40);
			this.button1.Size = new System.Drawing.Size(24, 18);
			this.button1.Text = "#x";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// labMathFunc
			// 
			this.labMathFunc.Location = new System.Drawing.Point(16, 64);
			this.labMathFunc.Size = new System.Drawing.Size(120, 20);
			this.labMathFunc.Text = "Math Funcions:";
			// 
			// cbMathFunc
			// 
			this.cbMathFunc.Location = new System.Drawing.Point(16, 88);
			this.cbMathFunc.Size = new System.Drawing.Size(136, 22);
			this.cbMathFunc.SelectedIndexChanged += new System.EventHandler(this.cbMathFunc_SelectedIndexChanged);
			// 
			// butFuncOK
			// 
			this.butFuncOK.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butFuncOK.Location = new System.Drawing.Point(16, 168);
			this.butFuncOK.Size = new System.Drawing.Size(56, 18);
			this.butFuncOK.Text = "OK";
			this.butFuncOK.Click += new System.EventHandler(this.butFuncOK_Click);
			// 
			// tbFunction
			// 
			this.tbFunction.Location = new System.Drawing.Point(40, 8);
			this.tbFunction.Size = new System.Drawing.Size(152, 22);
			this.tbFunction.Text = "sin(#x)";
			this.tbFunction.TextChanged += new System.EventHandler(this.tbFunction_TextChanged);
			// 
			// panIntersec
			// 
			this.panIntersec.BackColor = System.Drawing.Color.Gainsboro;
			this.panIntersec.Controls.Add(this.rbFY);
			this.panIntersec.Controls.Add(this.rbFX);
			this.panIntersec.Controls.Add(this.AccuracyLab);
			this.panIntersec.Controls.Add(this.spinAccuracy);
			this.panIntersec.Controls.Add(this.butPInerClose);
			this.panIntersec.Controls.Add(this.butPanIntecCancel);
			this.panIntersec.Controls.Add(this.butPanIntecOK);
			this.panIntersec.Controls.Add(this.lbPanIntec);
			this.panIntersec.Controls.Add(this.cbPIntecY2);
			this.panIntersec.Controls.Add(this.cbPIntecY1);
			this.panIntersec.Controls.Add(this.labPanIntecY2);
			this.panIntersec.Controls.Add(this.labPanIntecY1);
			this.panIntersec.Location = new System.Drawing.Point(8, 16);
			this.panIntersec.Size = new System.Drawing.Size(230, 208);
			this.panIntersec.Visible = false;
			// 
			// rbFY
			// 
			this.rbFY.Location = new System.Drawing.Point(120, 8);
			this.rbFY.Size = new System.Drawing.Size(48, 16);
			this.rbFY.Text = "f(y)";
			this.rbFY.CheckedChanged += new System.EventHandler(this.rbFY_CheckedChanged);
			// 
			// rbFX
			// 
			this.rbFX.Checked = true;
			this.rbFX.Location = new System.Drawing.Point(56, 8);
			this.rbFX.Size = new System.Drawing.Size(48, 16);
			this.rbFX.Text = "f(x)";
			this.rbFX.CheckedChanged += new System.EventHandler(this.rbFX_CheckedChanged);
			// 
			// AccuracyLab
			// 
			this.AccuracyLab.Location = new System.Drawing.Point(8, 80);
			this.AccuracyLab.Size = new System.Drawing.Size(96, 16);
			this.AccuracyLab.Text = "Accuracy:";
			// 
			// spinAccuracy
			// 
			this.spinAccuracy.Location = new System.Drawing.Point(176, 80);
			this.spinAccuracy.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.spinAccuracy.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinAccuracy.ReadOnly = true;
			this.spinAccuracy.Size = new System.Drawing.Size(48, 18);
			this.spinAccuracy.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// butPInerClose
			// 
			this.butPInerClose.Location = new System.Drawing.Point(144, 184);
			this.butPInerClose.Size = new System.Drawing.Size(80, 20);
			this.butPInerClose.Text = "Close";
			this.butPInerClose.Click += new System.EventHandler(this.butPInerClose_Click);
			// 
			// butPanIntecCancel
			// 
			this.butPanIntecCancel.Location = new System.Drawing.Point(56, 184);
			this.butPanIntecCancel.Size = new System.Drawing.Size(80, 20);
			this.butPanIntecCancel.Text = "Cancel";
			this.butPanIntecCancel.Click += new System.EventHandler(this.butPanIntecCancel_Click);
			// 
			// butPanIntecOK
			// 
			this.butPanIntecOK.Location = new System.Drawing.Point(8, 184);
			this.butPanIntecOK.Size = new System.Drawing.Size(40, 20);
			this.butPanIntecOK.Text = "OK";
			this.butPanIntecOK.Click += new System.EventHandler(this.butPanIntecOK_Click);
			// 
			// lbPanIntec
			// 
			this.lbPanIntec.Location = new System.Drawing.Point(8, 104);
			this.lbPanIntec.Size = new System.Drawing.Size(216, 58);
			// 
			// cbPIntecY2
			// 
			this.cbPIntecY2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbPIntecY2.Location = new System.Drawing.Point(56, 56);
			this.cbPIntecY2.Size = new System.Drawing.Size(168, 21);
			// 
			// cbPIntecY1
			// 
			this.cbPIntecY1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbPIntecY1.Location = new System.Drawing.Point(56, 32);
			this.cbPIntecY1.Size = new System.Drawing.Size(168, 21);
			// 
			// labPanIntecY2
			// 
			this.labPanIntecY2.Location = new System.Drawing.Point(8, 56);
			this.labPanIntecY2.Size = new System.Drawing.Size(48, 20);
			this.labPanIntecY2.Text = "Func2=";
			// 
			// labPanIntecY1
			// 
			this.labPanIntecY1.Location = new System.Drawing.Point(8, 32);
			this.labPanIntecY1.Size = new System.Drawing.Size(48, 20);
			this.labPanIntecY1.Text = "Func1 =";
			// 
			// GarneBex
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(506, 272);
			this.Controls.Add(this.panIntersec);
			this.Controls.Add(this.panFunction);
			this.Controls.Add(this.PanViewFunc);
			this.Controls.Add(this.panSet);
			this.Controls.Add(this.labMouse);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "zennoDor Graph";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.Load += new System.EventHandler(this.CalcGraph_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
		static void Main() 
		{
			Application.Run(new GarneBex());
		}
	#region Event handeling functions
		/// <summary>
		/// Stores the formula from textBox1, which mirrors tbFunction, as a new Graph in the next
		/// free slot, built from the current view, and then repaints.
		/// </summary>
		private void butDraw_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only formulas accepted by Graph.formulaCheck are stored; any other formula brings up
			// the incorrect-formula message.
			if(Graph.formulaCheck(textBox1.Text))
			{
				created = true;
				//store fuction
				if(whichGrafik < grafika.Length) 
				{ 
						// With at least one graph stored, a formula already plotted in the same
						// orientation is rejected, and the handler returns without a message or
						// repaint.
						if(whichGrafik > 0)//1 grafic & plus
						{
							// True when f(x) is chosen, the same meaning as funkY, so it can be
							// compared with each stored graph's funkY.
							bool funcY=false;
							if(rbFunkX.Checked) funcY = true;
							for(int i=0;i<whichGrafik;i++)
							{
								if(tbFunction.Text == grafika[i].InputFunction && funcY == grafika[i].funkY) 
								{
									Cursor.Current = Cursors.Default;
									return;
								}
							}
							
							// The new graph receives the current bounds, steps, scale and origin;
							// later scale changes overwrite them through initValuesNew.
							grafika[whichGrafik] = 
								new Graph(funkY,
								textBox1.Text,
								clr,firstValueX,
								firstValueY,
								lastValueX,
								lastValueY,
								stepX,
								stepY,
								stepBackX,
								stepBackY,
								scaleX,
								scaleY,
								centerX,
								centerY);

						// Advancing the count makes this slot visible to Paint and to the view and
						// intersection panels.
						whichGrafik++;
						Cursor.Current = Cursors.Default;
					}
					else
					{
							grafika[whichGrafik] = 
								new Graph(funkY,
								textBox1.Text,
								clr,firstValueX,
								firstValueY,
								lastValueX,
								lastValueY,
								stepX,
								stepY,
								stepBackX,
								stepBackY,
								scaleX,
								scaleY,
								centerX,
								centerY);
						whichGrafik++;
						Cursor.Current = Cursors.Default;
					}
				}
				else
				{
					
					// All five slots are in use; the number in the message comes from the array
					// length.
					MessageBox.Show(mbText1+grafika.Length.ToString(Globals.NFI) + ".",
						mBoxWarning,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					Cursor.Current = Cursors.Default;
				}
				
				Invalidate();
				Cursor.Current = Cursors.Default;
				
			} 
			else  // if formula is wrong
			{
				MessageBox.Show(mbText2,
					mBoxError,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
                
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// This button is labelled Edit. It rebuilds the list, opens the view panel and shows the
		/// formula at the list's selected index.
		/// </summary>
		private void butClear_Click(object sender, System.EventArgs e)
		{
			refreshPanView();
			PanViewFunc.Visible = true;
			if(created) tbEditFunc.Text = grafika[listBoxFunction.SelectedIndex].InputFunction;
			
		}

		/// <summary>
		/// Plot stays disabled while the scale panel is open, until butOK_Click accepts a scale.
		/// </summary>
		private void butMastab_Click(object sender, System.EventArgs e)
		{
			panel1.Visible=true;
			butDraw.Enabled = false;
		}
		
		/// <summary>
		/// Applies the scale panel: textBox2 and textBox3 are the x bounds, textBox4 and textBox5
		/// the y bounds, and tbGridStep the grid spacing in world units.
		/// </summary>
		private void butOK_Click(object sender, System.EventArgs e)
		{
			double tb2, tb3, tb4, tb5;
											double htStepX ;
											double htStepY;
			try
			{
				tb2 = double.Parse(textBox2.Text,Globals.NFI);
				tb3 = double.Parse(textBox3.Text,Globals.NFI);
				tb4 = double.Parse(textBox4.Text,Globals.NFI);
				tb5 = double.Parse(textBox5.Text,Globals.NFI);
					// Pixels per unit for the new bounds, used only for the grid-spacing check;
					// -5..5 gives 240/10 = 24.
					htStepX = Math.Round(Math.Abs(	240/(tb3-tb2)			),accuracy);
					htStepY = Math.Round(Math.Abs(	240/(tb5-tb4)			),accuracy);

				// On either axis the sum of the absolute bounds may not exceed 2000; -1500..600
				// gives 2100 and is refused without changing the view.
				if(Math.Abs(tb3) + Math.Abs(tb2) > 2000 ||
				   Math.Abs(tb5) + Math.Abs(tb4) > 2000 )
				{
					MessageBox.Show(mbText11,
						mBoxError,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
						return;
				}

				// When the grid check returns false, the handler leaves before any field changes
				// and the panel stays open.
				if(!Grid.enoughStGridDistance(double.Parse(tbGridStep.Text,Globals.NFI),double.Parse(tbGridStep.Text,Globals.NFI),htStepX,htStepY))
				{
					return;
				}
			}
			catch(Exception)
			{
				// Any exception in the block lands here, including a bad bound rather than a bad
				// grid step, and shows the grid-step message.
				MessageBox.Show(mbText3,
				mBoxError,
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1);
				return;
			}
			double grSt = double.Parse(tbGridStep.Text,Globals.NFI);

			gridStep = grSt;

			// This first call saves the old view into the previous fields, so mastabIsChanged just
			// after it reports whether the bounds really moved.
			initPolygon(tb2 , tb3 , tb4 , tb5,grSt);
			panel1.Visible=false;
			butDraw.Enabled = true;
			// Only a change of bounds is recorded in the history and makes each graph recompute; a
			// grid-step-only change is just repainted.
			if(mastabIsChanged())
			{
				backObject.makeRecord(tb2,tb3,tb4,tb5,grSt);
				Cursor.Current = Cursors.WaitCursor;
				// After this second call the previous fields equal the new view.
				initPolygon(tb2 , tb3 , tb4 , tb5,grSt);
				for(int i=0;i<whichGrafik;i++) initValuesNew(grafika[i]);
				Cursor.Current = Cursors.Default;
			}
			Invalidate();

		}//void

										//intial function used when started gooing back or if firstTime
										public void initPolygon(double tb2,double tb3,double tb4,double tb5,double gridSt)
										{
											//store to restore in case of zoom is out of limit
											previousStepX = stepX;
											// Parameters are x min, x max, y min, y max and grid
											// step; the current view is snapshotted into the
											// previous fields before being overwritten.
											previousStepY = stepY;
											previousStepBackX = stepBackX;
											previousStepBackY = stepBackY;
											previousScaleX = scaleX;
											previousScaleY = scaleY;
											previousFirstValueX = firstValueX;
											previousLastValueX = lastValueX;
											previousFirstValueY = firstValueY;
											previousLastValueY = lastValueY;
											previousCenterX = centerX;
											previousCenterY = centerY;

											//set polygon properties
											scaleX = Math.Round(Math.Abs(		(tb3- tb2)							),accuracy);
											firstValueX = Math.Round(											tb2					,accuracy);
											lastValueX = Math.Round(											tb3					,accuracy);
											// For -5..5, scaleX is 10, stepX rounds 10/240 to
											// 0.0417 and stepBackX is 24; with the rounded step,
											// 240 pixels span 10.008 units, so read-outs drift
											// slightly.
											stepX = Math.Round(Math.Abs(			scaleX/240							),accuracy);
											stepBackX=Math.Round(Math.Abs(							240/scaleX		),accuracy);
											// Centre X is the pixel offset of x = 0 from the left
											// edge: 240 px over the range, so for -5..5, stepBackX
											// = 24 and centerX = -(-5*24) = 120. A range lying
											// wholly right of zero gives a negative centre.
											centerX = Math.Round(-firstValueX*stepBackX,accuracy);
											
											scaleY = Math.Round(Math.Abs(		(tb5- tb4)							),accuracy);
											// The y bounds are stored swapped: the top edge
											// firstValueY takes tb5, the upper bound, and
											// lastValueY takes tb4, matching screen rows that grow
											// downward.
											firstValueY = Math.Round(											tb5					,accuracy);
											lastValueY = Math.Round(											tb4					,accuracy);
											stepY = Math.Round(Math.Abs(			scaleY/240							),accuracy);
											stepBackY=Math.Round(Math.Abs(							240/scaleY		),accuracy);
											// Row of y = 0 counted from the top: tb5 = 5 at 24 px
											// per unit gives 120, and a range wholly below zero
											// gives a negative row.
											centerY = Math.Round(tb5*stepBackY,accuracy);

											//set grid step
											gridStep = gridSt;
										}
										/// <summary>
										/// Copies the current view into one stored graph and calls
										/// setArrXAndArrY with the 240-pixel width and the graph's
										/// own orientation; butOK_Click and Paint call it. The
										/// parameter hides the grafika array field.
										/// </summary>
										private void initValuesNew(Graph grafika)
										{
											Cursor.Current = Cursors.WaitCursor;
											grafika.FirstValueX = firstValueX;
											grafika.FirstValueY=firstValueY;
											grafika.StepX=stepX;
											grafika.StepY=stepY;
											grafika.StepBackX=stepBackX;
											grafika.StepBackY=stepBackY;
											grafika.ScaleX=scaleX;
											grafika.ScaleY=scaleY;
											grafika.CenterX=centerX;
											grafika.CenterY=centerY;
											grafika.setArrXAndArrY(240,grafika.funkY);
											Cursor.Current = Cursors.Default;
										}

		private void textBox2_TextChanged(object sender, System.EventArgs e)
		{
			tb2TextChanged();
		}

		/// <summary>
		/// When unchecked, the other three bound boxes are locked and refilled from textBox2 by
		/// tb2TextChanged; when checked, all four are typed separately.
		/// </summary>
		private void chBoxMastab_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(chBoxMastab.Checked)
			{
				textBox3.Enabled = true;
				textBox4.Enabled = true;
				textBox5.Enabled = true;
			}
			else 
			{
				textBox3.Enabled = false;
				textBox4.Enabled =false;
				textBox5.Enabled =false;
				tb2TextChanged();
			}
		}

		//textBoxtrTextChanged
		private void tb2TextChanged()
		{
			try
			{
				// Partial entries such as an empty box, a lone minus or a lone dot are skipped, so
				// typing can go on without a parse error.
				if(!chBoxMastab.Checked && 
					textBox2.Text != String.Empty &&
					textBox2.Text != "-" &&
					textBox2.Text != ".")
				{
					double help;
					textBox4.Text = textBox2.Text;
					// A negative value gives a symmetric square, so -3 sets both axes to -3..3; a
					// value of 0 or more is doubled for the upper bound, so 2 gives 2..4 on both
					// axes.
					if(double.Parse(textBox2.Text,Globals.NFI)<0)
					{
						help = Math.Abs(double.Parse(textBox2.Text,Globals.NFI));
						textBox3.Text = help.ToString(Globals.NFI);
						textBox5.Text = help.ToString(Globals.NFI);
					}
					else if(textBox2.Text != String.Empty && double.Parse(textBox2.Text,Globals.NFI)>=0) 
					{
						help = Math.Abs(double.Parse(textBox2.Text,Globals.NFI));
						textBox3.Text = ((2 * help)).ToString(Globals.NFI);
						textBox5.Text = ((2 * help)).ToString(Globals.NFI);
					}
				}
		
			}
			catch(Exception ex)
			{
				// Text that still fails to parse, such as 1e, shows the parser's own message.
				MessageBox.Show(ex.Message);
			}
		}
		#region ZOOM 1
		/// <summary>
		/// Draws the grid, then each stored graph, recomputing the graphs whose flags ask for it.
		/// </summary>
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			double StartX,StartY;

			//set the first X value ie. left limit 
			if(firstValueX<=0) 
			{
				// In either branch StartX comes out as -firstValueX*stepBackX, the pixel column of
				// x = 0: 120 for -5..5.
				StartX = Math.Abs(firstValueX * stepBackX);
			}
			else  
			{
				StartX =-1*(firstValueX * stepBackX);
			}
			//set the first Y value ie. top limit
			if(firstValueY<=0) 
			{
				// StartY is the pixel row of y = 0, 5*24 = 120 for the default view.
				StartY = firstValueY *stepBackY;
			}
			else 
			{
				StartY = firstValueY *stepBackY;
			}



			// Set when this pass falls back to the previous scale. The test below is true once 40
			// pixels of step vanish in rounding, which happens when the step has rounded to 0: a
			// range of 0.01 gives 0.01/240, about 0.00004, stored as 0.
			bool defoltScale = false;
			//if you wish to zoom more scale will change
			if(Math.Round(firstValueY,accuracy) == Math.Round(firstValueY-stepY*40,accuracy) || 
			Math.Round(firstValueX,accuracy) == Math.Round(firstValueX+stepX*40,accuracy))
			{
				if(MessageBox.Show(mbText4,
					mBoxWarning,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					// Goes back one history step. No grid is drawn in this pass; the Invalidate
					// brings a second paint at the restored scale.
					double[] tmpArr = backObject.goBack();
					initPolygon(tmpArr[0],
						tmpArr[1],
						tmpArr[2],
						tmpArr[3],
						tmpArr[4]);

					textBox2.Text = tmpArr[0].ToString(Globals.NFI);
					textBox3.Text = tmpArr[1].ToString(Globals.NFI);
					textBox5.Text = tmpArr[3].ToString(Globals.NFI);
					textBox4.Text = tmpArr[2].ToString(Globals.NFI);
					tbGridStep.Text = gridStep.ToString(Globals.NFI);

					defoltScale = true;

					Invalidate();
				}
			}
			
			else 
			{
				// With DGrid checked, the grid routine receives gridStep in world units;
				// unchecked, it receives the pixel spacing dinamicGridStep.
				if(chboxDinGrid.Checked)gridObject.drawStaticGrid(g,StartX,StartY,stepBackX,stepBackY,gridOn,gridStep,firstValueX,firstValueY,stepX,stepY,scaleX,scaleY);
				else gridObject.drawDynamicGrid(g,StartX,StartY,dinamicGridStep,stepBackX,stepBackY,gridOn,lastValueX,lastValueY,firstValueX,firstValueY,stepX,stepY);
			}

			//draw fuctions
			if(created) 
			{
				for (int i=0;i<whichGrafik;i++)
				{
					// Operator precedence makes this ToBeRecalculated or (undo and not
					// defoltScale), so an edited formula is recomputed even during a fall-back
					// pass.
					if( grafika[i].ToBeRecalculated|| undo && !defoltScale) {initValuesNew(grafika[i]);
						grafika[i].ToBeRecalculated = false;
					}
					if( zoom && !defoltScale) initValuesNew(grafika[i]);
					grafika[i].graphPaint(g,grafika[i].funkY);
				}

				// Both flags are cleared after one pass so the recompute happens once per change;
				// they stay set while no graph exists.
				if(undo) undo=false;
				if(zoom) zoom=false;
			}

			// The axis colour follows backGroundColor: white on black, black otherwise.
			if(backGroundColor == Color.Black) coordSysColor = Color.White;
			else  coordSysColor = Color.Black;
		}

		#endregion
		//if we want to change back to first mastab
		private bool mastabIsChanged()
		{
			// Compares only the four bounds, so a new grid step alone counts as unchanged.
			if(	previousFirstValueX != firstValueX ||
				previousFirstValueY != firstValueY ||
				previousLastValueX != lastValueX ||
				previousLastValueY != lastValueY)
				return true;
			else return false;
		}

		/// <summary>
		/// While the button is held, the label follows the pointer and shows the world coordinates
		/// under it.
		/// </summary>
		private void Form1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
				if(mouseDown)
				{
					// Near the left edge (pointer X less than the label width plus 10), the
					// unconditional assignment after the inner tests puts the label 10 px right of
					// the pointer; elsewhere it sits 10 px to the left.
					if((e.X - (labMouse.Width + 10)) < 0)
					{
						if(e.X + labMouse.Width > 240) labMouse.Location = new Point(e.X - labMouse.Width -10,e.Y);
						else if(e.Y < 0) labMouse.Location = new Point(e.X + labMouse.Width +10,e.Y);
						labMouse.Location = new Point(e.X+10,e.Y);
					}
					else labMouse.Location = new Point(e.X - labMouse.Width -10,e.Y);
				
					// x = firstValueX + column*stepX and y = firstValueY - row*stepY; at pixel
					// (120, 60) in the default view that gives -5 + 5.004 = 0.004 and 5 - 2.502 =
					// 2.498.
					labMouse.Text = (Math.Round(firstValueX + e.X *stepX ,accuracy)).ToString(Globals.NFI) + ",\r\n" +
						(Math.Round(firstValueY -  e.Y * stepY ,accuracy)).ToString(Globals.NFI);

				}
			
		}

		//the mouse read-out shows while pressed; with Zoom on, the dragged box is zoomed
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouseDown = true;
			mPressed = new Point(e.X,e.Y);
			zoomPointMouseDown = mPressed;
			labMouse.Visible = true;
			// Calling the move handler shows the read-out at once, before the pointer moves.
			Form1_MouseMove(sender,e);
		}

		private void Form1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mouseDown = false;
			labMouse.Visible = false;
			mUp = new Point(e.X,e.Y);
			// A zoom needs zoom mode and a drag that moved on both axes; a purely horizontal or
			// vertical drag leaves the view alone.
			if(zoomPressed && mUp.X != zoomPointMouseDown.X && mUp.Y != zoomPointMouseDown.Y)
			{
				zoomirane();
				zoom = true;
				// With zoomPressed still true, this call turns zoom mode off and stops the
				// blinking.
				butZoom_Click(butZoom,new System.EventArgs());
				Invalidate();
			}
		}

		private void rbFunkX_CheckedChanged(object sender, System.EventArgs e)
		{
			// The guard makes each handler act only on its own transition, since both radio
			// buttons raise CheckedChanged on every switch.
			if(!funkY)
			{
				labFunk.Text = "f(x)=";
				labFXY.Text = "f(x)=";
				funkY = true;
			}
		}

		private void rbFunkY_CheckedChanged(object sender, System.EventArgs e)
		{
			if(funkY)
			{
				labFunk.Text = "f(y)=";
				labFXY.Text = "f(y)=";
				funkY = false;
			}
		}

		/// <summary>
		/// Toggles zoom mode: turning it on restarts the tick count and the blinking timer, and
		/// turning it off stops the timer and restores the button colours.
		/// </summary>
		private void butZoom_Click(object sender, System.EventArgs e)
		{

			if(zoomPressed)
			{ 
				zoomPressed = false;
				timerZoom.Enabled=false;
				butZoom.ActiveBackColor = Color.Red;
				butZoom.BackColor = Color.Gainsboro;
			}
			else
			{
				zoomPressed = true;
				timerZoom.Enabled = true;
				timerInterval = 0;
			}
		}

		//make a new mastab with zooma on the area chosen
		private void zoomirane()
		{
			// Orders the corners so a drag in any direction gives the same rectangle.
			if(mPressed.X <= mUp.X)
			{
				upperLeft.X = mPressed.X;
				downRight.X = mUp.X;
			}
			else 
			{
				upperLeft.X = mUp.X;
				downRight.X = mPressed.X;
			}

			if(mPressed.Y <= mUp.Y)
			{
				upperLeft.Y = mPressed.Y;
				downRight.Y = mUp.Y;
			}
			else 
			{
				upperLeft.Y = mUp.Y;
				downRight.Y = mPressed.Y;
			}
			//to be valid on love it high is shorter = one  parameter is enough
			double tStep;
			// The longer side of the box fills the new 240-pixel view, and the view stays square:
			// tStep is that side in world units divided by 240. In the default view, a drag from
			// (60,60) to (108,90) has width 48, more than its height of 30; 48*0.0417 = 2.0016,
			// and divided by 240 that rounds to 0.0083.
			if((downRight.X-upperLeft.X)>=(downRight.Y-upperLeft.Y)) 
				tStep = Math.Round(Math.Abs((downRight.X*stepX - upperLeft.X*stepX)/240),accuracy);
			else tStep = Math.Round(Math.Abs((downRight.Y*stepY - upperLeft.Y*stepY)/240),accuracy);
				

			double tb2,tb2Y;
			double tb3,tb3Y;
			// Continuing the example, the left edge is -5 + 60*0.0417 = -2.498 and the right edge
			// -2.498 + 240*0.0083 = -0.506; the top is 5 - 2.502 = 2.498 and the bottom 2.498 -
			// 1.992 = 0.506.
			tb2 = Math.Round(firstValueX+upperLeft.X*stepX,accuracy);
			tb3 = Math.Round(tb2 + 240*tStep,accuracy); 
			//rotate Y to the left
			tb3Y = Math.Round(firstValueY-upperLeft.Y*stepY,accuracy); 
			//set scale
			tb2Y = Math.Round(tb3Y - 240*tStep,accuracy); 
			
			// The new view is set first, so the history record below stores the zoomed bounds in x
			// min, x max, y min, y max order.
			initPolygon(tb2 , tb3 ,tb2Y , tb3Y  ,gridStep);

			//add new mastab to list
			backObject.makeRecord(firstValueX,lastValueX,lastValueY,firstValueY,gridStep);
			//show new scale
			textBox2.Text = tb2.ToString(Globals.NFI);
			textBox3.Text = tb3.ToString(Globals.NFI);
			textBox5.Text = tb3Y.ToString(Globals.NFI);
			textBox4.Text = tb2Y.ToString(Globals.NFI);
			tbGridStep.Text = gridStep.ToString(Globals.NFI);
		}

		private void cbColors_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indexes follow the Add order in the constructor; with no selection (-1) the colour
			// for the next graph stays as it was.
			switch(cbColors.SelectedIndex)
			{
				case 0:  clr = Color.Red; break;
				case 1: clr = Color.Green; break;
				case 2: clr = Color.Blue; break;
				case 3: clr = Color.Yellow; break;
				case 4: clr = Color.Orange; break;
			}
		}

		private void butSetOk_Click(object sender, System.EventArgs e)
		{
			// Applies the settings panel; a combo box with no selection leaves the grid's current
			// colour unchanged.
			try
			{
				if(chBoxGridOnOff.Checked) gridOn = true;
				else gridOn = false;
				panSet.Visible = false;
			
				switch(cbBackColor.SelectedIndex)
				{
					case 0: gridObject.BackGr = Color.White;break;
					case 1: gridObject.BackGr = Color.Black;break;
					case 2: gridObject.BackGr = Color.Gray;break;
					case 3: gridObject.BackGr = Color.DarkGray;break;
					case 4: gridObject.BackGr = Color.LightGray;break;
				}

				switch(cbGridColor.SelectedIndex)
				{
					case 0: gridObject.GridClr = Color.White;break;
					case 1: gridObject.GridClr = Color.Black;break;
					case 2: gridObject.GridClr = Color.Gray;break;
					case 3: gridObject.GridClr = Color.DarkGray;break;
					case 4: gridObject.GridClr = Color.LightGray;break;
				}

				switch(cbPSetXYClr.SelectedIndex)
				{
					case 0: gridObject.XYClr = Color.White;break;
					case 1: gridObject.XYClr = Color.Black;break;
					case 2: gridObject.XYClr = Color.Gray;break;
					case 3: gridObject.XYClr = Color.DarkGray;break;
					case 4: gridObject.XYClr = Color.LightGray;break;
				}

				// A non-numeric spacing throws here, after the panel is hidden and the colours are
				// applied, and the catch shows its message.
				dinamicGridStep = (int.Parse(tbDinamicGridStep.Text,Globals.NFI));
				// A spacing below minDistance is raised to it with a message: 15 becomes 20.
				if(dinamicGridStep<minDistance)
				{
					MessageBox.Show(mbText5+dinamicGridStep.ToString(Globals.NFI)
						+mbText5_1
						+minDistance.ToString(Globals.NFI),
						mBoxError,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					tbDinamicGridStep.Text = minDistance.ToString(Globals.NFI);
					dinamicGridStep = minDistance;
				}

				//setColor for label Mouse 
				labMouse.ForeColor = gridObject.TextClr;//MUST BE TEXT COLOR!!!
				BackColor=gridObject.BackGr;


				Invalidate();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message+mbText6,
					mBoxError,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
			}
		}

		private void butSet_Click(object sender, System.EventArgs e)
		{
			panSet.Visible = true;
		}

		private void butSetCancel_Click(object sender, System.EventArgs e)
		{
			panSet.Visible=false;
		}

		/// <summary>
		/// Only refills the scale boxes with -5..5 and step 1; nothing changes until OK.
		/// </summary>
		private void butDefolt_Click(object sender, System.EventArgs e)
		{
			textBox2.Text = "-5";
			textBox3.Text= "5";
			textBox4.Text ="-5";
			textBox5.Text = "5";
			tbGridStep.Text = "1";
		}

		/// <summary>
		/// Restores the default settings and sets the combo indices to the matching entries (Black,
		/// Dark Gray, White) so the panel shows them.
		/// </summary>
		private void butSetDefolt_Click(object sender, System.EventArgs e)
		{
			gridOn = true;

			gridObject.GridClr = Color.DarkGray;
			gridObject.BackGr = Color.Black;
			BackColor =  gridObject.BackGr;
			gridObject.XYClr = Color.White;

			//setColor for label Mouse 
			labMouse.ForeColor = gridObject.TextClr;

			cbBackColor.SelectedIndex = 1;
			cbGridColor.SelectedIndex = 3;
			cbPSetXYClr.SelectedIndex = 0;
			tbDinamicGridStep.Text = (40).ToString(Globals.NFI);;
			dinamicGridStep = 40;
			chBoxGridOnOff.Checked = true;
			
			panSet.Visible= false;

			Invalidate();
		}

		private void miSettings_Click(object sender, System.EventArgs e)
		{
			panSet.Visible = true;
		}

		private void miFunc_Click_Click(object sender, System.EventArgs e)
		{
			
		}

		private void miView_Click(object sender, System.EventArgs e)
		{
			refreshPanView();
			PanViewFunc.Visible = true;
			if(created) tbEditFunc.Text = grafika[listBoxFunction.SelectedIndex].InputFunction;
		}

		/// <summary>
		/// Remembers the current formula so Cancel can put it back.
		/// </summary>
		private void miSetFunction_Click(object sender, System.EventArgs e)
		{
			functionCancel = tbFunction.Text;
			panFunction.Visible = true;
		}
		//functions 
		private void cbPopulate()
        {
            // Fills the math-function list from the funcToShow column of functionsTbl in graph.sdf
            // beside the executable. cbMathFunc_SelectedIndexChanged reads funcToWrite with a
            // second query and counts rows to match the selected index, so both queries must
            // return the rows in the same order and skip the same rows.
            string fileName = string.Empty;
            string appPath = Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location);
            string connString = "Data Source = " + appPath + "\\graph.sdf";
            SqlCeConnection conn = new SqlCeConnection(connString);
            SqlCeCommand cmd = new SqlCeCommand("SELECT funcToShow FROM functionsTbl", conn);
            try
            {
                conn.Open();
                SqlCeDataReader r = cmd.ExecuteReader();

                while (r.Read())
                {
				
                    if (!Convert.IsDBNull(r.GetString(0)))
                    { 
                        cbMathFunc.Items.Add(r.GetString(0)); 
                    }
                }

            }
            catch (SqlCeException sqlExc)
            {
                MessageBox.Show(sqlExc.Message);
            }
            catch(Exception ex)
            {
				MessageBox.Show(ex.Message);
            }
            finally
            {
                // The connection is closed only if Open succeeded.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            } 
        }
		/// <summary>
		/// Unlike butMastab_Click, this leaves Plot enabled while the panel is open.
		/// </summary>
		private void miSetScale_Click(object sender, System.EventArgs e)
		{
			panel1.Visible = true;
		}

		/// <summary>
		/// OK of the view panel: each edited formula is checked again, and the first one that fails
		/// keeps the panel open, with its text shown in the message.
		/// </summary>
		private void butViewCancel_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			for(int i = 0; i < whichGrafik;i++)
			{
				if(grafika[i].ToBeRecalculated && !Graph.formulaCheck(grafika[i].InputFunction))
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(mbText7 + grafika[i].InputFunction + ".",
						mBoxError,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					return;
				}
			}

			PanViewFunc.Visible = false;
			Cursor.Current = Cursors.Default;
			// Resets the selection and repaints; the repaint shows deletions and recomputes graphs
			// flagged by edits.
			listBoxFunction.SelectedIndex = 0;
			Invalidate();

			
		}

		/// <summary>
		/// The order matters here. Texts are translated first, the starting scale becomes the first
		/// history record so Back has a base, and setting cbColors' index runs its handler, which
		/// makes Red the first graph colour.
		/// </summary>
		private void CalcGraph_Load(object sender, System.EventArgs e)
		{
            try
            {
                ChangeLanguage();
                register.progResgister();
                backObject.makeRecord(firstValueX, lastValueX, lastValueY, firstValueY, gridStep);

                cbBackColor.SelectedIndex = 1; //DARK MODE
                cbGridColor.SelectedIndex = 3;
                cbPSetXYClr.SelectedIndex = 0;
                cbColors.SelectedIndex = 0;
                // The list must be filled before index 1 is chosen. Choosing it appends that row's
                // funcToWrite text to tbFunction, which the next line overwrites with sin(#x);
                // with fewer than two entries the index throws, the catch shows the message, and
                // the formula is not reset.
                cbPopulate();
                cbMathFunc.SelectedIndex = 1;
                tbFunction.Text = "sin(#x)";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Restores the previous history record and refills the boxes from the rounded fields; undo
		/// makes the next Paint recompute each graph.
		/// </summary>
		private void butBack_Click(object sender, System.EventArgs e)
		{
			double[] tmpArr = backObject.goBack();
			initPolygon(tmpArr[0],tmpArr[1],tmpArr[2],tmpArr[3],tmpArr[4]);


			textBox2.Text = firstValueX.ToString(Globals.NFI);
			textBox3.Text = lastValueX.ToString(Globals.NFI);
			textBox5.Text = firstValueY.ToString(Globals.NFI);
			textBox4.Text = lastValueY.ToString(Globals.NFI);
			tbGridStep.Text = gridStep.ToString(Globals.NFI);
		
			undo = true;
			Invalidate();
		}

		private void butFore_Click(object sender, System.EventArgs e)
		{		
			// Works like butBack_Click, but one step forward.
			double[] tmpArr = backObject.goFore();
			initPolygon(tmpArr[0],tmpArr[1],tmpArr[2],tmpArr[3],tmpArr[4]);

			textBox2.Text = firstValueX.ToString(Globals.NFI);
			textBox3.Text = lastValueX.ToString(Globals.NFI);
			textBox5.Text = firstValueY.ToString(Globals.NFI);
			textBox4.Text = lastValueY.ToString(Globals.NFI);
			tbGridStep.Text = gridStep.ToString(Globals.NFI);
		
			undo = true;
			Invalidate();
		}

		private void butCansel_Click(object sender, System.EventArgs e)
		{
			panel1.Visible = false;
		}


		/// <summary>
		/// Runs every 500 ms while zoom mode is on, alternating the button colour.
		/// </summary>
		private void timerZoom_Tick(object sender, System.EventArgs e)
		{
			if(timerInterval % 2 == 0) butZoom.BackColor = Color.Red;
			else butZoom.BackColor = Color.Gainsboro;
			// After 60 half-second ticks (about 30 s) of blinking zoom mode ends.
			if(timerInterval == 60) 
			{
				// This call turns zoom mode off and disables the timer; the count is reset when
				// zoom mode starts again.
				butZoom_Click(butZoom, System.EventArgs.Empty);
				butZoom.BackColor = Color.Gainsboro;
			}
			timerInterval ++;
		}

		/// <summary>
		/// Deletes the selected graph by moving the last one into its slot, which changes the
		/// order: with three graphs, deleting F0 puts the old F2 into slot 0 and leaves two.
		/// Nothing is repainted here; the repaint follows when the panel's OK is pressed.
		/// </summary>
		private void butViewClear_Click(object sender, System.EventArgs e)
		{
			if(whichGrafik > 0 && listBoxFunction.SelectedIndex >= 0)
			{
				grafika[listBoxFunction.SelectedIndex] = grafika[whichGrafik-1];
				whichGrafik--;
				strTmpFunc = String.Empty;
				tbEditFunc.Text = String.Empty;
				refreshPanView();
				if(whichGrafik == 0) created=false;
			}
		}

		private void tbFunction_TextChanged(object sender, System.EventArgs e)
		{
			// tbFunction and the hidden textBox1 mirror each other, so butDraw_Click reads the
			// panel's formula from textBox1.
			textBox1.Text = tbFunction.Text;
		}

		private void butFuncOK_Click(object sender, System.EventArgs e)
		{
			panFunction.Visible = false;
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			tbFunction.Text = textBox1.Text;
		}

		/// <summary>
		/// Appends to the current formula the funcToWrite text of the row that matches the selected
		/// index: with sin(#x)+ typed and index 2 chosen, the third non-null row is added. With no
		/// selection nothing matches and nothing is appended.
		/// </summary>
		private void cbMathFunc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            string appPath = Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().Location);
			string connString = "Data Source = " + appPath + "\\graph.sdf";

			string tmpTbText = tbFunction.Text;
			
			int which = cbMathFunc.SelectedIndex;
			int i = 0;
			SqlCeConnection conn = new SqlCeConnection(connString);
			SqlCeCommand cmd = new SqlCeCommand("SELECT funcToWrite FROM functionsTbl", conn);
			try
			{
				conn.Open();
				SqlCeDataReader r = cmd.ExecuteReader();

				while (r.Read())
				{
					if(!Convert.IsDBNull(r.GetString(0)))
					{ 

						if(i == which)
						{
							tbFunction.Text = tmpTbText + r.GetString(0);
							break;
						}

						i++;	
					}
				}
			}
			catch (SqlCeException sqlExc)
			{
				MessageBox.Show(sqlExc.Message);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
			} 
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Appends the #x token, the same one the default formula sin(#x) uses.
			tbFunction.Text = tbFunction.Text + "#x";
		}

		private void chboxDinGrid_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Repaints so Paint picks the other grid routine.
			Invalidate();
		}

		/// <summary>
		/// Recolours the selected graph with the colour at the chosen index; without a valid
		/// selected graph, a message asks for one. The new colour shows at the next repaint.
		/// </summary>
		private void cbViewPanColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				Color newColor = new Color();
				switch(cbViewPanColor.SelectedIndex)
				{
					case 0:  newColor = Color.Red; break;
					case 1: newColor = Color.Green; break;
					case 2: newColor = Color.Blue; break;
					case 3: newColor = Color.Yellow; break;
					case 4: newColor = Color.Orange; break;
				}
				if(listBoxFunction.SelectedIndex >=0 &&
					listBoxFunction.SelectedIndex < whichGrafik)
				{
					grafika[listBoxFunction.SelectedIndex].Clr = newColor;
					refreshPanView();
				}
				else MessageBox.Show(mbText8,
						 mBoxMessage,
						 MessageBoxButtons.OK,
						 MessageBoxIcon.Warning,
						 MessageBoxDefaultButton.Button1);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			
		}

		private void listBoxFunction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the selected formula into both the edit box and strTmpFunc, or clears both
			// when the selection is out of range.
			if(listBoxFunction.SelectedIndex >=0 &&
				listBoxFunction.SelectedIndex < whichGrafik)
			{
				strTmpFunc = grafika[listBoxFunction.SelectedIndex].InputFunction;
				tbEditFunc.Text = grafika[listBoxFunction.SelectedIndex].InputFunction;
			}
			else
			{
				strTmpFunc = String.Empty;
				tbEditFunc.Text = String.Empty;
			}
		}

		private void tbEditFunc_TextChanged(object sender, System.EventArgs e)
		{
			strTmpFunc = tbEditFunc.Text;
		}

		/// <summary>
		/// Rebuilds the list as F&lt;slot&gt;: formula, so list indices equal slot indices.
		/// ForeColor belongs to the whole list box and is set on each pass, so it ends at the last
		/// graph's colour.
		/// </summary>
		private void refreshPanView()
		{
			listBoxFunction.Items.Clear();
			tbEditFunc.Text = String.Empty;

			for(int i=0;i<whichGrafik;i++)
			{
				listBoxFunction.ForeColor=grafika[i].Clr;
				listBoxFunction.Items.Add("F"+ i.ToString(Globals.NFI) +": "+ grafika[i].InputFunction);
			}
			listBoxFunction.Invalidate();
		}

		/// <summary>
		/// The &gt; button applies the edit-box text to the selected graph when it differs and
		/// passes formulaCheck, flagging the graph for recompute at the next Paint. Any exception,
		/// such as one from having no selection, brings up the select-a-graph message.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(grafika[listBoxFunction.SelectedIndex].InputFunction != strTmpFunc)
				{
					if( Graph.formulaCheck(strTmpFunc) )
					{
						grafika[listBoxFunction.SelectedIndex].ToBeRecalculated = true;
						grafika[listBoxFunction.SelectedIndex].InputFunction = strTmpFunc;
					}
					else MessageBox.Show(mbText2,
							mBoxWarning,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button1);

					refreshPanView();
				}
			}
			catch(Exception)
			{
				MessageBox.Show(mbText9,
					mBoxMessage,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
			}
		}

		private void textBox3_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
			
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void textBox4_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
			
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void textBox5_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
			
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Ends with rbFX checked and both combo boxes holding the formulas of f(x) graphs only;
		/// each combo's ForeColor is set per item and ends at the last such graph's colour.
		/// </summary>
		private void miIntersec_Click(object sender, System.EventArgs e)
		{
		//previous initializition
			rbFX.Checked = true;
			rbFY.Checked = true;
			rbFX.Checked = true;
			panIntersec.Visible = true;
			cbPIntecY1.Items.Clear();
			cbPIntecY2.Items.Clear();
			labPanIntecY1.Text = "f1(x)=";
			labPanIntecY2.Text = "f2(x)=";
			rbFX.Checked = true;
			lbPanIntec.Items.Clear();

			for(int i=0;i<whichGrafik;i++) 
				if(grafika[i].funkY)
				{
					cbPIntecY1.ForeColor = grafika[i].Clr;
					cbPIntecY1.Items.Add(grafika[i].InputFunction);
					cbPIntecY2.ForeColor = grafika[i].Clr;
					cbPIntecY2.Items.Add(grafika[i].InputFunction);
				}
		}

		/// <summary>
		/// Hides the panel, puts back the neutral labels and empties both lists.
		/// </summary>
		private void butPanIntecCancel_Click(object sender, System.EventArgs e)
		{
			panIntersec.Visible = false;
			labPanIntecY1.Text = "Func1=";
			labPanIntecY2.Text = "Func2=";
			cbPIntecY1.Items.Clear();
			cbPIntecY2.Items.Clear();
		}

		/// <summary>
		/// Finds the two chosen graphs and lists their intersections in lbPanIntec. Any exception,
		/// such as one from a combo box with no selection, is swallowed, and nothing is listed.
		/// </summary>
		private void butPanIntecOK_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				//object Intersec will check for itselfs accuracy,firstValueX,lastValueX...
				Graph firstGraf =
					grafika[cbPIntecY1.SelectedIndex];
				// The combo indices count only the graphs of the chosen orientation and need not
				// equal slot indices; the loop below settles each choice by matching the formula
				// text.
				Graph secondGraf =
					grafika[cbPIntecY2.SelectedIndex];

				if(rbFX.Checked)
				{
					// Both combo boxes hold the same list, so cbPIntecY1.Items indexed by the
					// second box's selection gives the second formula.
					for(int i=0;i<whichGrafik;i++)
						if(grafika[i].funkY)
						{
						
							if(grafika[i].InputFunction == cbPIntecY1.Items[cbPIntecY1.SelectedIndex].ToString())
								firstGraf = grafika[i];
							if(grafika[i].InputFunction == cbPIntecY1.Items[cbPIntecY2.SelectedIndex].ToString())
								secondGraf = grafika[i];
						}
					
				}
				else
				{
					for(int i=0;i<whichGrafik;i++)
						if(!grafika[i].funkY)
						{
						
							if(grafika[i].InputFunction == cbPIntecY1.Items[cbPIntecY1.SelectedIndex].ToString())
								firstGraf = grafika[i];
							if(grafika[i].InputFunction == cbPIntecY1.Items[cbPIntecY2.SelectedIndex].ToString())
								secondGraf = grafika[i];
						}
							
				}
				lbPanIntec.Items.Clear();
				// Choosing the same formula twice only shows a message.
				if(firstGraf.InputFunction == secondGraf.InputFunction)
				{
					MessageBox.Show(mbText10,
						mBoxMessage,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
				}
				else
				{
				// Intersec receives the accuracy from the spin box (1 or 2), the x range, and the
				// y bounds as bottom then top, and writes its results into lbPanIntec.
				Intersec intersecObj = new Intersec(firstGraf,
					secondGraf,
					int.Parse(spinAccuracy.Text,Globals.NFI),
					firstValueX,
					lastValueX,
					lastValueY,
					firstValueY);

				intersecObj.intersecCalculation(lbPanIntec);
				}
			}
			catch{}
		}

		/// <summary>
		/// When this button becomes checked, both lists are refilled with f(x) graphs only;
		/// rbFY_CheckedChanged does the same for f(y).
		/// </summary>
		private void rbFX_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbFX.Checked)
			{
				labPanIntecY1.Text = "f1(x)=";
				labPanIntecY2.Text = "f2(x)=";
				cbPIntecY1.Items.Clear();
				cbPIntecY2.Items.Clear();

				for(int i=0;i<whichGrafik;i++)
					if(grafika[i].funkY)
					{
						cbPIntecY1.Items.Add(grafika[i].InputFunction);
						cbPIntecY2.Items.Add(grafika[i].InputFunction);
					}
				RBfunkYFlag=true;
			}
		}

		private void rbFY_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbFY.Checked)
			{
				labPanIntecY1.Text = "f1(y)=";
				labPanIntecY2.Text = "f2(y)=";
				cbPIntecY1.Items.Clear();
				cbPIntecY2.Items.Clear();

				for(int i=0;i<whichGrafik;i++)
					if(!grafika[i].funkY)
					{
						cbPIntecY1.Items.Add(grafika[i].InputFunction);
						cbPIntecY2.Items.Add(grafika[i].InputFunction);
					}
			}
		}

		private void butPInerClose_Click(object sender, System.EventArgs e)
		{
			panIntersec.Visible = false;
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// Hides the panel and restores the formula remembered when it opened; the mirror handler
		/// copies it into textBox1 too.
		/// </summary>
		private void butFuncCancel_Click(object sender, System.EventArgs e)
		{
			panFunction.Visible=false;
			tbFunction.Text = functionCancel;
		}

		/// <summary>
		/// The Languages folder is looked for in the parent of the executable's folder; after the
		/// modal dialog closes, ChangeLanguage reloads every text.
		/// </summary>
		private void miLanguages_Click(object sender, System.EventArgs e)
		{
		try
			{
				Form langForm = new Lang(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + "\\Languages\\");
				langForm.ShowDialog();
				ChangeLanguage();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"System Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Each text key is G-1- plus a control or field name; miHilpH reuses the miHelpM key, and
		/// butFuncCancel reuses the butPanIntecCancel key. The grid object reloads its own texts
		/// last.
		/// </summary>
		private void ChangeLanguage()
		{
			string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			path = System.IO.Path.GetDirectoryName(path);
			CalcGraph.Languages lang = new CalcGraph.Languages(path + "\\Languages\\");
			
			string region = "G-1-";

			butDraw.Text = lang.GetFromStringTable(region + "butDraw");

			butClear.Text = lang.GetFromStringTable(region + "butClear");

			butMastab.Text = lang.GetFromStringTable(region + "butMastab");

			labGridStep.Text = lang.GetFromStringTable(region + "labGridStep");

			butDefolt.Text = lang.GetFromStringTable(region + "butDefolt");

			chBoxMastab.Text = lang.GetFromStringTable(region + "chBoxMastab");

			labColFunc.Text = lang.GetFromStringTable(region + "labColFunc");
								
			AccuracyLab.Text = lang.GetFromStringTable(region + "AccuracyLab");

			Red = lang.GetFromStringTable(region + "Red");

			Green = lang.GetFromStringTable(region + "Green");

			Blue = lang.GetFromStringTable(region + "Blue");

			Yellow = lang.GetFromStringTable(region + "Yellow");

			Orange = lang.GetFromStringTable(region + "Orange");

			butZoom1.Text = lang.GetFromStringTable(region + "butZoom1");

			butSet.Text = lang.GetFromStringTable(region + "butSet");

			White = lang.GetFromStringTable(region + "White");

			Black = lang.GetFromStringTable(region + "Black");

			Gray = lang.GetFromStringTable(region + "Gray");

			DarkGray = lang.GetFromStringTable(region + "DarkGray");

			LightGray = lang.GetFromStringTable(region + "LightGray");

			labPSetXYColor.Text = lang.GetFromStringTable(region + "labPSetXYColor");

			labDinamicStepGrid.Text = lang.GetFromStringTable(region + "labDinamicStepGrid");	

			butSetDefolt.Text = lang.GetFromStringTable(region + "butSetDefolt");

			butSetCancel.Text = lang.GetFromStringTable(region + "butSetCancel");

			chBoxGridOnOff.Text = lang.GetFromStringTable(region + "chBoxGridOnOff");
							
			label13.Text = lang.GetFromStringTable(region + "label13");

			labBacColor.Text = lang.GetFromStringTable(region + "labBacColor");

			miSettings.Text = lang.GetFromStringTable(region + "miSettings");

			miFunc.Text = lang.GetFromStringTable(region + "miFunc");

			miSetFunction.Text = lang.GetFromStringTable(region + "miSetFunction");

			miSetScale.Text = lang.GetFromStringTable(region + "miSetScale");

			miView.Text = lang.GetFromStringTable(region + "miView");

			miIntersec.Text = lang.GetFromStringTable(region + "miIntersec");

			miHelpM.Text = lang.GetFromStringTable(region + "miHelpM");

			miAbout.Text = lang.GetFromStringTable(region + "miAbout");

			miHilpH.Text = lang.GetFromStringTable(region + "miHelpM");

			miFile.Text = lang.GetFromStringTable(region + "miFile");

			miExit.Text = lang.GetFromStringTable(region + "miExit");

			miLanguages.Text = lang.GetFromStringTable(region + "miLanguages");

			labPViewEditFunc.Text = lang.GetFromStringTable(region + "labPViewEditFunc");

			labViewPanColor.Text = lang.GetFromStringTable(region + "labViewPanColor");

			butViewClear.Text = lang.GetFromStringTable(region + "butViewClear");

			labMathFunc.Text = lang.GetFromStringTable(region + "labMathFunc");

			butPInerClose.Text = lang.GetFromStringTable(region + "butPInerClose");

			butPanIntecCancel.Text = lang.GetFromStringTable(region + "butPanIntecCancel");

			butFuncCancel.Text = lang.GetFromStringTable(region + "butPanIntecCancel");
			
		//messages
			mBoxWarning = lang.GetFromStringTable(region + "mBoxWarning");
			mBoxError =  lang.GetFromStringTable(region + "mBoxError");
			mBoxMessage = lang.GetFromStringTable(region + "mBoxMessage");
			mbText1 = lang.GetFromStringTable(region + "mbText1");
			mbText2 = lang.GetFromStringTable(region + "mbText2");
			mbText3 = lang.GetFromStringTable(region + "mbText3");
			mbText4 = lang.GetFromStringTable(region + "mbText4");
			mbText5 = lang.GetFromStringTable(region + "mbText5");
			mbText5_1 = lang.GetFromStringTable(region + "mbText5_1");
			mbText6 = lang.GetFromStringTable(region + "mbText6");
			mbText7 = lang.GetFromStringTable(region + "mbText7");
			mbText8 = lang.GetFromStringTable(region + "mbText8");
			mbText9 = lang.GetFromStringTable(region + "mbText9");
			mbText10 = lang.GetFromStringTable(region + "mbText10");
			mbText11 = lang.GetFromStringTable(region + "mbText11");


			gridObject.ChangeLanguage();

		}

		/// <summary>
		/// Opens the How-to page for the current language. The name from GetLanguageName loses its
		/// first three characters, and a name that ends as English yields
		/// Help_English\GREnglish_How_to.htm beside the executable. An empty name means English.
		/// When the page is missing, a message appears and the English page opens if it exists.
		/// </summary>
		private void miHilpH_Click(object sender, System.EventArgs e)
		{
			string execuatblePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string path = System.IO.Path.GetDirectoryName(execuatblePath);
			string languageName;

			Languages lang = new Languages(path + "\\Languages\\");
			if(lang.GetLanguageName() != String.Empty) 
			{
				languageName = lang.GetLanguageName();
				languageName = languageName.Substring(3);
				
			}
			else  languageName = "English";

			string path2;
			System.IO.FileInfo fi;
			path2 = execuatblePath + @"\Help_" + languageName +@"\GR" + languageName +@"_How_to.htm";
			fi = new System.IO.FileInfo(path2);
			if(fi.Exists) OpenNETCF.Diagnostics.Process.Start(path2);
			else 
			{
				MessageBox.Show("There is no "+ languageName +" help installed.",
					"Info",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);

				System.IO.FileInfo fi2 = new System.IO.FileInfo(execuatblePath + @"\Help_English\GREnglish_How_to.htm");
				if(fi2.Exists) OpenNETCF.Diagnostics.Process.Start(execuatblePath + @"\Help_English\GREnglish_How_to.htm");
			}
		}

		/// <summary>
		/// Uses the same language lookup and English fallback as miHilpH_Click, but for the About
		/// page.
		/// </summary>
		private void miAbout_Click(object sender, System.EventArgs e)
		{
			string execuatblePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string path = System.IO.Path.GetDirectoryName(execuatblePath);
			string languageName;

			Languages lang = new Languages(path + "\\Languages\\");
			if(lang.GetLanguageName() != String.Empty) 
			{
				languageName = lang.GetLanguageName();
				languageName = languageName.Substring(3);
				
			}
			else  languageName = "English";

			string path2;
			System.IO.FileInfo fi;
			path2 = execuatblePath + @"\Help_" + languageName +@"\GR" + languageName +@"_About_GarneBex.htm";
			fi = new System.IO.FileInfo(path2);
			if(fi.Exists) OpenNETCF.Diagnostics.Process.Start(path2);
			else 
			{
				MessageBox.Show("There is no "+ languageName +" help installed.",
					"Info",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);

				System.IO.FileInfo fi2 = new System.IO.FileInfo(execuatblePath + @"\Help_English\GREnglish_About_GarneBex.htm");
				if(fi2.Exists) OpenNETCF.Diagnostics.Process.Start(execuatblePath + @"\Help_English\GREnglish_About_GarneBex.htm");
			}
		}
	#endregion 
	}
}
