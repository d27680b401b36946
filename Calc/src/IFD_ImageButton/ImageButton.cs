using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IFD_ImageButton
{
    public delegate void ImageButtonEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A button drawn from an image held in a resource assembly. Action and Type tell the
    /// calculator engine and the keypad which key this is.
    /// </summary>
    public class ImageButton : Control
    {
        public event ImageButtonEventHandler CustomClick;

        public int Action
        {
            get { return m_Action; }
            set { m_Action = value; }
        }

        public int Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The image loads once assembly, namespace and image name are all set, in any order.
        /// </summary>
        public string ImagePath
        {
            get { return m_ImagePath; }
            set
            {
                m_ImagePath = value;
                SetImage();
            }
        }

        /// <summary>
        /// A name with no folder is looked for beside the program, whatever the working folder.
        /// </summary>
        public string AssemblyName
        {
            get { return m_AssemblyName; }
            set
            {
                m_AssemblyName = value;
                SetImage();
            }
        }

        public string NamespaceName
        {
            get { return m_NameSpace; }
            set
            {
                m_NameSpace = value;
                SetImage();
            }
        }

        private void SetImage()
        {
            if (AssemblyName != "" && NamespaceName != "" && ImagePath != "")
            {
                try
                {
                    string asm = Path.Combine(Path.GetDirectoryName(typeof(ImageButton).Assembly.Location), AssemblyName);
                    Image = new Bitmap(System.Reflection.Assembly.LoadFrom(asm).GetManifestResourceStream(NamespaceName + "." + ImagePath));
                }
                catch (Exception)
                {
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
                e.Graphics.DrawImage(Image, ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (CustomClick != null)
                CustomClick(this, e);
        }

        string m_ImagePath = "";
        string m_AssemblyName = "";
        string m_NameSpace = "";
        int m_Action = 0;
        int m_Type = 0;
        Image m_Image = null;
    }
}
