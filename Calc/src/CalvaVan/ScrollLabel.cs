using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using CalvaVan;

namespace CalvaVan
{
    /// <summary>
    /// Scroll lable
    /// </summary>
    public class ScrollLabel : Panel
    {
        /// <summary>
        /// Init scroll label object
        /// </summary>
        public ScrollLabel()
        {
            // The label and the picture box must exist before InitializeScroll, because Scroll is
            // built from both.
            InitializeEvents();
            InitializeLabel();
            InitializePictureBox();
            InitializeScroll();
        }
        /// <summary>
        /// Name of picture box image located in assembly
        /// </summary>
        public string ImagePath
        {
            get { return m_ImagePath; }
            set
            {
                m_ImagePath = value;
                // The image loads only once all three of assembly, namespace and image name are
                // non-empty, so these three properties can be set in any order.
                if (AssemblyName != "" && NamespaceName != "" && value != "")
                    SetImage(AssemblyName, NamespaceName, value);
            }
        }
        /// <summary>
        /// Image assembly path
        /// </summary>
        public string AssemblyName
        {
            get { return m_AssemblyName; }
            set
            {
                m_AssemblyName = value;
                if (ImagePath != "" && NamespaceName != "" && value != "")
                    SetImage(value, NamespaceName, ImagePath);
            }
        }
        /// <summary>
        /// Namespace where image is located
        /// </summary>
        public string NamespaceName
        {
            get { return m_NameSpace; }
            set
            {
                m_NameSpace = value;
                if (ImagePath != "" && AssemblyName != "" && value != "")
                    SetImage(AssemblyName, value, ImagePath);
            }
        }
        /// <summary>
        /// Scroll x position
        /// </summary>
        public int ScrollX
        {
            get { return m_PictureBoxX; }
            set
            {
                // The first value ever assigned is kept as the default position that
                // SetScrollDefaultPosition returns to.
                m_PictureBoxX = value;
                if (!bLoadX)
                {
                    m_PictureBoxDefaultX = value;
                    bLoadX = true;
                }
                ResetPictureBoxLocation();
            }
        }
        /// <summary>
        /// Scroll y position
        /// </summary>
        public int ScrollY
        {
            get { return m_PictureBoxY; }
            set
            {
                m_PictureBoxY = value;
                if (!bLoadY)
                {
                    m_PictureBoxDefaultY = value;
                    bLoadY = true;
                }
                ResetPictureBoxLocation();
            }
        }
        /// <summary>
        /// Scroll width
        /// </summary>
        public int ScrollWidth
        {
            get { return m_PictureBoxWidth; }
            set
            {
                m_PictureBoxWidth = value;
                ResetPictureBoxSize();
            }
        }
        /// <summary>
        /// Scroll Height
        /// </summary>
        public int ScrollHeight
        {
            get { return m_PictureBoxHeight; }
            set
            {
                m_PictureBoxHeight = value;
                ResetPictureBoxSize();
            }
        }
        /// <summary>
        /// Controls label width
        /// </summary>
        public int LabelWidth
        {
            get { return m_LabelWidth; }
            set
            {
                m_LabelWidth = value;
                ResetLabelSize();
            }
        }
        /// <summary>
        /// Controls label height
        /// </summary>
        public int LabelHeight
        {
            get { return m_LabelHeight; }
            set
            {
                m_LabelHeight = value;
                ResetLabelSize();
            }
        }
        /// <summary>
        /// Controls text maximum lenght
        /// </summary>
        public int LabelTextMaxLenght
        {
            get { return m_LabelTextMaxLenght; }
            set { m_LabelTextMaxLenght = value; }
        }
        /// <summary>
        /// Text editor
        /// </summary>
        public String LabelText
        {
            get { return m_LabelText; }
            set 
            {
                m_LabelText = value;
                ResetLabelText();
                // This updates the stored original only while GetOriginalValues is true, so text
                // set by a scroll does not replace the original.
                LabelOriginalValue = value;
            }
        }
        /// <summary>
        /// Store original value to be used at m_LabelText to show, when mouseout
        /// </summary>
        private string LabelOriginalValue
        {
            get { return m_LabelOriginalValue; }
            set
            {
                // This is false only during ScrollLabel_MouseUp, which keeps the value that
                // scrolled text is computed from.
                if(GetOriginalValues)
                    m_LabelOriginalValue = value;
            }
        }
        /// <summary>
        /// Label font
        /// </summary>
        public Font font
        {
            get { return m_Font; }
            set 
            {
                m_Font = value;
                ResetLabelFont();
                lbl.Invalidate();
            }
        }
        /// <summary>
        /// Labels Text Colour
        /// </summary>
        public System.Drawing.Color foreColor
        {
            get { return m_ForeColor; }
            set
            {
                m_ForeColor = value;
                ResetLabelForeColor();
                lbl.Invalidate();
            }
        }
        /// <summary>
        /// Label text alignment
        /// </summary>
        public System.Drawing.ContentAlignment TextAlignment
        {
            get { return m_TextAllignment; }
            set
            {
                m_TextAllignment = value;
                ResetLabelAlignment();
                lbl.Invalidate();
            }
        }
        /// <summary>
        /// Init events
        /// </summary>
        private void InitializeEvents()
        {
            this.MouseDown += new MouseEventHandler(ScrollLabel_MouseDown);
            this.MouseUp += new MouseEventHandler(ScrollLabel_MouseUp);
        }
        /// <summary>
        /// Init picture box
        /// </summary>
        private void InitializePictureBox()
        {
            pb = new PictureBox();
            ResetPictureBoxLocation();
            ResetPictureBoxSize();
            this.Controls.Add(pb);
            // The picture box is kept in front of the label so the scroll image is drawn over the
            // text.
            pb.BringToFront();
        }
        /// <summary>
        /// Init scroll label
        /// </summary>
        private void InitializeLabel()
        {
            lbl = new Label();
            ResetLabelSize();
            lbl.Location = new Point(0, 0);
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            ResetLabelText();
            // The label covers the panel from 0,0, so its presses are the panel's, at the same point.
            lbl.MouseDown += new MouseEventHandler(ScrollLabel_MouseDown);
            lbl.MouseUp += new MouseEventHandler(ScrollLabel_MouseUp);
            this.Controls.Add(lbl);
            // The label stays behind the picture box that is added after it.
            lbl.SendToBack();
        }
        /// <summary>
        /// Init scroll functionality
        /// </summary>
        private void InitializeScroll()
        {
            scroll = new Scroll(lbl, pb);
        }
        /// <summary>
        /// Returns scroll to default position
        /// </summary>
        public void SetScrollDefaultPosition()
        {
            // Assigning through the properties moves the picture box again; the defaults are not
            // changed because they are already recorded.
            this.ScrollX = m_PictureBoxDefaultX;
            this.ScrollY = m_PictureBoxDefaultY;
            // This restores the text saved before any scrolling.
            this.LabelText = LabelOriginalValue;
        }
        /// <summary>
        /// Init picture box location
        /// </summary>
        private void ResetPictureBoxLocation()
        {
            pb.Location = new System.Drawing.Point(ScrollX, ScrollY);
        }
        /// <summary>
        /// Init picturebox size
        /// </summary>
        private void ResetPictureBoxSize()
        {
            pb.Size = new System.Drawing.Size(ScrollWidth, ScrollHeight);
        }
        /// <summary>
        /// Init label size
        /// </summary>
        private void ResetLabelSize()
        {
            // The height is read from the field, which holds the same value as LabelHeight.
            lbl.Size = new System.Drawing.Size(LabelWidth, m_LabelHeight);
        }
        /// <summary>
        /// Init label text
        /// </summary>
        private void ResetLabelText()
        {
            lbl.Text = LabelText;
        }
        /// <summary>
        /// Init label font
        /// </summary>
        private void ResetLabelFont()
        {
            lbl.Font = font;
        }
        /// <summary>
        /// Init label text colour
        /// </summary>
        private void ResetLabelForeColor()
        {
            lbl.ForeColor = foreColor;
        }
        /// <summary>
        /// Init label text alignment
        /// </summary>
        private void ResetLabelAlignment()
        {
            lbl.TextAlign = TextAlignment;
        }
        /// <summary>
        /// Picture box image setter
        /// </summary>
        /// <param name="asm">Assembly path (dll)</param>
        /// <param name="namespc">Namespace including current assembly</param>
        /// <param name="path">Image name</param>
        private void SetImage(string asm, string namespc, string path)
        {
            if (path != "" && namespc != "" && asm != "")
            {
                try
                {
                    // The resource name is the namespace and the image name joined by a dot, for
                    // example "Images" and "bar.gif" give "Images.bar.gif". Any load failure is
                    // ignored and the current image stays.
                    pb.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.LoadFrom(asm).GetManifestResourceStream(namespc + "." + path));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Scroll mouse down event
        /// </summary>
        private void ScrollLabel_MouseDown(object sender, MouseEventArgs e)
        {
            scroll.Down(e);
        }
        /// <summary>
        /// Scroll mouse up event
        /// </summary>
        private void ScrollLabel_MouseUp(object sender, MouseEventArgs e)
        {
            // Scrolled text is always computed from the stored original, not from the last
            // scrolled text. The flag blocks the LabelText setter from overwriting that original.
            GetOriginalValues = false;
            this.LabelText = scroll.GetScrolledText(LabelOriginalValue, LabelTextMaxLenght, e);
            // The flag is restored so that text set from outside becomes the new original again.
            GetOriginalValues = true;
        }
        #region Variables
        string m_ImagePath = "";
        string m_AssemblyName = "";
        string m_NameSpace = "";
        int m_PictureBoxX = 0;
        int m_PictureBoxY = 0;
        /// <summary>
        /// The default picture box is 12 by 3 at 0,0 until the scroll properties are set.
        /// </summary>
        int m_PictureBoxWidth = 12;
        int m_PictureBoxHeight = 3;
        int m_PictureBoxDefaultX = 0;
        int m_PictureBoxDefaultY = 0;
        bool bLoadX = false;
        bool bLoadY = false;
        int m_LabelWidth = 32;
        int m_LabelHeight = 16;
        string m_LabelText = "ScrollLabel";
        string m_LabelOriginalValue = "";
        int m_LabelTextMaxLenght = 1;
        System.Drawing.Font m_Font = new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Regular);
        System.Drawing.Color m_ForeColor = System.Drawing.Color.Black;
        System.Drawing.ContentAlignment m_TextAllignment = ContentAlignment.MiddleCenter;
        bool GetOriginalValues = true;
        #endregion Variables
        #region Contols
        PictureBox pb;
        Label lbl;
        Scroll scroll;
        #endregion Controls
    }
}
