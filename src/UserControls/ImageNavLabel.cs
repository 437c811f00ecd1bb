/*
 * Provides a WinForms user control that shows an image next to or above a text label and can act
 * as a form's button. A panel docked to fill the control holds a PictureBox and a Label. Mouse
 * enter, leave and click on any of the three go through the panel handlers. These highlight the
 * label, restore it, and raise InlMouseEnter, InlMouseLeave and InlClick with the original sender.
 * Painting drives the look: while IsStandardStyle is true, each paint reapplies a fixed layout
 * chosen by ShowStyle, and the panel's paint draws a background chosen by BackStyle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalnetix.Net.KControl.UserControls
{
    [ToolboxItem(true)]
    [Description("图片导航标签")]
    [ToolboxItemFilter("System.Windows.Forms")]
    [ToolboxBitmap(typeof(ImageNavLabel))]
    public class ImageNavLabel : UserControl, IButtonControl
    {
        IContainer components = null;

        private Panel panel;
        private Label label;
        private PictureBox pictureBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the child tree. The panel fills the control and holds the label and picture box,
        /// so the panel covers the control's surface and receives its mouse events. Every child is
        /// wired to the handlers in the region below. The default picture is read from the resource
        /// entry "pictureBox.Image" for this type.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageNavLabel));
            this.panel = new Panel();
            this.label = new Label();
            this.pictureBox = new PictureBox();
            this.panel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = Color.Transparent;
            this.panel.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel.Controls.Add(this.label);
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Cursor = Cursors.Hand;
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new Size(198, 57);
            this.panel.TabIndex = 2;
            this.panel.MouseLeave += new EventHandler(this.panel_MouseLeave);
            this.panel.Paint += new PaintEventHandler(this.panel_Paint);
            this.panel.Click += new EventHandler(this.panel_Click);
            this.panel.MouseEnter += new EventHandler(this.panel_MouseEnter);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.BackColor = Color.Transparent;
            this.label.Location = new Point(60, 16);
            this.label.Name = "label";
            this.label.Size = new Size(83, 12);
            this.label.TabIndex = 1;
            this.label.Text = "ImageNavLabel";
            this.label.MouseLeave += new EventHandler(this.label_MouseLeave);
            this.label.Paint += new PaintEventHandler(this.label_Paint);
            this.label.Click += new EventHandler(this.label_Click);
            this.label.MouseEnter += new EventHandler(this.label_MouseEnter);
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = Color.Transparent;
            this.pictureBox.Image = ((Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new Point(10, 7);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(46, 35);
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseLeave += new EventHandler(this.pictureBox_MouseLeave);
            this.pictureBox.Click += new EventHandler(this.pictureBox_Click);
            this.pictureBox.Paint += new PaintEventHandler(this.pictureBox_Paint);
            this.pictureBox.MouseEnter += new EventHandler(this.pictureBox_MouseEnter);
            // 
            // ImageNavLabel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.panel);
            this.Name = "ImageNavLabel";
            this.Size = new Size(198, 57);
            this.Paint += new PaintEventHandler(this.ImageNavLabel_Paint);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties declare and define

        /// <summary>
        /// Starts true, so ChangeStyle runs from the first paint unless IsStandardStyle is switched
        /// off.
        /// </summary>
        private bool isStandard = true;
        /// <summary>
        /// These default to the first enum members: Horizontal, and None. With None, panel_Paint
        /// draws nothing extra until BackStyle is set.
        /// </summary>
        private ImageNavLabelStyle style;
        private BackColorStyle bcStyle;

        /// <summary>
        /// Recorded at mouse enter and written back at mouse leave. Before the first enter they
        /// hold Color.Empty and null.
        /// </summary>
        private Color InitialForeColor;
        private Font InitialFont;

        public enum ImageNavLabelStyle
        {
            Horizontal,
            Vertical,
        }

        public enum BackColorStyle
        {
            None,
            LinearGradient,
            Solid,
        }

        public ImageNavLabel()
        {
            // 此调用是设计器所必需的。
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Overwrites the control's size and the children's bounds with fixed values for the
        /// current ShowStyle. For example, Horizontal gives 200x59, with the picture at (10,7)
        /// sized 46x35 and the label at (60,16), slightly larger than the designer's 198x57.
        /// Anything set through InlSize, ImageSize, LabelSize, ImageLocation or LabelLocation is
        /// replaced each time this runs.
        /// </summary>
        public void ChangeStyle()
        {
            if (ShowStyle == ImageNavLabelStyle.Vertical)
            {
                Size = new Size(105, 112);
                label.Location = new Point(12, 86);
                label.Size = new Size(65, 12);
                pictureBox.Location = new Point(3, 3);
                pictureBox.Size = new Size(83, 80);
            }
            if (ShowStyle == ImageNavLabelStyle.Horizontal)
            {
                Size = new Size(200, 59);
                label.Location = new Point(60, 16);
                label.Size = new Size(83, 12);
                pictureBox.Location = new Point(10, 7);
                pictureBox.Size = new Size(46, 35);
            }
        }

        /// <summary>
        /// When true, ImageNavLabel_Paint calls ChangeStyle on every paint, so manual layout
        /// changes only last while this is false.
        /// </summary>
        [DefaultValue("ImageNavLabel")]
        [Category("ImageNavLabel")]
        [Description("是否应用标准的控件显示风格")]
        public bool IsStandardStyle
        {
            get { return isStandard; }
            set { isStandard = value; }
        }

        [DefaultValue("ImageNavLabel")]
        [Category("ImageNavLabel")]
        [Description("控件显示风格")]
        public ImageNavLabelStyle ShowStyle
        {
            get { return style; }
            set { style = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件背景色风格")]
        [DefaultValue("ImageNavLabel")]
        public BackColorStyle BackStyle
        {
            get { return bcStyle; }
            set { bcStyle = value; }
        }

        /// <summary>
        /// This property and the ones after it read and write straight through to this control, the
        /// picture box, the label or the panel; they keep no state of their own.
        /// </summary>
        [Category("ImageNavLabel")]
        [Description("控件大小")]
        public Size InlSize
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件位置坐标")]
        public Point PanelLocation
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        [Category("ImageNavLabel")]
        [Description("图像大小")]
        public Size ImageSize
        {
            get { return pictureBox.Size; }
            set { pictureBox.Size = value; }
        }

        [Category("ImageNavLabel")]
        [Description("图像位置坐标")]
        public Point ImageLocation
        {
            get { return pictureBox.Location; }
            set { pictureBox.Location = value; }
        }

        [Category("ImageNavLabel")]
        [Description("标签大小")]
        public Size LabelSize
        {
            get { return label.Size; }
            set { label.Size = value; }
        }

        [Category("ImageNavLabel")]
        [Description("标签位置坐标")]
        public Point LabelLocation
        {
            get { return label.Location; }
            set { label.Location = value; }
        }

        [Category("ImageNavLabel")]
        [Description("与控件关联的文本")]
        [DefaultValue("ImageNavLabel")]
        public string InlText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        [Category("ImageNavLabel")]
        [Description("与控件关联的图像")]
        [DefaultValue("ImageNavLabel")]
        public Image InlImage
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        [Category("ImageNavLabel")]
        [Description("与控件关联的图像布局")]
        [DefaultValue("ImageNavLabel")]
        public PictureBoxSizeMode InlImageSizeMode
        {
            get { return pictureBox.SizeMode; }
            set { pictureBox.SizeMode = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件的背景图像")]
        [DefaultValue("ImageNavLabel")]
        public Image InlBackgroundImage
        {
            get { return panel.BackgroundImage; }
            set { panel.BackgroundImage = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件的背景图像布局")]
        [DefaultValue("ImageNavLabel")]
        public ImageLayout InlBackgroundImageLayout
        {
            get { return panel.BackgroundImageLayout; }
            set { panel.BackgroundImageLayout = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件的前景色")]
        public Color InlForeColor
        {
            get { return label.ForeColor; }
            set { label.ForeColor = value; }
        }

        /// <summary>
        /// panel_Paint resets panel.BackColor to Transparent whenever BackStyle is not None, so
        /// this colour only shows with None.
        /// </summary>
        [Category("ImageNavLabel")]
        [Description("控件的背景色")]
        public Color InlBackColor
        {
            get { return panel.BackColor; }
            set { panel.BackColor = value; }
        }

        /// <summary>
        /// The hover highlight builds its bold font from this value and puts the saved font back on
        /// leave.
        /// </summary>
        [Category("ImageNavLabel")]
        [Description("控件的字体")]
        public Font InlFont
        {
            get { return label.Font; }
            set { label.Font = value; }
        }

        [Category("ImageNavLabel")]
        [Description("控件的边框样式")]
        public BorderStyle InlBorderStyle
        {
            get { return this.BorderStyle; }
            set { this.BorderStyle = value; }
        }

        [Category("ImageNavLabel")]
        [Description("单击组件时发生")]
        public event EventHandler InlClick;

        /// <summary>
        /// The sender passed on is the child that was clicked (panel, label or pictureBox), or this
        /// control when PerformClick raises it.
        /// </summary>
        public void ImageNavLabel_Click(object sender, EventArgs e)
        {
            if (InlClick != null)
                InlClick(sender, e);
        }

        [Category("ImageNavLabel")]
        [Description("进入控件可见部分时发生")]
        public event EventHandler InlMouseEnter;

        /// <summary>
        /// Passes the sender through unchanged, so subscribers can tell which child the mouse
        /// entered.
        /// </summary>
        public void ImageNavLabel_MouseEnter(object sender, EventArgs e)
        {
            if (InlMouseEnter != null)
                InlMouseEnter(sender, e);
        }

        [Category("ImageNavLabel")]
        [Description("离开控件可见部分时发生")]
        public event EventHandler InlMouseLeave;

        public void ImageNavLabel_MouseLeave(object sender, EventArgs e)
        {
            if (InlMouseLeave != null)
                InlMouseLeave(sender, e);
        }

        /// <summary>
        /// Shared enter path for all three children. It records the label's current colour and font
        /// before highlighting, so leave restores whatever was set beforehand. If two enters arrive
        /// with no leave between them, the second records the red bold values instead.
        /// </summary>
        private void panel_MouseEnter(object sender, EventArgs e)
        {
            InitialForeColor = label.ForeColor;
            InitialFont = label.Font;
            label.ForeColor = Color.Red;
            // A new bold Font is built from the current label font on each enter.
            label.Font = new Font(InlFont, FontStyle.Bold);
            ImageNavLabel_MouseEnter(sender, e);
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            panel_MouseEnter(sender, e);
        }

        private void label_MouseEnter(object sender, EventArgs e)
        {
            panel_MouseEnter(sender, e);
        }

        /// <summary>
        /// Writes back the values from the last enter; before any enter this assigns Color.Empty
        /// and null.
        /// </summary>
        private void panel_MouseLeave(object sender, EventArgs e)
        {
            label.ForeColor = InitialForeColor;
            label.Font = InitialFont;
            ImageNavLabel_MouseLeave(sender, e);
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            panel_MouseLeave(sender, e);
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            panel_MouseLeave(sender, e);
        }

        /// <summary>
        /// Clicks on the children reach only InlClick here, not the control's own Click event,
        /// which only PerformClick raises.
        /// </summary>
        private void panel_Click(object sender, EventArgs e)
        {
            ImageNavLabel_Click(sender, e);
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            panel_Click(sender, e);
        }

        private void label_Click(object sender, EventArgs e)
        {
            panel_Click(sender, e);
        }

        /// <summary>
        /// Runs on every paint of the control, including those raised through panel_Paint's
        /// base.OnPaint, so the layout is reapplied repeatedly. Exceptions are written to the
        /// console and swallowed, so painting never throws from here.
        /// </summary>
        private void ImageNavLabel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (isStandard)  //初始PaintEvent时调用
                {
                    ChangeStyle();  //改变控件样式
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ImageNavLabel Error: " + ex.Message);
            }
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (BackStyle != BackColorStyle.None)  //当无背景渐变时，直接退出，不作处理
                {
                    // base.OnPaint raises this control's Paint event with the panel's
                    // PaintEventArgs, which runs ImageNavLabel_Paint and any outside Paint
                    // subscribers.
                    base.OnPaint(e); //激活Paint事件
                    // Overrides any InlBackColor each time a styled background is painted.
                    panel.BackColor = Color.Transparent;  //改变panel背景色属性
                    // The brush is sized to the clip rectangle, so on a partial repaint the
                    // gradient spans only the invalidated region. For example, repainting the
                    // lower half draws the whole grey-to-white band inside that half.
                    Rectangle rec = e.ClipRectangle;
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;  //设置画布平滑模式

                    if (BackStyle == BackColorStyle.LinearGradient)  //当背景渐变时
                    {
                        //定义背景渐变画笔
                        using (LinearGradientBrush brush = new LinearGradientBrush(rec, Color.FromArgb(128, 191, 191, 191), Color.FromArgb(128, 255, 255, 255), 270, false))
                        {
                            e.Graphics.FillRectangle(brush, rec);  //使用画笔重绘rec(e.ClipRectangle)矩形的背景渐变
                        }
                    }
                    if (BackStyle == BackColorStyle.Solid)
                    {
                        using (SolidBrush sb = new SolidBrush(Color.Transparent))
                        {
                            e.Graphics.FillRectangle(sb, rec);
                        }
                    }
                    e.Graphics.Flush();  //清空画布缓冲区        
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ImageNavLabel Error: " + ex.Message);
            }
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
        }

        private void label_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion

        #region IButton implement
        private DialogResult InlDialogResult;//必须增加Inl前缀，否则编译不通过
        public DialogResult DialogResult
        {
            get
            {
                return InlDialogResult;
            }
            set
            {
                // Values outside the DialogResult enum, such as a cast integer, are dropped and
                // the previous value is kept.
                if (Enum.IsDefined(typeof(DialogResult), value))
                {
                    InlDialogResult = value;
                }
            }
        }

        /// <summary>
        /// Required by IButtonControl; the control keeps no default-button look, so this notice
        /// changes nothing.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        /// <summary>
        /// Like a button, gives the form this DialogResult and raises both Click and InlClick.
        /// Nothing happens when CanSelect is false, for example while hidden or disabled.
        /// </summary>
        public void PerformClick()
        {
            if (this.CanSelect)
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    // Set before the click events are raised, so handlers can read the form's
                    // DialogResult.
                    form.DialogResult = this.DialogResult;
                }
                // Raises the control's own Click with this as sender, then InlClick follows, so
                // code subscribed to both is called twice.
                this.OnClick(EventArgs.Empty);
                ImageNavLabel_Click(this, EventArgs.Empty);
            }
        }
        #endregion

    }
}
