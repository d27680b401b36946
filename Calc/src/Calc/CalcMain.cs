/*
 * Runs the main window of a skinnable scientific calculator. The constructor checks the default
 * skin assembly, builds the controls, applies the skin named in the skin file and the captions
 * from the language tables, and ends the application if any of these steps fails. Most key
 * handlers pass their ImageButton to the shared CalcEngine through GetValue. The engine's state
 * (precision, active memory slot, last operation) is then read back to refresh labels and the Mem
 * menu. The Constants menu is filled from a SQL Server CE table, and the Formula menu hands
 * control to another program through an XML status file that a timer polls.
 */
using reg_test;
using System;
using System.Reflection;
using System.Windows.Forms;
using IFD_ImageButton;
using CalvaVan;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;

namespace Calc {
    /// <summary>
    /// Holds every key, display label and menu of the calculator, and owns the CalcEngine that does
    /// the arithmetic. Public members are exposed for code that holds a reference to this form,
    /// such as the engine built with this.
    /// </summary>
    public class CalcMain : Form {
        /// <summary>
        /// Created as the last step of the constructor, so it stays null whenever the constructor
        /// returns early on a failed check.
        /// </summary>
        private reg_test.zennodor_reg register;

        /// <summary>
        /// Full path of the skin assembly, built in SetSkin as SkinDirectory + NameSpace + ".dll".
        /// </summary>
        private string Skin;
        /// <summary>
        /// Skin name read from the skin file. It is used both in the DLL file name and as the
        /// prefix of its manifest resource names.
        /// </summary>
        private string NameSpace;

        /// <summary>
        /// Three ScrollLabel displays: Statement on the top line, Result as the main number, and
        /// MResult under it. Each is set up with its own maximum text length in
        /// InitializeComponent.
        /// </summary>
        public ScrollLabel Statement;
        public ScrollLabel Result;
        public ScrollLabel MResult;
        /// <summary>
        /// Plain labels in the display strip that show the open-bracket count, the current
        /// precision and the active memory slot.
        /// </summary>
        private Label BracketCount;
        private Label Precision;
        private Label MemoryItem;

        /// <summary>
        /// Shared engine, created in InitializeComponentAdditional; every GetValue call and every
        /// precision or memory query goes through it.
        /// </summary>
        public CalcEngine calc;
        private ImageButton but0;
        private ImageButton but1;
        private ImageButton butup;
        private ImageButton butdown;
        private ImageButton but2;
        private ImageButton but3;
        private ImageButton but4;
        private ImageButton but5;
        private ImageButton but6;
        private ImageButton but7;
        private ImageButton but8;
        private ImageButton but9;
        private ImageButton butminus;
        private ImageButton butdiv;
        private ImageButton butmult;
        private ImageButton butpower;
        private ImageButton butsqrt;
        private ImageButton butback;
        private ImageButton butopen;
        private ImageButton butclose;
        private ImageButton butce;
        private ImageButton butc;
        private ImageButton butnfac;
        private ImageButton butln;
        private ImageButton butlog;
        private ImageButton butcotg;
        private ImageButton buttg;
        private ImageButton butcos;
        private ImageButton butsin;
        private ImageButton butmp;
        private ImageButton butmm;
        private ImageButton butmr;
        private ImageButton butmc;
        private ImageButton bute;
        private ImageButton butpi;
        private ImageButton butfe;
        private ImageButton butpercent;
        private ImageButton butabs;
        private ImageButton butasin;
        private ImageButton butacos;
        private ImageButton butatg;
        private ImageButton butacotg;
        private ImageButton butpm;
        private ImageButton butp;
        private ImageButton butres;
        private ImageButton but1divx;
        private ImageButton butplus;
        private MenuItem Memory;
        private MenuItem M1;
        private MenuItem M2;
        private MenuItem M3;
        private MainMenu MainMenu;
        private MenuItem File;
        private MenuItem Exit;
        private MenuItem Constants;
        private ImageButton butshift;
        private ImageButton butans;
        private ImageButton butmin;
        private MenuItem ConstSettings;
        private Panel pnlMemoryValue;
        private Label lblMemoryValue;
        private ImageButton butbrackets;
        private MenuItem menuFormulas;

        /// <summary>
        /// Polls the status file every 1500 ms while the formula program runs. It is enabled only
        /// by menuFormulas_Click and disabled once GetXMLFile sees the reply.
        /// </summary>
        private Timer ChkTimer;

        /// <summary>
        /// Skin images: the display strip (240x60) and the full background (240x320). Both are
        /// added last to Controls, so they sit beneath the keys.
        /// </summary>
        private PictureBox pbDisplay;
        private PictureBox pbBackground;

        /// <summary>
        /// Two pairs of degree and radian keys share a position, each pair holding a plain and a
        /// checked image. Only the plain keys have click handlers, and at start the checked degree
        /// key and the plain radian key are visible.
        /// </summary>
        public ImageButton butRad;
        public ImageButton butRadChecked;
        public ImageButton butDegChecked;
        public ImageButton butDeg;

        private MenuItem menuItem2;
        private MenuItem Skins;
        private MenuItem menuItem5;
        private MenuItem Help;
        private MenuItem About;
        private MenuItem menuHowTo;
        private MenuItem menuLanguages;
        private MenuItem menuItem1;

        #region Display Text Properties

        /// <summary>
        /// Maps the text of the three ScrollLabel displays onto LabelText, and that of the three
        /// small labels onto Text, so callers need not know which control type backs each value.
        /// </summary>
        public string StatementText {
            get { return this.Statement.LabelText; }
            set { this.Statement.LabelText = value; }
        }

        public string ResultText {
            get { return this.Result.LabelText; }
            set { this.Result.LabelText = value; }
        }

        public string MResultText {
            get { return this.MResult.LabelText; }
            set { this.MResult.LabelText = value; }
        }
        public string BracketCountText {
            get { return this.BracketCount.Text; }
            set { this.BracketCount.Text = value; }
        }

        public string PrecisionText {
            get { return this.Precision.Text; }
            set { this.Precision.Text = value; }
        }

        public string MemoryText {
            get { return this.MemoryItem.Text; }
            set { this.MemoryItem.Text = value; }
        }

        #endregion

        /// <summary>
        /// These match the LabelTextMaxLenght values given to Result (16) and MResult (14) in
        /// InitializeComponent.
        /// </summary>
        public int ResultTextLenght = 16;
        public int MResultTextLenght = 14;

        /// <summary>
        /// False at start, which matches the designer state: sin/cos/tg/cotg and M+ are visible,
        /// while their inverse keys and M- are hidden.
        /// </summary>
        private bool shiftPressed = false;

        /// <summary>
        /// Order matters. The default skin assembly must load before InitializeComponent sets the
        /// keys to it. SetSkin needs the controls built, and the engine is created only after the
        /// skin is in place. Each failed step calls Application.Exit and returns, leaving register
        /// null.
        /// </summary>
        public CalcMain() {
            if (!CheckDefaultSkin()) {
                Application.Exit();
                return;
            }
            this.InitializeComponent();
            if (!this.SetSkin()) {
                Application.Exit();
                return;
            }

            this.InitializeComponentAdditional();
            if (!this.SetLanguage()) {
                Application.Exit();
                return;
            }
            register = new zennodor_reg("NorvaZo", "BN1", "CL5");
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            base.Dispose( disposing );
        }

        #region Code generated by the Windows Form Designer.

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CalcMain));
            this.but0 = new IFD_ImageButton.ImageButton();
            this.but1 = new IFD_ImageButton.ImageButton();
            this.butup = new IFD_ImageButton.ImageButton();
            this.butdown = new IFD_ImageButton.ImageButton();
            this.but9 = new IFD_ImageButton.ImageButton();
            this.but8 = new IFD_ImageButton.ImageButton();
            this.but7 = new IFD_ImageButton.ImageButton();
            this.but6 = new IFD_ImageButton.ImageButton();
            this.but5 = new IFD_ImageButton.ImageButton();
            this.but4 = new IFD_ImageButton.ImageButton();
            this.but3 = new IFD_ImageButton.ImageButton();
            this.but2 = new IFD_ImageButton.ImageButton();
            this.butdiv = new IFD_ImageButton.ImageButton();
            this.butmult = new IFD_ImageButton.ImageButton();
            this.butminus = new IFD_ImageButton.ImageButton();
            this.butpower = new IFD_ImageButton.ImageButton();
            this.butsqrt = new IFD_ImageButton.ImageButton();
            this.butback = new IFD_ImageButton.ImageButton();
            this.butclose = new IFD_ImageButton.ImageButton();
            this.butopen = new IFD_ImageButton.ImageButton();
            this.butc = new IFD_ImageButton.ImageButton();
            this.butce = new IFD_ImageButton.ImageButton();
            this.butnfac = new IFD_ImageButton.ImageButton();
            this.butcotg = new IFD_ImageButton.ImageButton();
            this.butlog = new IFD_ImageButton.ImageButton();
            this.butln = new IFD_ImageButton.ImageButton();
            this.buttg = new IFD_ImageButton.ImageButton();
            this.butcos = new IFD_ImageButton.ImageButton();
            this.butsin = new IFD_ImageButton.ImageButton();
            this.butmp = new IFD_ImageButton.ImageButton();
            this.butmm = new IFD_ImageButton.ImageButton();
            this.butmr = new IFD_ImageButton.ImageButton();
            this.butpi = new IFD_ImageButton.ImageButton();
            this.bute = new IFD_ImageButton.ImageButton();
            this.butmc = new IFD_ImageButton.ImageButton();
            this.butfe = new IFD_ImageButton.ImageButton();
            this.butpercent = new IFD_ImageButton.ImageButton();
            this.butshift = new IFD_ImageButton.ImageButton();
            this.butabs = new IFD_ImageButton.ImageButton();
            this.butasin = new IFD_ImageButton.ImageButton();
            this.butacos = new IFD_ImageButton.ImageButton();
            this.butatg = new IFD_ImageButton.ImageButton();
            this.butacotg = new IFD_ImageButton.ImageButton();
            this.butbrackets = new IFD_ImageButton.ImageButton();
            this.butpm = new IFD_ImageButton.ImageButton();
            this.butp = new IFD_ImageButton.ImageButton();
            this.butres = new IFD_ImageButton.ImageButton();
            this.but1divx = new IFD_ImageButton.ImageButton();
            this.butplus = new IFD_ImageButton.ImageButton();
            this.MainMenu = new System.Windows.Forms.MainMenu();
            this.File = new System.Windows.Forms.MenuItem();
            this.Exit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.Skins = new System.Windows.Forms.MenuItem();
            this.menuLanguages = new System.Windows.Forms.MenuItem();
            this.Memory = new System.Windows.Forms.MenuItem();
            this.M1 = new System.Windows.Forms.MenuItem();
            this.M2 = new System.Windows.Forms.MenuItem();
            this.M3 = new System.Windows.Forms.MenuItem();
            this.Constants = new System.Windows.Forms.MenuItem();
            this.menuFormulas = new System.Windows.Forms.MenuItem();
            this.Help = new System.Windows.Forms.MenuItem();
            this.About = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuHowTo = new System.Windows.Forms.MenuItem();
            this.butans = new IFD_ImageButton.ImageButton();
            this.butmin = new IFD_ImageButton.ImageButton();
            this.BracketCount = new System.Windows.Forms.Label();
            this.Precision = new System.Windows.Forms.Label();
            this.MemoryItem = new System.Windows.Forms.Label();
            this.pnlMemoryValue = new System.Windows.Forms.Panel();
            this.lblMemoryValue = new System.Windows.Forms.Label();
            this.ChkTimer = new System.Windows.Forms.Timer();
            this.pbDisplay = new System.Windows.Forms.PictureBox();
            this.pbBackground = new System.Windows.Forms.PictureBox();
            this.butRad = new IFD_ImageButton.ImageButton();
            this.butDegChecked = new IFD_ImageButton.ImageButton();
            this.butDeg = new IFD_ImageButton.ImageButton();
            this.butRadChecked = new IFD_ImageButton.ImageButton();
            this.Statement = new CalvaVan.ScrollLabel();
            this.Result = new CalvaVan.ScrollLabel();
            this.MResult = new CalvaVan.ScrollLabel();
            // 
            // but0
            // 
            this.but0.Action = 0;
            this.but0.AssemblyName = "sknResources.dll";
            this.but0.Image = ((System.Drawing.Image)(resources.GetObject("but0.Image")));
            this.but0.ImagePath = "0.gif";
            this.but0.Location = new System.Drawing.Point(7, 238);
            this.but0.NamespaceName = "sknResources";
            this.but0.Size = new System.Drawing.Size(45, 25);
            this.but0.Type = 0;
            this.but0.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but0_CustomClick);
            // 
            // but1
            // 
            this.but1.Action = 1;
            this.but1.AssemblyName = "sknResources.dll";
            this.but1.Image = ((System.Drawing.Image)(resources.GetObject("but1.Image")));
            this.but1.ImagePath = "1.gif";
            this.but1.Location = new System.Drawing.Point(7, 212);
            this.but1.NamespaceName = "sknResources";
            this.but1.Size = new System.Drawing.Size(45, 25);
            this.but1.Type = 0;
            this.but1.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but1_CustomClick);
            // 
            // butup
            // 
            this.butup.Action = -1;
            this.butup.AssemblyName = "sknResources.dll";
            this.butup.Image = ((System.Drawing.Image)(resources.GetObject("butup.Image")));
            this.butup.ImagePath = "up.gif";
            this.butup.Location = new System.Drawing.Point(56, 23);
            this.butup.NamespaceName = "sknResources";
            this.butup.Size = new System.Drawing.Size(12, 9);
            this.butup.Type = -1;
            this.butup.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butup_CustomClick);
            // 
            // butdown
            // 
            this.butdown.Action = -1;
            this.butdown.AssemblyName = "sknResources.dll";
            this.butdown.Image = ((System.Drawing.Image)(resources.GetObject("butdown.Image")));
            this.butdown.ImagePath = "down.gif";
            this.butdown.Location = new System.Drawing.Point(56, 33);
            this.butdown.NamespaceName = "sknResources";
            this.butdown.Size = new System.Drawing.Size(12, 9);
            this.butdown.Type = -1;
            this.butdown.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butdown_CustomClick);
            // 
            // but9
            // 
            this.but9.Action = 9;
            this.but9.AssemblyName = "sknResources.dll";
            this.but9.Image = ((System.Drawing.Image)(resources.GetObject("but9.Image")));
            this.but9.ImagePath = "9.gif";
            this.but9.Location = new System.Drawing.Point(99, 160);
            this.but9.NamespaceName = "sknResources";
            this.but9.Size = new System.Drawing.Size(45, 25);
            this.but9.Type = 0;
            this.but9.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but9_CustomClick);
            // 
            // but8
            // 
            this.but8.Action = 8;
            this.but8.AssemblyName = "sknResources.dll";
            this.but8.Image = ((System.Drawing.Image)(resources.GetObject("but8.Image")));
            this.but8.ImagePath = "8.gif";
            this.but8.Location = new System.Drawing.Point(53, 160);
            this.but8.NamespaceName = "sknResources";
            this.but8.Size = new System.Drawing.Size(45, 25);
            this.but8.Type = 0;
            this.but8.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but8_CustomClick);
            // 
            // but7
            // 
            this.but7.Action = 7;
            this.but7.AssemblyName = "sknResources.dll";
            this.but7.Image = ((System.Drawing.Image)(resources.GetObject("but7.Image")));
            this.but7.ImagePath = "7.gif";
            this.but7.Location = new System.Drawing.Point(7, 160);
            this.but7.NamespaceName = "sknResources";
            this.but7.Size = new System.Drawing.Size(45, 25);
            this.but7.Type = 0;
            this.but7.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but7_CustomClick);
            // 
            // but6
            // 
            this.but6.Action = 6;
            this.but6.AssemblyName = "sknResources.dll";
            this.but6.Image = ((System.Drawing.Image)(resources.GetObject("but6.Image")));
            this.but6.ImagePath = "6.gif";
            this.but6.Location = new System.Drawing.Point(99, 186);
            this.but6.NamespaceName = "sknResources";
            this.but6.Size = new System.Drawing.Size(45, 25);
            this.but6.Type = 0;
            this.but6.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but6_CustomClick);
            // 
            // but5
            // 
            this.but5.Action = 5;
            this.but5.AssemblyName = "sknResources.dll";
            this.but5.Image = ((System.Drawing.Image)(resources.GetObject("but5.Image")));
            this.but5.ImagePath = "5.gif";
            this.but5.Location = new System.Drawing.Point(53, 186);
            this.but5.NamespaceName = "sknResources";
            this.but5.Size = new System.Drawing.Size(45, 25);
            this.but5.Type = 0;
            this.but5.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but5_CustomClick);
            // 
            // but4
            // 
            this.but4.Action = 4;
            this.but4.AssemblyName = "sknResources.dll";
            this.but4.Image = ((System.Drawing.Image)(resources.GetObject("but4.Image")));
            this.but4.ImagePath = "4.gif";
            this.but4.Location = new System.Drawing.Point(7, 186);
            this.but4.NamespaceName = "sknResources";
            this.but4.Size = new System.Drawing.Size(45, 25);
            this.but4.Type = 0;
            this.but4.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but4_CustomClick);
            // 
            // but3
            // 
            this.but3.Action = 3;
            this.but3.AssemblyName = "sknResources.dll";
            this.but3.Image = ((System.Drawing.Image)(resources.GetObject("but3.Image")));
            this.but3.ImagePath = "3.gif";
            this.but3.Location = new System.Drawing.Point(99, 212);
            this.but3.NamespaceName = "sknResources";
            this.but3.Size = new System.Drawing.Size(45, 25);
            this.but3.Type = 0;
            this.but3.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but3_CustomClick);
            // 
            // but2
            // 
            this.but2.Action = 2;
            this.but2.AssemblyName = "sknResources.dll";
            this.but2.Image = ((System.Drawing.Image)(resources.GetObject("but2.Image")));
            this.but2.ImagePath = "2.gif";
            this.but2.Location = new System.Drawing.Point(53, 212);
            this.but2.NamespaceName = "sknResources";
            this.but2.Size = new System.Drawing.Size(45, 25);
            this.but2.Type = 0;
            this.but2.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but2_CustomClick);
            // 
            // butdiv
            // 
            this.butdiv.Action = 3;
            this.butdiv.AssemblyName = "sknResources.dll";
            this.butdiv.Image = ((System.Drawing.Image)(resources.GetObject("butdiv.Image")));
            this.butdiv.ImagePath = "div.gif";
            this.butdiv.Location = new System.Drawing.Point(191, 186);
            this.butdiv.NamespaceName = "sknResources";
            this.butdiv.Size = new System.Drawing.Size(45, 25);
            this.butdiv.Type = 1;
            this.butdiv.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butdiv_CustomClick);
            // 
            // butmult
            // 
            this.butmult.Action = 2;
            this.butmult.AssemblyName = "sknResources.dll";
            this.butmult.Image = ((System.Drawing.Image)(resources.GetObject("butmult.Image")));
            this.butmult.ImagePath = "mult.gif";
            this.butmult.Location = new System.Drawing.Point(145, 186);
            this.butmult.NamespaceName = "sknResources";
            this.butmult.Size = new System.Drawing.Size(45, 25);
            this.butmult.Type = 1;
            this.butmult.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmult_CustomClick);
            // 
            // butminus
            // 
            this.butminus.Action = 1;
            this.butminus.AssemblyName = "sknResources.dll";
            this.butminus.Image = ((System.Drawing.Image)(resources.GetObject("butminus.Image")));
            this.butminus.ImagePath = "minus.gif";
            this.butminus.Location = new System.Drawing.Point(191, 212);
            this.butminus.NamespaceName = "sknResources";
            this.butminus.Size = new System.Drawing.Size(45, 25);
            this.butminus.Type = 1;
            this.butminus.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butminus_CustomClick);
            // 
            // butpower
            // 
            this.butpower.Action = 10;
            this.butpower.AssemblyName = "sknResources.dll";
            this.butpower.Image = ((System.Drawing.Image)(resources.GetObject("butpower.Image")));
            this.butpower.ImagePath = "power.gif";
            this.butpower.Location = new System.Drawing.Point(199, 132);
            this.butpower.NamespaceName = "sknResources";
            this.butpower.Size = new System.Drawing.Size(37, 21);
            this.butpower.Type = 2;
            this.butpower.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butpower_CustomClick);
            // 
            // butsqrt
            // 
            this.butsqrt.Action = 9;
            this.butsqrt.AssemblyName = "sknResources.dll";
            this.butsqrt.Image = ((System.Drawing.Image)(resources.GetObject("butsqrt.Image")));
            this.butsqrt.ImagePath = "sqrt.gif";
            this.butsqrt.Location = new System.Drawing.Point(122, 132);
            this.butsqrt.NamespaceName = "sknResources";
            this.butsqrt.Size = new System.Drawing.Size(37, 21);
            this.butsqrt.Type = 2;
            this.butsqrt.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butsqrt_CustomClick);
            // 
            // butback
            // 
            this.butback.Action = 0;
            this.butback.AssemblyName = "sknResources.dll";
            this.butback.Image = ((System.Drawing.Image)(resources.GetObject("butback.Image")));
            this.butback.ImagePath = "back.gif";
            this.butback.Location = new System.Drawing.Point(161, 66);
            this.butback.NamespaceName = "sknResources";
            this.butback.Size = new System.Drawing.Size(37, 21);
            this.butback.Type = 5;
            this.butback.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butback_CustomClick);
            // 
            // butclose
            // 
            this.butclose.Action = 3;
            this.butclose.AssemblyName = "sknResources.dll";
            this.butclose.Image = ((System.Drawing.Image)(resources.GetObject("butclose.Image")));
            this.butclose.ImagePath = "close.gif";
            this.butclose.Location = new System.Drawing.Point(191, 160);
            this.butclose.NamespaceName = "sknResources";
            this.butclose.Size = new System.Drawing.Size(45, 25);
            this.butclose.Type = 6;
            this.butclose.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butclose_CustomClick);
            // 
            // butopen
            // 
            this.butopen.Action = 2;
            this.butopen.AssemblyName = "sknResources.dll";
            this.butopen.Image = ((System.Drawing.Image)(resources.GetObject("butopen.Image")));
            this.butopen.ImagePath = "open.gif";
            this.butopen.Location = new System.Drawing.Point(145, 160);
            this.butopen.NamespaceName = "sknResources";
            this.butopen.Size = new System.Drawing.Size(45, 25);
            this.butopen.Type = 6;
            this.butopen.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butopen_CustomClick);
            // 
            // butc
            // 
            this.butc.Action = 1;
            this.butc.AssemblyName = "sknResources.dll";
            this.butc.Image = ((System.Drawing.Image)(resources.GetObject("butc.Image")));
            this.butc.ImagePath = "c.gif";
            this.butc.Location = new System.Drawing.Point(199, 66);
            this.butc.NamespaceName = "sknResources";
            this.butc.Size = new System.Drawing.Size(37, 21);
            this.butc.Type = 5;
            this.butc.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butc_CustomClick);
            // 
            // butce
            // 
            this.butce.Action = 2;
            this.butce.AssemblyName = "sknResources.dll";
            this.butce.Image = ((System.Drawing.Image)(resources.GetObject("butce.Image")));
            this.butce.ImagePath = "ce.gif";
            this.butce.Location = new System.Drawing.Point(122, 66);
            this.butce.NamespaceName = "sknResources";
            this.butce.Size = new System.Drawing.Size(37, 21);
            this.butce.Type = 5;
            this.butce.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butce_CustomClick);
            // 
            // butnfac
            // 
            this.butnfac.Action = 11;
            this.butnfac.AssemblyName = "sknResources.dll";
            this.butnfac.Image = ((System.Drawing.Image)(resources.GetObject("butnfac.Image")));
            this.butnfac.ImagePath = "nfac.gif";
            this.butnfac.Location = new System.Drawing.Point(199, 110);
            this.butnfac.NamespaceName = "sknResources";
            this.butnfac.Size = new System.Drawing.Size(37, 21);
            this.butnfac.Type = 2;
            this.butnfac.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butnfac_CustomClick);
            // 
            // butcotg
            // 
            this.butcotg.Action = 3;
            this.butcotg.AssemblyName = "sknResources.dll";
            this.butcotg.Image = ((System.Drawing.Image)(resources.GetObject("butcotg.Image")));
            this.butcotg.ImagePath = "cotg.gif";
            this.butcotg.Location = new System.Drawing.Point(122, 110);
            this.butcotg.NamespaceName = "sknResources";
            this.butcotg.Size = new System.Drawing.Size(37, 21);
            this.butcotg.Type = 2;
            this.butcotg.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butcotg_CustomClick);
            // 
            // butlog
            // 
            this.butlog.Action = 5;
            this.butlog.AssemblyName = "sknResources.dll";
            this.butlog.Image = ((System.Drawing.Image)(resources.GetObject("butlog.Image")));
            this.butlog.ImagePath = "log.gif";
            this.butlog.Location = new System.Drawing.Point(45, 132);
            this.butlog.NamespaceName = "sknResources";
            this.butlog.Size = new System.Drawing.Size(37, 21);
            this.butlog.Type = 2;
            this.butlog.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butlog_CustomClick);
            // 
            // butln
            // 
            this.butln.Action = 4;
            this.butln.AssemblyName = "sknResources.dll";
            this.butln.Image = ((System.Drawing.Image)(resources.GetObject("butln.Image")));
            this.butln.ImagePath = "ln.gif";
            this.butln.Location = new System.Drawing.Point(83, 132);
            this.butln.NamespaceName = "sknResources";
            this.butln.Size = new System.Drawing.Size(37, 21);
            this.butln.Type = 2;
            this.butln.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butln_CustomClick);
            // 
            // buttg
            // 
            this.buttg.Action = 2;
            this.buttg.AssemblyName = "sknResources.dll";
            this.buttg.Image = ((System.Drawing.Image)(resources.GetObject("buttg.Image")));
            this.buttg.ImagePath = "tg.gif";
            this.buttg.Location = new System.Drawing.Point(83, 110);
            this.buttg.NamespaceName = "sknResources";
            this.buttg.Size = new System.Drawing.Size(37, 21);
            this.buttg.Type = 2;
            this.buttg.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.buttg_CustomClick);
            // 
            // butcos
            // 
            this.butcos.Action = 1;
            this.butcos.AssemblyName = "sknResources.dll";
            this.butcos.Image = ((System.Drawing.Image)(resources.GetObject("butcos.Image")));
            this.butcos.ImagePath = "cos.gif";
            this.butcos.Location = new System.Drawing.Point(45, 110);
            this.butcos.NamespaceName = "sknResources";
            this.butcos.Size = new System.Drawing.Size(37, 21);
            this.butcos.Type = 2;
            this.butcos.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butcos_CustomClick);
            // 
            // butsin
            // 
            this.butsin.Action = 0;
            this.butsin.AssemblyName = "sknResources.dll";
            this.butsin.Image = ((System.Drawing.Image)(resources.GetObject("butsin.Image")));
            this.butsin.ImagePath = "sin.gif";
            this.butsin.Location = new System.Drawing.Point(7, 110);
            this.butsin.NamespaceName = "sknResources";
            this.butsin.Size = new System.Drawing.Size(37, 21);
            this.butsin.Type = 2;
            this.butsin.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butsin_CustomClick);
            // 
            // butmp
            // 
            this.butmp.Action = 0;
            this.butmp.AssemblyName = "sknResources.dll";
            this.butmp.Image = ((System.Drawing.Image)(resources.GetObject("butmp.Image")));
            this.butmp.ImagePath = "mp.gif";
            this.butmp.Location = new System.Drawing.Point(45, 88);
            this.butmp.NamespaceName = "sknResources";
            this.butmp.Size = new System.Drawing.Size(37, 21);
            this.butmp.Type = 3;
            this.butmp.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmp_CustomClick);
            // 
            // butmm
            // 
            this.butmm.Action = 1;
            this.butmm.AssemblyName = "sknResources.dll";
            this.butmm.Image = ((System.Drawing.Image)(resources.GetObject("butmm.Image")));
            this.butmm.ImagePath = "mm.gif";
            this.butmm.Location = new System.Drawing.Point(45, 88);
            this.butmm.NamespaceName = "sknResources";
            this.butmm.Size = new System.Drawing.Size(37, 21);
            this.butmm.Type = 3;
            this.butmm.Visible = false;
            this.butmm.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmm_CustomClick);
            // 
            // butmr
            // 
            this.butmr.Action = 2;
            this.butmr.AssemblyName = "sknResources.dll";
            this.butmr.Image = ((System.Drawing.Image)(resources.GetObject("butmr.Image")));
            this.butmr.ImagePath = "mr.gif";
            this.butmr.Location = new System.Drawing.Point(83, 88);
            this.butmr.NamespaceName = "sknResources";
            this.butmr.Size = new System.Drawing.Size(37, 21);
            this.butmr.Type = 3;
            this.butmr.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmr_CustomClick);
            // 
            // butpi
            // 
            this.butpi.Action = 0;
            this.butpi.AssemblyName = "sknResources.dll";
            this.butpi.Image = ((System.Drawing.Image)(resources.GetObject("butpi.Image")));
            this.butpi.ImagePath = "pi.gif";
            this.butpi.Location = new System.Drawing.Point(199, 88);
            this.butpi.NamespaceName = "sknResources";
            this.butpi.Size = new System.Drawing.Size(37, 21);
            this.butpi.Type = 4;
            this.butpi.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butpi_CustomClick);
            // 
            // bute
            // 
            this.bute.Action = 1;
            this.bute.AssemblyName = "sknResources.dll";
            this.bute.Image = ((System.Drawing.Image)(resources.GetObject("bute.Image")));
            this.bute.ImagePath = "e.gif";
            this.bute.Location = new System.Drawing.Point(161, 88);
            this.bute.NamespaceName = "sknResources";
            this.bute.Size = new System.Drawing.Size(37, 21);
            this.bute.Type = 4;
            this.bute.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.bute_CustomClick);
            // 
            // butmc
            // 
            this.butmc.Action = 3;
            this.butmc.AssemblyName = "sknResources.dll";
            this.butmc.Image = ((System.Drawing.Image)(resources.GetObject("butmc.Image")));
            this.butmc.ImagePath = "mc.gif";
            this.butmc.Location = new System.Drawing.Point(122, 88);
            this.butmc.NamespaceName = "sknResources";
            this.butmc.Size = new System.Drawing.Size(37, 21);
            this.butmc.Type = 3;
            this.butmc.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmc_CustomClick);
            // 
            // butfe
            // 
            this.butfe.Action = 7;
            this.butfe.AssemblyName = "sknResources.dll";
            this.butfe.Image = ((System.Drawing.Image)(resources.GetObject("butfe.Image")));
            this.butfe.ImagePath = "fe.gif";
            this.butfe.Location = new System.Drawing.Point(45, 66);
            this.butfe.NamespaceName = "sknResources";
            this.butfe.Size = new System.Drawing.Size(37, 21);
            this.butfe.Type = 2;
            this.butfe.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butfe_CustomClick);
            // 
            // butpercent
            // 
            this.butpercent.Action = 12;
            this.butpercent.AssemblyName = "sknResources.dll";
            this.butpercent.Image = ((System.Drawing.Image)(resources.GetObject("butpercent.Image")));
            this.butpercent.ImagePath = "percent.gif";
            this.butpercent.Location = new System.Drawing.Point(161, 110);
            this.butpercent.NamespaceName = "sknResources";
            this.butpercent.Size = new System.Drawing.Size(37, 21);
            this.butpercent.Type = 2;
            this.butpercent.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butpercent_CustomClick);
            // 
            // butshift
            // 
            this.butshift.Action = 4;
            this.butshift.AssemblyName = "sknResources.dll";
            this.butshift.Image = ((System.Drawing.Image)(resources.GetObject("butshift.Image")));
            this.butshift.ImagePath = "shift.gif";
            this.butshift.Location = new System.Drawing.Point(7, 66);
            this.butshift.NamespaceName = "sknResources";
            this.butshift.Size = new System.Drawing.Size(37, 21);
            this.butshift.Type = 6;
            this.butshift.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butshift_CustomClick);
            // 
            // butabs
            // 
            this.butabs.Action = 13;
            this.butabs.AssemblyName = "sknResources.dll";
            this.butabs.Image = ((System.Drawing.Image)(resources.GetObject("butabs.Image")));
            this.butabs.ImagePath = "abs.gif";
            this.butabs.Location = new System.Drawing.Point(7, 132);
            this.butabs.NamespaceName = "sknResources";
            this.butabs.Size = new System.Drawing.Size(37, 21);
            this.butabs.Type = 2;
            this.butabs.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butabs_CustomClick);
            // 
            // butasin
            // 
            this.butasin.Action = 14;
            this.butasin.AssemblyName = "sknResources.dll";
            this.butasin.Image = ((System.Drawing.Image)(resources.GetObject("butasin.Image")));
            this.butasin.ImagePath = "arcsin.gif";
            this.butasin.Location = new System.Drawing.Point(7, 110);
            this.butasin.NamespaceName = "sknResources";
            this.butasin.Size = new System.Drawing.Size(37, 21);
            this.butasin.Type = 2;
            this.butasin.Visible = false;
            this.butasin.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butasin_CustomClick);
            // 
            // butacos
            // 
            this.butacos.Action = 15;
            this.butacos.AssemblyName = "sknResources.dll";
            this.butacos.Image = ((System.Drawing.Image)(resources.GetObject("butacos.Image")));
            this.butacos.ImagePath = "arccos.gif";
            this.butacos.Location = new System.Drawing.Point(45, 110);
            this.butacos.NamespaceName = "sknResources";
            this.butacos.Size = new System.Drawing.Size(37, 21);
            this.butacos.Type = 2;
            this.butacos.Visible = false;
            this.butacos.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butacos_CustomClick);
            // 
            // butatg
            // 
            this.butatg.Action = 16;
            this.butatg.AssemblyName = "sknResources.dll";
            this.butatg.Image = ((System.Drawing.Image)(resources.GetObject("butatg.Image")));
            this.butatg.ImagePath = "arctg.gif";
            this.butatg.Location = new System.Drawing.Point(83, 110);
            this.butatg.NamespaceName = "sknResources";
            this.butatg.Size = new System.Drawing.Size(37, 21);
            this.butatg.Type = 2;
            this.butatg.Visible = false;
            this.butatg.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butatg_CustomClick);
            // 
            // butacotg
            // 
            this.butacotg.Action = 17;
            this.butacotg.AssemblyName = "sknResources.dll";
            this.butacotg.Image = ((System.Drawing.Image)(resources.GetObject("butacotg.Image")));
            this.butacotg.ImagePath = "arccotg.gif";
            this.butacotg.Location = new System.Drawing.Point(122, 110);
            this.butacotg.NamespaceName = "sknResources";
            this.butacotg.Size = new System.Drawing.Size(37, 21);
            this.butacotg.Type = 2;
            this.butacotg.Visible = false;
            this.butacotg.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butacotg_CustomClick);
            // 
            // butbrackets
            // 
            this.butbrackets.Action = 5;
            this.butbrackets.AssemblyName = "sknResources.dll";
            this.butbrackets.Image = ((System.Drawing.Image)(resources.GetObject("butbrackets.Image")));
            this.butbrackets.ImagePath = "brackets.gif";
            this.butbrackets.Location = new System.Drawing.Point(83, 66);
            this.butbrackets.NamespaceName = "sknResources";
            this.butbrackets.Size = new System.Drawing.Size(37, 21);
            this.butbrackets.Type = 6;
            this.butbrackets.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butbrackets_CustomClick);
            // 
            // butpm
            // 
            this.butpm.Action = 1;
            this.butpm.AssemblyName = "sknResources.dll";
            this.butpm.Image = ((System.Drawing.Image)(resources.GetObject("butpm.Image")));
            this.butpm.ImagePath = "pm.gif";
            this.butpm.Location = new System.Drawing.Point(99, 238);
            this.butpm.NamespaceName = "sknResources";
            this.butpm.Size = new System.Drawing.Size(45, 25);
            this.butpm.Type = 6;
            this.butpm.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butpm_CustomClick);
            // 
            // butp
            // 
            this.butp.Action = 0;
            this.butp.AssemblyName = "sknResources.dll";
            this.butp.Image = ((System.Drawing.Image)(resources.GetObject("butp.Image")));
            this.butp.ImagePath = "p.gif";
            this.butp.Location = new System.Drawing.Point(53, 238);
            this.butp.NamespaceName = "sknResources";
            this.butp.Size = new System.Drawing.Size(45, 25);
            this.butp.Type = 6;
            this.butp.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butp_CustomClick);
            // 
            // butres
            // 
            this.butres.Action = 6;
            this.butres.AssemblyName = "sknResources.dll";
            this.butres.Image = ((System.Drawing.Image)(resources.GetObject("butres.Image")));
            this.butres.ImagePath = "res.gif";
            this.butres.Location = new System.Drawing.Point(191, 238);
            this.butres.NamespaceName = "sknResources";
            this.butres.Size = new System.Drawing.Size(45, 25);
            this.butres.Type = 2;
            this.butres.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butres_CustomClick);
            // 
            // but1divx
            // 
            this.but1divx.Action = 8;
            this.but1divx.AssemblyName = "sknResources.dll";
            this.but1divx.Image = ((System.Drawing.Image)(resources.GetObject("but1divx.Image")));
            this.but1divx.ImagePath = "1divx.gif";
            this.but1divx.Location = new System.Drawing.Point(161, 132);
            this.but1divx.NamespaceName = "sknResources";
            this.but1divx.Size = new System.Drawing.Size(37, 21);
            this.but1divx.Type = 2;
            this.but1divx.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.but1divx_CustomClick);
            // 
            // butplus
            // 
            this.butplus.Action = 0;
            this.butplus.AssemblyName = "sknResources.dll";
            this.butplus.Image = ((System.Drawing.Image)(resources.GetObject("butplus.Image")));
            this.butplus.ImagePath = "plus.gif";
            this.butplus.Location = new System.Drawing.Point(145, 212);
            this.butplus.NamespaceName = "sknResources";
            this.butplus.Size = new System.Drawing.Size(45, 25);
            this.butplus.Type = 1;
            this.butplus.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butplus_CustomClick);
            // 
            // MainMenu
            // 
            this.MainMenu.MenuItems.Add(this.File);
            this.MainMenu.MenuItems.Add(this.Memory);
            this.MainMenu.MenuItems.Add(this.Constants);
            this.MainMenu.MenuItems.Add(this.menuFormulas);
            this.MainMenu.MenuItems.Add(this.Help);
            // 
            // File
            // 
            this.File.MenuItems.Add(this.Exit);
            this.File.MenuItems.Add(this.menuItem2);
            this.File.MenuItems.Add(this.Skins);
            this.File.MenuItems.Add(this.menuLanguages);
            this.File.Text = "File";
            this.File.Click += new System.EventHandler(this.File_Click);
            // 
            // Exit
            // 
            this.Exit.Text = "Exit";
            this.Exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // Skins
            // 
            this.Skins.Text = "Skins";
            this.Skins.Click += new System.EventHandler(this.Skins_Click);
            // 
            // menuLanguages
            // 
            this.menuLanguages.Text = "Languages";
            this.menuLanguages.Click += new System.EventHandler(this.menuLanguages_Click);
            // 
            // Memory
            // 
            this.Memory.MenuItems.Add(this.M1);
            this.Memory.MenuItems.Add(this.M2);
            this.Memory.MenuItems.Add(this.M3);
            this.Memory.Text = "Mem";
            // 
            // M1
            // 
            this.M1.Checked = true;
            this.M1.Text = "M1 (Empty)";
            this.M1.Click += new System.EventHandler(this.M1_Click);
            // 
            // M2
            // 
            this.M2.Text = "M2 (Empty)";
            this.M2.Click += new System.EventHandler(this.M2_Click);
            // 
            // M3
            // 
            this.M3.Text = "M3 (Empty)";
            this.M3.Click += new System.EventHandler(this.M3_Click);
            // 
            // Constants
            // 
            this.Constants.Text = "Constant";
            // 
            // menuFormulas
            // 
            this.menuFormulas.Text = "Formula";
            this.menuFormulas.Click += new System.EventHandler(this.menuFormulas_Click);
            // 
            // Help
            // 
            this.Help.MenuItems.Add(this.About);
            this.Help.MenuItems.Add(this.menuItem5);
            this.Help.MenuItems.Add(this.menuHowTo);
            this.Help.Text = "Help";
            // 
            // About
            // 
            this.About.Text = "About";
            this.About.Click += new System.EventHandler(this.About_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // menuHowTo
            // 
            this.menuHowTo.Text = "How To ?";
            this.menuHowTo.Click += new System.EventHandler(this.menuHowTo_Click);
            // 
            // butans
            // 
            this.butans.Action = 4;
            this.butans.AssemblyName = "sknResources.dll";
            this.butans.Image = ((System.Drawing.Image)(resources.GetObject("butans.Image")));
            this.butans.ImagePath = "ans.gif";
            this.butans.Location = new System.Drawing.Point(145, 238);
            this.butans.NamespaceName = "sknResources";
            this.butans.Size = new System.Drawing.Size(45, 25);
            this.butans.Type = 3;
            this.butans.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butans_CustomClick);
            // 
            // butmin
            // 
            this.butmin.Action = 5;
            this.butmin.AssemblyName = "sknResources.dll";
            this.butmin.Image = ((System.Drawing.Image)(resources.GetObject("butmin.Image")));
            this.butmin.ImagePath = "min.gif";
            this.butmin.Location = new System.Drawing.Point(7, 88);
            this.butmin.NamespaceName = "sknResources";
            this.butmin.Size = new System.Drawing.Size(37, 21);
            this.butmin.Type = 3;
            this.butmin.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butmin_CustomClick);
            // 
            // BracketCount
            // 
            this.BracketCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.BracketCount.Location = new System.Drawing.Point(7, 25);
            this.BracketCount.Size = new System.Drawing.Size(20, 15);
            this.BracketCount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Precision
            // 
            this.Precision.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Precision.Location = new System.Drawing.Point(33, 25);
            this.Precision.Size = new System.Drawing.Size(20, 15);
            this.Precision.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MemoryItem
            // 
            this.MemoryItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.MemoryItem.Location = new System.Drawing.Point(74, 25);
            this.MemoryItem.Size = new System.Drawing.Size(20, 15);
            this.MemoryItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.MemoryItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MemoryItem_MouseDown);
            this.MemoryItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CalcMain_MouseUp);
            // 
            // pnlMemoryValue
            // 
            this.pnlMemoryValue.BackColor = System.Drawing.Color.Gold;
            this.pnlMemoryValue.Controls.Add(this.lblMemoryValue);
            this.pnlMemoryValue.Location = new System.Drawing.Point(7, 6);
            this.pnlMemoryValue.Size = new System.Drawing.Size(227, 15);
            this.pnlMemoryValue.Visible = false;
            // 
            // lblMemoryValue
            // 
            this.lblMemoryValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblMemoryValue.Size = new System.Drawing.Size(230, 15);
            // 
            // ChkTimer
            // 
            this.ChkTimer.Interval = 1500;
            this.ChkTimer.Tick += new System.EventHandler(this.ChkTimer_Tick);
            // 
            // pbDisplay
            // 
            this.pbDisplay.Size = new System.Drawing.Size(240, 60);
            // 
            // pbBackground
            // 
            this.pbBackground.Size = new System.Drawing.Size(240, 320);
            // 
            // butRad
            // 
            this.butRad.Action = 1;
            this.butRad.AssemblyName = "sknResources.dll";
            this.butRad.Image = ((System.Drawing.Image)(resources.GetObject("butRad.Image")));
            this.butRad.ImagePath = "rad.gif";
            this.butRad.Location = new System.Drawing.Point(67, 47);
            this.butRad.NamespaceName = "sknResources";
            this.butRad.Size = new System.Drawing.Size(62, 16);
            this.butRad.Type = 7;
            this.butRad.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butRad_CustomClick);
            // 
            // butDegChecked
            // 
            this.butDegChecked.Action = 2;
            this.butDegChecked.AssemblyName = "sknResources.dll";
            this.butDegChecked.Image = ((System.Drawing.Image)(resources.GetObject("butDegChecked.Image")));
            this.butDegChecked.ImagePath = "deg_checked.gif";
            this.butDegChecked.Location = new System.Drawing.Point(5, 47);
            this.butDegChecked.NamespaceName = "sknResources";
            this.butDegChecked.Size = new System.Drawing.Size(62, 16);
            this.butDegChecked.Type = 7;
            // 
            // butDeg
            // 
            this.butDeg.Action = 0;
            this.butDeg.AssemblyName = "sknResources.dll";
            this.butDeg.Image = ((System.Drawing.Image)(resources.GetObject("butDeg.Image")));
            this.butDeg.ImagePath = "deg.gif";
            this.butDeg.Location = new System.Drawing.Point(5, 47);
            this.butDeg.NamespaceName = "sknResources";
            this.butDeg.Size = new System.Drawing.Size(62, 16);
            this.butDeg.Type = 7;
            this.butDeg.Visible = false;
            this.butDeg.CustomClick += new IFD_ImageButton.ImageButtonEventHandler(this.butDeg_CustomClick);
            // 
            // butRadChecked
            // 
            this.butRadChecked.Action = 3;
            this.butRadChecked.AssemblyName = "sknResources.dll";
            this.butRadChecked.Image = ((System.Drawing.Image)(resources.GetObject("butRadChecked.Image")));
            this.butRadChecked.ImagePath = "rad_checked.gif";
            this.butRadChecked.Location = new System.Drawing.Point(67, 47);
            this.butRadChecked.NamespaceName = "sknResources";
            this.butRadChecked.Size = new System.Drawing.Size(62, 16);
            this.butRadChecked.Type = 7;
            this.butRadChecked.Visible = false;
            // 
            // Statement
            // 
            this.Statement.AssemblyName = "sknResources.dll";
            this.Statement.BackColor = System.Drawing.Color.White;
            this.Statement.font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Statement.foreColor = System.Drawing.Color.Black;
            this.Statement.ImagePath = "scroll.gif";
            this.Statement.LabelHeight = 14;
            this.Statement.LabelText = "";
            this.Statement.LabelTextMaxLenght = 30;
            this.Statement.LabelWidth = 227;
            this.Statement.Location = new System.Drawing.Point(7, 6);
            this.Statement.NamespaceName = "sknResources";
            this.Statement.ScrollHeight = 3;
            this.Statement.ScrollWidth = 7;
            this.Statement.ScrollX = 220;
            this.Statement.ScrollY = 13;
            this.Statement.Size = new System.Drawing.Size(227, 15);
            this.Statement.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Result
            // 
            this.Result.AssemblyName = "sknResources.dll";
            this.Result.font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.Result.foreColor = System.Drawing.Color.Black;
            this.Result.ImagePath = "scroll.gif";
            this.Result.LabelHeight = 14;
            this.Result.LabelText = "";
            this.Result.LabelTextMaxLenght = 16;
            this.Result.LabelWidth = 133;
            this.Result.Location = new System.Drawing.Point(101, 25);
            this.Result.NamespaceName = "sknResources";
            this.Result.ScrollHeight = 3;
            this.Result.ScrollWidth = 7;
            this.Result.ScrollX = 126;
            this.Result.ScrollY = 13;
            this.Result.Size = new System.Drawing.Size(133, 15);
            this.Result.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MResult
            // 
            this.MResult.AssemblyName = "sknResources.dll";
            this.MResult.font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.MResult.foreColor = System.Drawing.Color.Black;
            this.MResult.ImagePath = "scroll.gif";
            this.MResult.LabelHeight = 13;
            this.MResult.LabelText = "";
            this.MResult.LabelTextMaxLenght = 14;
            this.MResult.LabelWidth = 100;
            this.MResult.Location = new System.Drawing.Point(134, 44);
            this.MResult.NamespaceName = "sknResources";
            this.MResult.ScrollHeight = 3;
            this.MResult.ScrollWidth = 7;
            this.MResult.ScrollX = 93;
            this.MResult.ScrollY = 13;
            this.MResult.Size = new System.Drawing.Size(100, 15);
            this.MResult.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CalcMain
            // 
            this.ClientSize = new System.Drawing.Size(240, 322);
            this.Controls.Add(this.Statement);
            this.Controls.Add(this.pnlMemoryValue);
            this.Controls.Add(this.MResult);
            this.Controls.Add(this.Result);
            this.Controls.Add(this.butup);
            this.Controls.Add(this.butdown);
            this.Controls.Add(this.MemoryItem);
            this.Controls.Add(this.Precision);
            this.Controls.Add(this.BracketCount);
            this.Controls.Add(this.butRad);
            this.Controls.Add(this.butRadChecked);
            this.Controls.Add(this.butDegChecked);
            this.Controls.Add(this.butDeg);
            this.Controls.Add(this.butmin);
            this.Controls.Add(this.butans);
            this.Controls.Add(this.butc);
            this.Controls.Add(this.butp);
            this.Controls.Add(this.butres);
            this.Controls.Add(this.but1divx);
            this.Controls.Add(this.butplus);
            this.Controls.Add(this.butbrackets);
            this.Controls.Add(this.butabs);
            this.Controls.Add(this.butpercent);
            this.Controls.Add(this.butmr);
            this.Controls.Add(this.butpi);
            this.Controls.Add(this.bute);
            this.Controls.Add(this.butmc);
            this.Controls.Add(this.butfe);
            this.Controls.Add(this.butln);
            this.Controls.Add(this.butlog);
            this.Controls.Add(this.butnfac);
            this.Controls.Add(this.butce);
            this.Controls.Add(this.butclose);
            this.Controls.Add(this.butopen);
            this.Controls.Add(this.butpower);
            this.Controls.Add(this.butsqrt);
            this.Controls.Add(this.butback);
            this.Controls.Add(this.butminus);
            this.Controls.Add(this.butmult);
            this.Controls.Add(this.butdiv);
            this.Controls.Add(this.but2);
            this.Controls.Add(this.but3);
            this.Controls.Add(this.but4);
            this.Controls.Add(this.but5);
            this.Controls.Add(this.but6);
            this.Controls.Add(this.but7);
            this.Controls.Add(this.but8);
            this.Controls.Add(this.but9);
            this.Controls.Add(this.but0);
            this.Controls.Add(this.but1);
            this.Controls.Add(this.butshift);
            this.Controls.Add(this.butpm);
            this.Controls.Add(this.butsin);
            this.Controls.Add(this.butcos);
            this.Controls.Add(this.buttg);
            this.Controls.Add(this.butcotg);
            this.Controls.Add(this.butmp);
            this.Controls.Add(this.butacotg);
            this.Controls.Add(this.butacos);
            this.Controls.Add(this.butatg);
            this.Controls.Add(this.butasin);
            this.Controls.Add(this.butmm);
            this.Controls.Add(this.pbDisplay);
            this.Controls.Add(this.pbBackground);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.MainMenu;
            this.MinimizeBox = false;
            this.Text = "Scientific Calculator";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CalcMain_MouseDown);
            this.Load += new System.EventHandler(this.CalcMain_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CalcMain_MouseUp);

        }
        #endregion

        /// <summary>
        /// Builds the engine around this form and fills the precision label from its starting
        /// precision.
        /// </summary>
        private void InitializeComponentAdditional() {
            this.calc = new CalcEngine(this);
            this.StatementText = "";
            this.PrecisionText = calc.Precision.ToString();

            // The Formula menu entry is removed when the formula program file does not exist, so
            // menuFormulas_Click can only run while that file was present at start.
            FileInfo FI = new FileInfo(DirectoryStructure.FormulaFileLocation);
            if (!FI.Exists) { this.MainMenu.MenuItems.Remove(this.menuFormulas); }
            return;
        }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [MTAThread]
        private static void Main() {
            CalcMain main = new CalcMain();
            // A check that fails in the constructor leaves the form half built, without its
            // registration, and the application ends there.
            if (main.register != null)
                Application.Run( main );
        }

        /// <summary>
        /// Shift swaps the sin/cos/tg/cotg keys and M+ for the inverse functions and M-. Each pair
        /// shares a location, so exactly one key of each pair is visible; shiftPressed records
        /// which set is showing.
        /// </summary>
        private void butshift_CustomClick( object sender, System.EventArgs e ) {
            // The two branches mirror each other: the first restores the normal keys, and the
            // second shows the inverse keys and M-.
            if (shiftPressed == true) {
                this.butsin.Visible = true;
                this.butcos.Visible = true;
                this.buttg.Visible = true;
                this.butcotg.Visible = true;
                this.butmp.Visible = true;
                this.butasin.Visible = false;
                this.butacos.Visible = false;
                this.butatg.Visible = false;
                this.butacotg.Visible = false;
                this.butmm.Visible = false;
                this.shiftPressed = false;
            } else {
                this.butsin.Visible = false;
                this.butcos.Visible = false;
                this.buttg.Visible = false;
                this.butcotg.Visible = false;
                this.butmp.Visible = false;
                this.butasin.Visible = true;
                this.butacos.Visible = true;
                this.butatg.Visible = true;
                this.butacotg.Visible = true;
                this.butmm.Visible = true;
                this.shiftPressed = true;
            }
        }

        /// <summary>
        /// The digit, point and sign keys carry their own Type and Action values. GetValue receives
        /// the whole button, so the engine can read what was pressed from it.
        /// </summary>
        private void but0_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but0);
        }

        private void but1_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but1);
        }

        private void but2_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but2);
        }

        private void but3_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but3);
        }

        private void but4_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but4);
        }

        private void but5_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but5);
        }

        private void but6_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but6);
        }

        private void but7_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but7);
        }

        private void but8_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but8);
        }

        private void but9_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but9);
        }

        private void butp_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butp);
        }

        private void butpm_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butpm);
        }

        /// <summary>
        /// Precision rises by one up to 15; butdown lowers it down to 1. For example, at 15 a press
        /// leaves the value and label unchanged.
        /// </summary>
        private void butup_CustomClick( object sender, System.EventArgs e ) {
            if (calc.Precision < 15) {
                calc.Precision++;
                this.PrecisionText = calc.Precision.ToString();
            }
            // When the last operation was "=", the "=" key is pressed again with Recalculate set,
            // so the shown result is redone at the new precision; the flag is cleared right after.
            // This also runs when precision was already at its limit.
            if (calc.GetLastOperation() == "=") {
                calc.Recalculate = true;
                this.butres_CustomClick(this.butres, new System.EventArgs());
                calc.Recalculate = false;
            }
        }

        private void butdown_CustomClick( object sender, System.EventArgs e ) {
            if (calc.Precision > 1) {
                calc.Precision--;
                this.PrecisionText = calc.Precision.ToString();
            }
            if (calc.GetLastOperation() == "=") {
                calc.Recalculate = true;
                this.butres_CustomClick(this.butres, new System.EventArgs());
                calc.Recalculate = false;
            }
        }

        private void butplus_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butplus);
        }

        private void butminus_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butminus);
        }

        private void butmult_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmult);
        }

        private void butdiv_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butdiv);
        }

        private void but1divx_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.but1divx);
        }

        private void butpower_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butpower);
        }

        private void butsqrt_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butsqrt);
        }

        private void butback_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butback);
        }

        /// <summary>
        /// Also called directly by butup and butdown to redo a finished calculation.
        /// </summary>
        private void butres_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butres);
        }

        private void butc_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butc);
        }

        private void butce_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butce);
        }

        private void butopen_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butopen);
        }

        private void butclose_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butclose);
        }

        private void butnfac_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butnfac);
        }

        private void butln_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butln);
        }

        private void butlog_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butlog);
        }

        private void butcotg_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butcotg);
        }

        private void buttg_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.buttg);
        }

        private void butcos_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butcos);
        }

        private void butsin_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butsin);
        }

        /// <summary>
        /// After a memory change, the menu entry of the active slot gets the engine's memory text.
        /// MenuItems holds M1, M2, M3 in that order, so MActive 0 to 2 picks the matching entry.
        /// </summary>
        private void butmp_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmp);
            this.Memory.MenuItems[this.calc.MActive].Text = this.calc.GetMemory();
        }

        private void butmm_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmm);
            this.Memory.MenuItems[this.calc.MActive].Text = this.calc.GetMemory();
        }

        /// <summary>
        /// Memory recall changes only the display, not the stored value, so the menu caption is
        /// left as it is.
        /// </summary>
        private void butmr_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmr);
        }

        private void butmc_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmc);
            this.Memory.MenuItems[this.calc.MActive].Text = this.calc.GetMemory();
        }

        private void bute_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.bute);
        }

        private void butpi_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butpi);
        }

        private void butfe_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butfe);
        }

        private void butpercent_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butpercent);
        }

        private void butabs_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butabs);
        }

        private void butasin_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butasin);
        }

        private void butacos_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butacos);
        }

        private void butatg_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butatg);
        }

        private void butacotg_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butacotg);
        }

        private void butbrackets_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butbrackets);
        }

        private void butans_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butans);
        }

        private void butmin_CustomClick( object sender, System.EventArgs e ) {
            this.calc.GetValue(this.butmin);
            this.Memory.MenuItems[this.calc.MActive].Text = this.calc.GetMemory();
        }

        /// <summary>
        /// The Constants menu is built here rather than in the constructor. The registration
        /// object's progResgister is called on each Load.
        /// </summary>
        private void CalcMain_Load( object sender, System.EventArgs e ) {
            this.GenerateConstantsMenu();
            register.progResgister();
        }

        /// <summary>
        /// The old slot must be unchecked before MActive changes, because both Checked lines index
        /// the menu through MActive. For example, going from M1 to M3 unchecks entry 0, sets
        /// MActive to 2, then checks entry 2.
        /// </summary>
        private void M1_Click( object sender, System.EventArgs e ) {
            this.Memory.MenuItems[this.calc.MActive].Checked = false;
            this.calc.MActive = 0;
            this.calc.UpdateMemoryVisualisation("M1");
            this.Memory.MenuItems[this.calc.MActive].Checked = true;
            return;
        }

        private void M2_Click( object sender, System.EventArgs e ) {
            this.Memory.MenuItems[this.calc.MActive].Checked = false;
            this.calc.MActive = 1;
            this.calc.UpdateMemoryVisualisation("M2");
            this.Memory.MenuItems[this.calc.MActive].Checked = true;
            return;
        }

        private void M3_Click( object sender, System.EventArgs e ) {
            this.Memory.MenuItems[this.calc.MActive].Checked = false;
            this.calc.MActive = 2;
            this.calc.UpdateMemoryVisualisation("M3");
            this.Memory.MenuItems[this.calc.MActive].Checked = true;
            return;
        }

        /// <summary>
        /// A result of "0" is first sent through the 0 key. The status file is written with
        /// "FromCalculator" before the program starts. While it runs, the form is disabled and its
        /// control box hidden until the timer sees the reply; a failed start only shows the
        /// exception message.
        /// </summary>
        private void menuFormulas_Click( object sender, System.EventArgs e ) {
            if (this.ResultText == "0") { but0_CustomClick(this.but0, new System.EventArgs()); }
            SetXMLFile("FromCalculator", "");
            try {
                OpenNETCF.Diagnostics.Process.Start(DirectoryStructure.FormulaFileLocation);
                this.Enabled = false;
                this.ControlBox = false;
                this.ChkTimer.Enabled = true;
            } catch (Exception Ex) {
                MessageBox.Show(Ex.Message);
            }
        }

        /// <summary>
        /// Each tick reads the status file. Only a "FromFormulas" reply stops the timer, so the
        /// form stays disabled until that reply arrives.
        /// </summary>
        private void ChkTimer_Tick(object sender, System.EventArgs e) {
            if (GetXMLFile() == true) { this.ChkTimer.Enabled = false; }
            return;
        }

        /// <summary>
        /// Overwrites the status file with a DataSet holding one table named "XML", whose single
        /// row has two string columns, Status and Result. GetXMLFile reads the same layout back.
        /// </summary>
        private void SetXMLFile(string Status, string Result) {
            DataSet ds = new DataSet();
            string Table = "XML";
            object[] objArr = new object[2];

            ds.Tables.Add(Table);
            ds.Tables[Table].Columns.Add("Status", Type.GetType("System.String"));
            ds.Tables[Table].Columns.Add("Result", Type.GetType("System.String"));

            DataRow Row = ds.Tables[Table].NewRow();

            objArr[0] = Status;
            objArr[1] = Result;

            Row.ItemArray = objArr;
            ds.Tables[Table].Rows.Add(Row);
            ds.WriteXml(DirectoryStructure.StatusFileLocation);
        }

        /// <summary>
        /// Retries ReadXml straight away on every IOException, so the call blocks until the file
        /// can be read. Other exceptions pass to the caller. A new DataSet is kept across retries,
        /// and the first successful read is returned.
        /// </summary>
        private DataSet tillXMLReadyIs() {
            DataSet ds = new DataSet();
            while (true) {
                try {
                    ds.ReadXml(DirectoryStructure.StatusFileLocation);
                    return ds;
                } catch (IOException) {
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns true only when the first row's Status is "FromFormulas". In that case the form
        /// is re-enabled and the result column is evaluated into the display. The status file is
        /// then cleared, so a later tick cannot act on the same reply twice.
        /// </summary>
        private bool GetXMLFile() {
            string Table = "XML";
            DataSet ds = tillXMLReadyIs();

            if (ds.Tables[Table].Rows[0].ItemArray[0].ToString() == "FromFormulas") {
                this.Enabled = true;
                this.ControlBox = true;
                string result = this.calc.RemoveDigitalGrouping(ds.Tables[Table].Rows[0].ItemArray[1].ToString());
                // Once grouping is removed, any comma left is taken as the decimal point: "1,5"
                // becomes "1.5". An empty result skips evaluation but still re-enables the form.
                result = result.Replace(",", ".");
                if (result != "") {
                    ResultText = this.calc.EvaluateStatement(result);
                    // A negative result is shown without its sign and the sign is handed to the
                    // engine through the +/- key. For example, "-5" is shown as "5", then the
                    // butpm press is applied to it.
                    if (ResultText[0].ToString() == "-") {
                        ResultText = ResultText.Substring(1);
                        this.butpm_CustomClick(this.butpm, new System.EventArgs());
                    }
                }
                SetXMLFile("", "");

                // The path is built from the running assembly's Location, so the started
                // executable must sit in the same directory as this one.
                string StartupPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // Started after the status file has been reset.
                string ExePath = StartupPath + "\\NorvaZo.exe";
                OpenNETCF.Diagnostics.Process.Start(ExePath);
                return true;
            } else {
                return false;
            }
        }

        private void Exit_Click(object sender, System.EventArgs e) {
            Application.Exit();
            return;
        }

        /// <summary>
        /// The dialog's choice reaches this form only through the skin file, which SetSkin reads
        /// again. A skin that fails to load ends the application.
        /// </summary>
        private void Skins_Click(object sender, System.EventArgs e) {
            Form Skins = new Calc.Skins();
            Skins.ShowDialog();

            if (!this.SetSkin()) { Application.Exit(); return; }
            return;
        }

        /// <summary>
        /// After the language dialog, captions are reloaded. The Constants menu is cleared and
        /// rebuilt because its Settings entry gets its translated caption only while the menu is
        /// generated.
        /// </summary>
        private void menuLanguages_Click(object sender, System.EventArgs e) {
            Form Lang = new Calc.Lang();
            Lang.ShowDialog();

            if (!this.SetLanguage()) { Application.Exit(); return; }

            this.Constants.MenuItems.Clear();
            this.GenerateConstantsMenu();
            return;
        }

        private void menuHowTo_Click(object sender, System.EventArgs e) {
            CustomProcess.StartProcess(DirectoryStructure.CalcHelpLocation());
            return;
        }

        private void About_Click(object sender, System.EventArgs e) {
            CustomProcess.StartProcess(DirectoryStructure.AboutLocation());
        }

        /// <summary>
        /// GenerateConstantsMenu only appends, so the menu is cleared first to avoid duplicate
        /// entries after the settings dialog.
        /// </summary>
        private void ConstSettings_Click(object sender, System.EventArgs e) {
            Form ConstSettings = new ConstantsSettings();
            ConstSettings.ShowDialog();
            this.Constants.MenuItems.Clear();
            this.GenerateConstantsMenu();
            return;
        }

        /// <summary>
        /// Looks up the key "C-1-" plus the current caption. Since GenerateConstantsMenu has just
        /// set that caption to "Settings", the key is "C-1-Settings". Without a loaded language the
        /// English caption stays.
        /// </summary>
        private bool ConstSettingsGetText() {
            string Section = "C-1-";
            Languages Lang = new Languages();
            if (Lang.Status == 1) {
                this.ConstSettings.Text = Lang.GetFromStringTable(Section + this.ConstSettings.Text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends the selected constants sorted by name, then a separator and a freshly created
        /// Settings entry. If the database cannot be opened, GetDataSet returns an empty table, so
        /// only the separator and Settings appear.
        /// </summary>
        private void GenerateConstantsMenu() {
            string Table = "constants";

            string SQL_Select = "Select Name, Description, Val, Measurement, Selected From " + Table + " ORDER BY Name ASC";
            DataSet ds = this.GetDataSet(SQL_Select, Table);
            MenuItem mi;

            // The columns follow the order of the SELECT list, as ConstantFields numbers them.
            // Only selected constants get a menu entry, and each caption has the form "Name = Val
            // [Measurement]".
            for (int c = 0; c < ds.Tables[Table].Rows.Count; c++) {
                if ((bool)ds.Tables[Table].Rows[c].ItemArray[(int)ConstantFields.Selected]) {
                    mi = new MenuItem();

                    mi.Text = ds.Tables[Table].Rows[c].ItemArray[(int)ConstantFields.Name]
                        + " = " + ds.Tables[Table].Rows[c].ItemArray[(int)ConstantFields.Val]
                        + " [" + ds.Tables[Table].Rows[c].ItemArray[(int)ConstantFields.Measurement] + "]";
                    mi.Click += new System.EventHandler(this.Constant_Click);
                    this.Constants.MenuItems.Add(mi);
                }
            }
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.ConstSettings = new System.Windows.Forms.MenuItem();
            this.menuItem1.Text = "-";
            this.ConstSettings.Text = "Settings";
            this.ConstSettingsGetText();
            this.ConstSettings.Click += new System.EventHandler(this.ConstSettings_Click);
            this.Constants.MenuItems.Add(this.menuItem1);
            this.Constants.MenuItems.Add(this.ConstSettings);
        }

        /// <summary>
        /// Takes the value back out of the caption. For "c = 299792458 [m/s]", the part after "= "
        /// is "299792458 [m/s]", and cutting one character before "[" gives "299792458".
        /// </summary>
        private void Constant_Click(object sender, System.EventArgs e) {
            string Value = ((MenuItem)this.Constants.MenuItems[this.Constants.MenuItems.IndexOf((MenuItem)sender)]).Text;
            Value = Value.Substring(Value.IndexOf("=") + 2);
            Value = Value.Substring(0, Value.IndexOf("[") - 1);
            ResultText = Value;
            // The engine treats the inserted constant like a typed number.
            calc.LastButtonType = (int)ButtonType.Value;
        }

        /// <summary>
        /// An Open that throws SqlCeException gives a DataSet with an empty table of the requested
        /// name, so callers can still index it. The finally block closes a connection that did
        /// open; SqlCeDataAdapter.Fill, as a DbDataAdapter, then opens the closed connection itself
        /// and closes it again.
        /// </summary>
        private DataSet GetDataSet(string SQL_Select, string Table) {
            SqlCeConnection cn = new SqlCeConnection(DirectoryStructure.DatabaseLocation);
            try {
                cn.Open();
            } catch (SqlCeException) {
                DataSet empty = new DataSet();
                empty.Tables.Add(Table);
                return empty;
            } finally {
                if (cn.State == System.Data.ConnectionState.Open)
                    cn.Close();
            }

            SqlCeDataAdapter da;
            da = new SqlCeDataAdapter(SQL_Select, cn);
            DataSet ds = new DataSet();
            ds.Tables.Add(Table);
            da.Fill(ds.Tables[Table]);
            return ds;
        }

        /// <summary>
        /// Enables or disables the clickable degree and radian keys together; the checked variants
        /// have no handler and are left unchanged.
        /// </summary>
        public void RadioButtonEnable(bool E) {
            this.butDeg.Enabled = E;
            this.butRad.Enabled = E;
        }

        /// <summary>
        /// Any press on the form goes to ShowMemory, which acts only when the point lies over the
        /// memory label.
        /// </summary>
        private void CalcMain_MouseDown(object sender, MouseEventArgs e) {
            ShowMemory(e);
            return;
        }

        private void MemoryItem_MouseDown(object sender, MouseEventArgs e) {
            // Under Mono the label takes the press itself: it goes on to the form's handler, at
            // the form's point.
            CalcMain_MouseDown(sender, new MouseEventArgs(e.Button, e.Clicks, e.X + this.MemoryItem.Left, e.Y + this.MemoryItem.Top, e.Delta));
        }

        /// <summary>
        /// Releasing the button anywhere on the form or the memory label hides the memory panel
        /// again.
        /// </summary>
        private void CalcMain_MouseUp(object sender, MouseEventArgs e) {
            this.pnlMemoryValue.Visible = false;
            return;
        }

        /// <summary>
        /// Hit-tests the point against the memory label with inclusive edges. On a hit, the
        /// Statement line is covered by the gold panel, which shows the active slot's content. For
        /// example, "M2 = 42" appears when slot 2 holds 42; an empty slot shows its menu caption
        /// instead.
        /// </summary>
        private void ShowMemory(MouseEventArgs e) {
            if (this.MemoryItem.Location.X <= e.X)
                if (this.MemoryItem.Location.X + this.MemoryItem.Width >= e.X)
                    if (this.MemoryItem.Location.Y <= e.Y)
                        if (this.MemoryItem.Location.Y + this.MemoryItem.Height >= e.Y) {
                            int Mem = this.calc.MActive + 1;
                            string s = "";
                            if (this.calc.M[this.calc.MActive].ToString() != "") { s = "M" + Mem.ToString() + " = " + this.calc.M[this.calc.MActive].ToString(); } else {
                                switch (Mem) {
                                    case 1: s = this.M1.Text; break;
                                    case 2: s = this.M2.Text; break;
                                    case 3: s = this.M3.Text; break;
                                }
                            }
                            // Long texts are cut to 30 characters plus " ...". A 40-character text
                            // becomes 34 characters, which fits the label.
                            s = (s.Length > 30 ? (s.Substring(0, 30) + " ...") : s);
                            this.lblMemoryValue.Text = s;
                            
                            this.pnlMemoryValue.Visible = true;
                            this.pnlMemoryValue.BringToFront();

                        }
        }

        /// <summary>
        /// The degree and radian choice is handled by the engine from the button's Action, as the
        /// other keys are.
        /// </summary>
        private void butRad_CustomClick(object sender, System.EventArgs e) {
            this.calc.GetValue(this.butRad);
        }

        private void butDeg_CustomClick(object sender, System.EventArgs e) {
            this.calc.GetValue(this.butDeg);
        }

        /// <summary>
        /// Runs before any control exists, so the default resource assembly is checked first. Only
        /// a failure to load the assembly reaches the catch; GetManifestResourceStream returns null
        /// rather than throwing when a resource is absent.
        /// </summary>
        private bool CheckDefaultSkin() {
            try {
                Assembly a = Assembly.Load("sknResources");
                a.GetManifestResourceStream("sknResources.display.gif");
            } catch (Exception) {
                MessageBox.Show(Languages.GetMessage("C-01"), Languages.GetMessage("C-02"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the skin DLL from its path and needs both the display and background images. A
        /// missing one is turned into an exception so that both cases show the same message and
        /// return false.
        /// </summary>
        private bool CheckSkin() {
            try {
                Assembly a = Assembly.LoadFrom(Skin);
                if (a.GetManifestResourceStream(this.NameSpace + ".display.gif") == null || a.GetManifestResourceStream(this.NameSpace + ".background.gif") == null)
                    throw new FileNotFoundException(this.NameSpace);
            } catch (Exception) {
                MessageBox.Show(Languages.GetMessage("C-01"), Languages.GetMessage("C-02"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the skin file and returns the first column of the first row of its "Skin" table.
        /// On any failure it shows a message, asks the application to exit and returns "", which
        /// SetSkin treats as failure.
        /// </summary>
        private string GetSkinName() {
            string Tablename = "Skin";
            DataSet ds = new DataSet();
            try {
                ds.ReadXml(DirectoryStructure.SkinFileLocation);
                return ds.Tables[Tablename].Rows[0].ItemArray[0].ToString();
            } catch (Exception) {
                MessageBox.Show(Languages.GetMessage("C-14"), Languages.GetMessage("C-02"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Application.Exit();
                return "";
            }
        }

        private bool SetSkin() {
            this.NameSpace = GetSkinName();
            if (this.NameSpace == "") {
                return false;
            }
            // For a skin named "Blue", this gives SkinDirectory + "Blue.dll", with resources named
            // "Blue.display.gif" and "Blue.background.gif".
            this.Skin = DirectoryStructure.SkinDirectory + this.NameSpace + ".dll";
            if (!this.CheckSkin()) {
                return false;
            }

            this.pbBackground.Image = new System.Drawing.Bitmap(Assembly.LoadFrom(this.Skin).GetManifestResourceStream(this.NameSpace + ".background.gif"));
            this.pbDisplay.Image = new System.Drawing.Bitmap(Assembly.LoadFrom(this.Skin).GetManifestResourceStream(this.NameSpace + ".display.gif"));

            // Every ImageButton and ScrollLabel is pointed at the skin assembly and namespace. The
            // ImagePath given to each control in InitializeComponent is left unchanged.
            this.ChangeSkin(Statement);
            this.ChangeSkin(Result);
            this.ChangeSkin(MResult);

            this.ChangeSkin(butRad);
            this.ChangeSkin(butDegChecked);
            this.ChangeSkin(butDeg);
            this.ChangeSkin(butRadChecked);

            this.ChangeSkin(butup);
            this.ChangeSkin(butdown);
            this.ChangeSkin(butshift);
            this.ChangeSkin(butfe);
            this.ChangeSkin(butbrackets);

            this.ChangeSkin(butc);
            this.ChangeSkin(butce);
            this.ChangeSkin(butback);

            this.ChangeSkin(butmp);
            this.ChangeSkin(butmm);
            this.ChangeSkin(butmr);
            this.ChangeSkin(butpi);
            this.ChangeSkin(bute);
            this.ChangeSkin(butmc);

            this.ChangeSkin(butmin);
            this.ChangeSkin(butnfac);

            this.ChangeSkin(butpercent);
            this.ChangeSkin(butasin);
            this.ChangeSkin(butacos);
            this.ChangeSkin(butatg);
            this.ChangeSkin(butacotg);
            this.ChangeSkin(buttg);
            this.ChangeSkin(butcos);
            this.ChangeSkin(butsin);
            this.ChangeSkin(butcotg);
            this.ChangeSkin(butlog);
            this.ChangeSkin(butln);
            this.ChangeSkin(butabs);
            this.ChangeSkin(but1divx);
            this.ChangeSkin(butpower);
            this.ChangeSkin(butsqrt);
            this.ChangeSkin(butclose);
            this.ChangeSkin(butopen);
            this.ChangeSkin(butplus);
            this.ChangeSkin(butminus);
            this.ChangeSkin(butmult);
            this.ChangeSkin(butdiv);

            this.ChangeSkin(butpm);
            this.ChangeSkin(butp);
            this.ChangeSkin(butres);
            this.ChangeSkin(butans);

            this.ChangeSkin(but0);
            this.ChangeSkin(but1);
            this.ChangeSkin(but2);
            this.ChangeSkin(but3);
            this.ChangeSkin(but4);
            this.ChangeSkin(but5);
            this.ChangeSkin(but6);
            this.ChangeSkin(but7);
            this.ChangeSkin(but8);
            this.ChangeSkin(but9);
            // Fonts and colours come last. A failure there returns false, and callers then end the
            // application.
            if (!this.SetSkinFontAndColor()) { return false; }

            return true;
        }

        /// <summary>
        /// Both overloads only change where the control takes its resources from; size, position
        /// and image name stay the same.
        /// </summary>
        private void ChangeSkin(ImageButton ctrl) {
            ctrl.AssemblyName = this.Skin;
            ctrl.NamespaceName = this.NameSpace;
        }


        private void ChangeSkin(ScrollLabel ctrl) {
            ctrl.AssemblyName = this.Skin;
            ctrl.NamespaceName = this.NameSpace;
        }

        /// <summary>
        /// Creates Settings.ChangeSettings from the skin and calls its parameterless GetFont,
        /// GetResultFont, GetBackColor and GetForeColor, casting each result. A missing type or
        /// method, or a wrong return type, lands in the catch and returns false. Values assigned
        /// before the failing step stay applied.
        /// </summary>
        private bool SetSkinFontAndColor() {
            Object obj;
            object obj2;
            string FileName = this.Skin;
            string Type = "Settings.ChangeSettings";
            string MethodFont = "GetFont";
            string MethodResultFont = "GetResultFont";
            string MethodBackColor = "GetBackColor";
            string MethodFontColor = "GetForeColor";

            MethodInfo mi;
            try {
                Assembly ass = Assembly.LoadFrom(FileName);
                obj = ass.CreateInstance(Type);
                System.Type type = ass.GetType(Type);

                mi = type.GetMethod(MethodFont);
                obj2 = mi.Invoke(obj, null);
                // The general font goes to every display element except Result, which gets its own
                // font from GetResultFont.
                this.Statement.font = (System.Drawing.Font)obj2;
                this.MResult.font = (System.Drawing.Font)obj2;
                this.MemoryItem.Font = (System.Drawing.Font)obj2;
                this.Precision.Font = (System.Drawing.Font)obj2;
                this.BracketCount.Font = (System.Drawing.Font)obj2;

                mi = type.GetMethod(MethodResultFont);
                obj2 = mi.Invoke(obj, null);
                this.Result.font = (System.Drawing.Font)obj2;

                mi = type.GetMethod(MethodBackColor);
                obj2 = mi.Invoke(obj, null);
                this.BackColor = (System.Drawing.Color)obj2;
                this.Statement.BackColor = (System.Drawing.Color)obj2;
                this.Result.BackColor = (System.Drawing.Color)obj2;
                this.MResult.BackColor = (System.Drawing.Color)obj2;

                mi = type.GetMethod(MethodFontColor);
                obj2 = mi.Invoke(obj, null);
                this.Statement.foreColor = (System.Drawing.Color)obj2;
                this.Result.foreColor = (System.Drawing.Color)obj2;
                this.MResult.foreColor = (System.Drawing.Color)obj2;
                this.MemoryItem.ForeColor = (System.Drawing.Color)obj2;
                this.Precision.ForeColor = (System.Drawing.Color)obj2;
                this.BracketCount.ForeColor = (System.Drawing.Color)obj2;
            } catch (Exception) {
                MessageBox.Show(Languages.GetMessage("C-08") + this.Skin + Languages.GetMessage("C-09"), Languages.GetMessage("C-09"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Captions change only when Languages reports Status 1. Each key is "C-1-" plus a fixed
        /// name, such as "C-1-File". Any other status returns false, and both callers then end the
        /// application.
        /// </summary>
        private bool SetLanguage() {
            string Section = "C-1-";
            Languages Lang = new Languages();
            if (Lang.Status == 1) {
                this.Text = Lang.GetFromStringTable(Section + "frmName");
                this.File.Text = Lang.GetFromStringTable(Section + "File");
                this.Skins.Text = Lang.GetFromStringTable(Section + "Skins");
                this.menuLanguages.Text = Lang.GetFromStringTable(Section + "Languages");
                this.Exit.Text = Lang.GetFromStringTable(Section + "Exit");
                this.Memory.Text = Lang.GetFromStringTable(Section + "Memory");
                this.Constants.Text = Lang.GetFromStringTable(Section + "Constants");
                this.menuFormulas.Text = Lang.GetFromStringTable(Section + "Formulas");
                this.Help.Text = Lang.GetFromStringTable(Section + "Help");
                this.About.Text = Lang.GetFromStringTable(Section + "About");
                this.menuHowTo.Text = Lang.GetFromStringTable(Section + "HowTo");
                // The memory entries get their translated captions here, replacing whatever they
                // showed before.
                this.M1.Text = Lang.GetFromStringTable(Section + "M1");
                this.M2.Text = Lang.GetFromStringTable(Section + "M2");
                this.M3.Text = Lang.GetFromStringTable(Section + "M3");
                return true;
            }
            return false;
        }

        private void File_Click(object sender, System.EventArgs e) {

        }
    }
}
