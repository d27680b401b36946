/*
 * A PictureBox that behaves as a pressable image button. Setting ImagePath loads a picture from an
 * embedded resource of an assembly loaded by name, and the mouse handlers swap between that
 * picture and a "_pressed" variant. The constructor hooks the mouse events and then replaces the
 * default English error texts with language-table strings. SetImage shows those texts when a
 * resource cannot be loaded.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace CalcMeasures
{
	/// <summary>
	/// Summary description for TopicButton.
	/// </summary>
	public class TopicButton : PictureBox
	{
        private string m_ImagePath;
        private int m_iNum;

        public TopicButton()
        {
            InitializeComponents();
            this.ChangeLanguage();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            this.MouseDown += new MouseEventHandler(ImageButton_MouseDown);
            this.MouseUp += new MouseEventHandler(ImageButton_MouseUp);
        }

        public string ImagePath
        {
            get { return m_ImagePath; }
            set
            {
                m_ImagePath = value;
                // The picture is reloaded on every assignment, so a bad name shows the error
                // message at once.
                SetImage(value);
            }
        }

        private void SetImage(string Value)
        {
            // An empty name leaves the current Image unchanged. The resource name is the assembly
            // name, a dot, then Value.
            if (Value != "")
            {
                try
                {
                    Bitmap supportingResources = new Bitmap(
                        System.Reflection.Assembly.Load("myasm").GetManifestResourceStream(
                        "myasm." + Value));
                    this.Image = supportingResources;
                }
                catch (Exception)
                {
                    MessageBox.Show(mBoxText1_1 + "" + Value + mBoxText1_2, mBSysErr, MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void ImageButton_MouseDown( object sender, MouseEventArgs e )
        {
            // Inserts "_pressed" before the last four characters, which are taken as the
            // extension, so "home.gif" becomes "home_pressed.gif". ImagePath must hold at least
            // four characters.
            SetImage( ImagePath.Substring( 0, ImagePath.Length - 4 ) + "_pressed" + ImagePath.Substring( ImagePath.Length - 4, 4 ) );
        }

        private void ImageButton_MouseUp( object sender, MouseEventArgs e )
        {
            SetImage( ImagePath );
        }

		public int iNum
		{
			set{m_iNum	=	value;}
			get{return m_iNum;}
		}


        private string mBoxText1_1 = "The application file ";
        private string mBoxText1_2 = " is missing. Please reinstall the application";
        private string mBSysErr = "System Error";
        private void ChangeLanguage()
        {
            // The language strings are read from a Languages folder under the parent of the
            // assembly's directory, using keys prefixed "custTreeV-".
            string prgrm = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            prgrm = System.IO.Path.GetDirectoryName(prgrm);
            string sFilename = prgrm + "\\Languages\\";
            string stmp = "custTreeV-";
            mBoxText1_1 = Languages.GetFromStringTable(sFilename, stmp + "mBoxText1_1");
            mBoxText1_2 = Languages.GetFromStringTable(sFilename, stmp + "mBoxText1_2");
            mBSysErr = Languages.GetFromStringTable(sFilename, stmp + "mBSysErr");

        }
    }
}
