/*
 * Collects a registration key typed into boxes of 4, 4 and 5 characters, and passes the
 * upper-cased joined key and a program name to KeyValidation. The name is either the one given to
 * the constructor or a fixed bundle name, chosen with radio buttons. Their panel is shown only
 * when isBundleInst returns true. At construction, two labels and two message texts are replaced
 * with strings from CalcGraph.Languages' static lookup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace reg_test
{
    public class register : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labKey;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button butOK;
        private MainMenu mainMenu1;

        string progName;
		string progCode;
		string bundleCode;

        private RadioButton rbSProg;
		private RadioButton rbBundle;
		private System.Windows.Forms.Label labInfo;
		private System.Windows.Forms.TextBox txtKey1;
		private System.Windows.Forms.TextBox txtKey2;
		private System.Windows.Forms.Label labLink;
        private Button butHelp;

        string labInfoText = "What do you want to register:";
        string labKeyText = "Enter KEY: ";
        string labDevIDText = "Product Key: ";

        string helpMess = "For any problems concerning this software please write to: ";
        string rbMess = "Choose which Software you wish to register."; 

        private Panel panel1;
        

		/// <summary>
		/// A failed assembly load inside ChangeLanguage is not caught there, so it propagates out
		/// of this constructor.
		/// </summary>
		public register(string progName, string progCode, string bundleCode)
		{
			InitializeComponent();
            ChangeLanguage();
            if (zennodor_reg.isBundleInst())
            {
                panel1.Visible = true;
            }
            
            this.bundleCode = bundleCode;
			rbSProg.Text = progName;
			this.progName = progName;
			this.progCode = progCode;			
		}

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.mainMenu1 = new MainMenu();
            this.butOK = new System.Windows.Forms.Button();
            this.rbSProg = new System.Windows.Forms.RadioButton();
            this.rbBundle = new System.Windows.Forms.RadioButton();
            this.labInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtKey1 = new System.Windows.Forms.TextBox();
            this.txtKey2 = new System.Windows.Forms.TextBox();
            this.labLink = new System.Windows.Forms.Label();
            this.butHelp = new System.Windows.Forms.Button();
            // 
            // labKey
            // 
            this.labKey.Location = new System.Drawing.Point(2, 128);
            this.labKey.Size = new System.Drawing.Size(68, 36);
            this.labKey.Text = "Enter KEY: ";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(68, 130);
            this.txtKey.MaxLength = 4;
            this.txtKey.Size = new System.Drawing.Size(46, 22);
            this.txtKey.Text = "";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(150, 156);
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(68, 156);
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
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
            this.panel1.Location = new System.Drawing.Point(8, 52);
            this.panel1.Size = new System.Drawing.Size(228, 62);
            this.panel1.Visible = false;
            //
            //txtKey1
            // 
            this.txtKey1.Location = new System.Drawing.Point(118, 130);
            this.txtKey1.MaxLength = 4;
            this.txtKey1.Size = new System.Drawing.Size(46, 22);
            this.txtKey1.Text = "";
            // 
            // txtKey2
            // 
            this.txtKey2.Location = new System.Drawing.Point(168, 130);
            this.txtKey2.MaxLength = 5;
            this.txtKey2.Size = new System.Drawing.Size(54, 22);
            this.txtKey2.Text = "";
            // 
            // labLink
            // 
            this.labLink.Location = new System.Drawing.Point(10, 4);
            this.labLink.Size = new System.Drawing.Size(76, 20);
            this.labLink.Text = "Registration:";
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(148, 196);
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            this.ClientSize = new System.Drawing.Size(244, 273);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.labLink);
            this.Controls.Add(this.txtKey2);
            this.Controls.Add(this.txtKey1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.labKey);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Registration Form";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.register_Closing);
            this.Load += new System.EventHandler(this.register_Load);
        }
        #region "VirtKeys"
        private void register_Load(object sender, EventArgs e)
        {
            txtKey.Focus();
        }

        private void register_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
           
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            txtKey.Text = "";
            txtKey1.Text = "";
            txtKey2.Text = "";
        }

        /// <summary>
        /// Radio buttons inside the hidden panel report Visible as false, so without a bundle
        /// installation the choice check is skipped and the key is checked against progName. When
        /// the panel is shown but nothing is chosen, rbMess appears and nothing is checked.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            // Upper-casing writes back into the boxes, so the user sees the key as it is sent.
            txtKey.Text = txtKey.Text.ToUpper();
            txtKey1.Text = txtKey1.Text.ToUpper();
            txtKey2.Text = txtKey2.Text.ToUpper();

            if (!rbBundle.Checked && !rbSProg.Checked && 
                rbBundle.Visible && rbSProg.Visible)
                MessageBox.Show(rbMess);
            else
            {
                // A full key is 4 + 4 + 5 = 13 characters. Shorter entries are passed as typed.
                string keyStr = txtKey.Text;
                keyStr += txtKey1.Text;
                keyStr += txtKey2.Text;

                if (rbBundle.Checked)
                    zennodor_reg.KeyValidation(keyStr, "ZENNODORBundle");
                else
                    zennodor_reg.KeyValidation(keyStr, progName);
            }
        }
        private void rbBundle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBundle.Checked)
            {
            }
        }

        private void rbSProg_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSProg.Checked)
            {
            }
        }

        private void ChangeLanguage()
        {
            // Looks for language DLLs in a Languages folder next to the assembly's own folder: an
            // assembly in App\bin gives App\Languages\. The trailing separator matters because the
            // path is used as a prefix. Each lookup rereads language.xml and loads the assembly
            // again.
            string LngPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly ().Location);
            LngPath = System.IO.Path.GetDirectoryName(LngPath);
            string LngDllPath = LngPath + @"\Languages\";

            string _key = "REG-2-";
            labInfo.Text = CalcGraph.Languages.GetFromStringTable(LngDllPath, _key + "labInfoText");
            labKey.Text = CalcGraph.Languages.GetFromStringTable(LngDllPath, _key + "labKeyText");

            // helpMess and rbMess are fields so that butHelp_Click and butOK_Click show the
            // translated text.
            helpMess = CalcGraph.Languages.GetFromStringTable(LngDllPath, _key + "helpMess");
            rbMess = CalcGraph.Languages.GetFromStringTable(LngDllPath, _key + "rbMess"); 
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            // The contact address is added after the translated text.
            MessageBox.Show(helpMess + " support@vendor.example");
        }
        #endregion





    }
}
