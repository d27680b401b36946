/*
 * A registration dialog. It shows an encoded product code split across three read-only boxes of 4,
 * 4 and 5 characters, and takes the user's key in three entry boxes of the same lengths. When a
 * bundle is installed, a hidden panel is shown so the user can choose between the single program
 * and the bundle. Each radio button refills the product code from its own code, and OK validates
 * the joined key against the matching name. The labels are translated from the language folder
 * using the REG-2- prefix.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using CalcMeasures;

namespace reg_test
{
	public class register : System.Windows.Forms.Form
	{
        private Label labDevID;
        private Label labKey;

		private System.Windows.Forms.TextBox txtKey;
        private Button btnReset;
        private Button butOK;
        private MainMenu mainMenu1;
        private string progName;
        private string progCode;
        private string bundleCode;
        private TextBox tbProdKey;
        private RadioButton rbSProg;
        private RadioButton rbBundle;
        private Label labInfo;
        private TextBox tbProdKey1;
        private TextBox tbProdKey2;
        private TextBox txtKey1;
        private TextBox txtKey2;
        private Label label1;
        private Label labLink;
        private Panel panel1;

		string labInfoText = "What do you want to register:";
        string labKeyText = "Enter KEY: ";
        string labDevIDText = "Product Key: ";
		
		public register(string progName, string progCode, string bundleCode)
		{
			InitializeComponent();
			ChangeLanguage();
            // With a bundle installed, the product-key boxes stay empty until a radio button is
            // checked. Otherwise the single program's code is shown at once.
            if (zennodor_reg.isBundleInst())
            {
                panel1.Visible = true;
            }
            else
            {
                this.tbProdKey.Text = string.Empty;
                // The encoded code must have at least 13 characters, since Substring(8, 5) reads
                // positions 8 to 12 and throws on a shorter string.
                string sEncodedProdCode = zennodor_reg.ProgramCode(progCode);
                this.tbProdKey.Text = sEncodedProdCode.Substring(0, 4);
                this.tbProdKey1.Text = sEncodedProdCode.Substring(4, 4);
                this.tbProdKey2.Text = sEncodedProdCode.Substring(8, 5);
            }
            // These fields are read later by the radio handlers and by OK, which only run after
            // construction.
            this.bundleCode = bundleCode;
            this.rbSProg.Text = progName;
            this.progName = progName;
            this.progCode = progCode;
		}
		

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
            this.labDevID = new System.Windows.Forms.Label();
            this.labKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.butOK = new System.Windows.Forms.Button();
            this.tbProdKey = new System.Windows.Forms.TextBox();
            this.rbSProg = new System.Windows.Forms.RadioButton();
            this.rbBundle = new System.Windows.Forms.RadioButton();
            this.labInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbProdKey1 = new System.Windows.Forms.TextBox();
            this.tbProdKey2 = new System.Windows.Forms.TextBox();
            this.txtKey1 = new System.Windows.Forms.TextBox();
            this.txtKey2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labLink = new System.Windows.Forms.Label();
            // 
            // labDevID
            // 
            this.labDevID.Location = new System.Drawing.Point(6, 116);
            this.labDevID.Size = new System.Drawing.Size(70, 28);
            this.labDevID.Text = "Product Key: ";
            // 
            // labKey
            // 
            this.labKey.Location = new System.Drawing.Point(6, 152);
            this.labKey.Size = new System.Drawing.Size(68, 36);
            this.labKey.Text = "Enter KEY: ";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(72, 154);
            this.txtKey.MaxLength = 4;
            this.txtKey.Size = new System.Drawing.Size(46, 22);
            this.txtKey.Text = "";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(154, 180);
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(72, 180);
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // tbProdKey
            // 
            this.tbProdKey.Location = new System.Drawing.Point(72, 120);
            this.tbProdKey.ReadOnly = true;
            this.tbProdKey.Size = new System.Drawing.Size(46, 22);
            this.tbProdKey.Text = "";
            // 
            // rbSProg
            // 
            this.rbSProg.Location = new System.Drawing.Point(8, 30);
            this.rbSProg.Size = new System.Drawing.Size(94, 20);
            this.rbSProg.Text = "radioButton1";
            this.rbSProg.CheckedChanged += new System.EventHandler(this.rbSProg_CheckedChanged);
            // 
            // rbBundle
            // 
            this.rbBundle.Location = new System.Drawing.Point(136, 30);
            this.rbBundle.Size = new System.Drawing.Size(78, 20);
            this.rbBundle.Text = "ZENNODORBundle";
            this.rbBundle.CheckedChanged += new System.EventHandler(this.rbBundle_CheckedChanged);
            // 
            // labInfo
            // 
            this.labInfo.Location = new System.Drawing.Point(10, 4);
            this.labInfo.Size = new System.Drawing.Size(208, 20);
            this.labInfo.Text = "What do you want to register:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbSProg);
            this.panel1.Controls.Add(this.labInfo);
            this.panel1.Controls.Add(this.rbBundle);
            this.panel1.Location = new System.Drawing.Point(12, 52);
            this.panel1.Size = new System.Drawing.Size(228, 62);
            this.panel1.Visible = false;
            // 
            // tbProdKey1
            // 
            this.tbProdKey1.Location = new System.Drawing.Point(122, 120);
            this.tbProdKey1.ReadOnly = true;
            this.tbProdKey1.Size = new System.Drawing.Size(46, 22);
            this.tbProdKey1.Text = "";
            // 
            // tbProdKey2
            // 
            this.tbProdKey2.Location = new System.Drawing.Point(172, 120);
            this.tbProdKey2.ReadOnly = true;
            this.tbProdKey2.Size = new System.Drawing.Size(54, 22);
            this.tbProdKey2.Text = "";
            // 
            // txtKey1
            // 
            this.txtKey1.Location = new System.Drawing.Point(122, 154);
            this.txtKey1.MaxLength = 4;
            this.txtKey1.Size = new System.Drawing.Size(46, 22);
            this.txtKey1.Text = "";
            // 
            // txtKey2
            // 
            this.txtKey2.Location = new System.Drawing.Point(172, 154);
            this.txtKey2.MaxLength = 5;
            this.txtKey2.Size = new System.Drawing.Size(54, 22);
            this.txtKey2.Text = "";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(10, 28);
            this.label1.Size = new System.Drawing.Size(140, 20);
            this.label1.Text = "www.vendor.example";
            // 
            // labLink
            // 
            this.labLink.Location = new System.Drawing.Point(12, 6);
            this.labLink.Size = new System.Drawing.Size(76, 20);
            this.labLink.Text = "Registration:";
            // 
            // register
            // 
            this.ClientSize = new System.Drawing.Size(244, 273);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labLink);
            this.Controls.Add(this.txtKey2);
            this.Controls.Add(this.txtKey1);
            this.Controls.Add(this.tbProdKey2);
            this.Controls.Add(this.tbProdKey1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbProdKey);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.labKey);
            this.Controls.Add(this.labDevID);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Registration Form";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.register_Closing);
            this.Load += new System.EventHandler(this.register_Load);

		}
		
        private void register_Load(object sender, System.EventArgs e)
        {
            this.txtKey.Focus();
        }

		private void register_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}
		
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Clears only the three key entry boxes; the displayed product code is kept.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
            this.txtKey.Text = "";
            this.txtKey1.Text = "";
            this.txtKey2.Text = "";
		}
		
		/// <summary>
		/// Joins the entry boxes in order, so 4 + 4 + 5 characters give a 13-character key. Their
		/// lengths are not checked here.
		/// </summary>
		private void butOK_Click(object sender, System.EventArgs e)
		{
            string Key = this.txtKey.Text;
            Key += this.txtKey1.Text;
            Key += this.txtKey2.Text;
            // When the bundle button is checked, the key is validated against a fixed bundle name.
            // In any other state, including neither button checked, it is validated against the
            // program name.
            if (this.rbBundle.Checked)
            {
                // "ZENNODORBundle" is the name used to validate a bundle key. It matches the
                // bundle radio button's initial text.
                zennodor_reg.KeyValidation(Key, "ZENNODORBundle");
            }
            else zennodor_reg.KeyValidation(Key, progName);
		}

        /// <summary>
        /// Shows the bundle's encoded code, split 4/4/5 the same way as in the constructor.
        /// </summary>
        private void rbBundle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbBundle.Checked)
            {
                this.tbProdKey.Text = string.Empty;
                string encodedBundle_name = zennodor_reg.ProgramCode(bundleCode);
                this.tbProdKey.Text = encodedBundle_name.Substring(0, 4);
                this.tbProdKey1.Text = encodedBundle_name.Substring(4, 4);
                this.tbProdKey2.Text = encodedBundle_name.Substring(8, 5);
            }

        }

        /// <summary>
        /// Restores the single program's code when that button is checked again.
        /// </summary>
        private void rbSProg_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbSProg.Checked)
            {
                this.tbProdKey.Text = string.Empty;
                string sEncodedProdCode = zennodor_reg.ProgramCode(progCode);
                this.tbProdKey.Text = sEncodedProdCode.Substring(0, 4);
                this.tbProdKey1.Text = sEncodedProdCode.Substring(4, 4);
                this.tbProdKey2.Text = sEncodedProdCode.Substring(8, 5);
            }
        }

        /// <summary>
        /// Translates only the three labels. The language folder is the Languages directory in the
        /// parent of the executable's directory.
        /// </summary>
        private void ChangeLanguage()
        {
            string DirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            DirPath = System.IO.Path.GetDirectoryName(DirPath);
            string LocationLangDLL = DirPath + @"\Languages\";
            string moduleName = "REG-2-";

            this.labInfo.Text = Languages.GetFromStringTable(LocationLangDLL, moduleName + "labInfoText");
            this.labKey.Text = Languages.GetFromStringTable(LocationLangDLL, moduleName + "labKeyText");
            this.labDevID.Text = Languages.GetFromStringTable(LocationLangDLL, moduleName + "labDevIDText");
        }
	}
}
