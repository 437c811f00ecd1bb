/*
 * These xUnit tests drive an ImageNavLabel with no message loop running. They call protected
 * Control handlers through reflection and paint into an off-screen bitmap. xUnit creates a new
 * class instance for each test, so every test starts with a fresh control in the field. Child
 * finds the inner parts by name, "panel", "label" and "pictureBox", so most tests depend on those
 * names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dalnetix.Net.KControl.UserControls;
using Xunit;

namespace Dalnetix.Net.KControl.Tests
{
    public class ImageNavLabelTests
    {
        private readonly ImageNavLabel inl = new ImageNavLabel();

        private Control Child(string name)
        {
            // The search includes nested children; if no part has the name, the array is empty and
            // indexing it throws, failing the test here.
            return this.inl.Controls.Find(name, true)[0];
        }

        // Raises a protected Control.On... method, as the toolkit does for user input.
        private static void Raise(Control control, string method, EventArgs e)
        {
            // The overload is matched on e's runtime type: OnMouseEnter gets EventArgs and OnPaint
            // gets PaintEventArgs.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        private static Bitmap Paint(Control control, Rectangle clip)
        {
            // At 200x120 the bitmap is large enough for both layouts checked below, 200x59 and
            // 105x112. Its pixels start fully transparent, so an alpha of 0 means nothing was
            // drawn there.
            Bitmap bitmap = new Bitmap(200, 120);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Raise(control, "OnPaint", new PaintEventArgs(g, clip));
            }
            return bitmap;
        }

        [Fact]
        public void NewControlShowsResourcePictureAndCaption()
        {
            // A new control shows a 1x1 picture and its type name as the caption; its toolbox icon
            // is 16x16.
            Assert.Equal(new Size(1, 1), this.inl.InlImage.Size);
            Assert.Equal("ImageNavLabel", this.inl.InlText);
            ToolboxBitmapAttribute toolbox = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(this.inl)[typeof(ToolboxBitmapAttribute)];
            Assert.Equal(new Size(16, 16), toolbox.GetImage(this.inl).Size);
        }

        [Fact]
        public void PaintAppliesShowStyleOnlyWhileStandard()
        {
            this.inl.ShowStyle = ImageNavLabel.ImageNavLabelStyle.Vertical;
            // Layout for ShowStyle is applied during painting, not in the setter, so each check is
            // preceded by a paint.
            Paint(this.inl, this.inl.ClientRectangle);
            Assert.Equal(new Size(105, 112), this.inl.Size);
            Assert.Equal(new Point(3, 3), this.inl.ImageLocation);
            Assert.Equal(new Size(83, 80), this.inl.ImageSize);
            Assert.Equal(new Point(12, 86), this.inl.LabelLocation);

            this.inl.ShowStyle = ImageNavLabel.ImageNavLabelStyle.Horizontal;
            Paint(this.inl, this.inl.ClientRectangle);
            Assert.Equal(new Size(200, 59), this.inl.Size);
            Assert.Equal(new Point(10, 7), this.inl.ImageLocation);
            Assert.Equal(new Size(46, 35), this.inl.ImageSize);
            Assert.Equal(new Point(60, 16), this.inl.LabelLocation);

            // With IsStandardStyle off, painting keeps the hand-set image size and label position
            // instead of overwriting them with the style's layout.
            this.inl.IsStandardStyle = false;
            this.inl.ImageSize = new Size(20, 20);
            this.inl.LabelLocation = new Point(30, 30);
            Paint(this.inl, this.inl.ClientRectangle);
            Assert.Equal(new Size(20, 20), this.inl.ImageSize);
            Assert.Equal(new Point(30, 30), this.inl.LabelLocation);
        }

        [Fact]
        public void HoverOnAnyPartTurnsCaptionRedBoldUntilLeave()
        {
            // The font is set before it is captured, so Assert.Same below proves that leaving
            // restores this exact Font object rather than an equal copy.
            this.inl.InlFont = new Font(FontFamily.GenericSerif, 11F);
            Color foreColor = this.inl.InlForeColor;
            Font font = this.inl.InlFont;
            object entered = null, left = null;
            this.inl.InlMouseEnter += (s, e) => entered = s;
            this.inl.InlMouseLeave += (s, e) => left = s;
            // Each part is hovered on its own: any one of them turns the caption red and bold, and
            // the sender is that part.
            foreach (string name in new[] { "panel", "label", "pictureBox" })
            {
                Control part = Child(name);
                Raise(part, "OnMouseEnter", EventArgs.Empty);
                Assert.Same(part, entered);
                Assert.Equal(Color.Red, this.inl.InlForeColor);
                Assert.True(this.inl.InlFont.Bold);

                Raise(part, "OnMouseLeave", EventArgs.Empty);
                Assert.Same(part, left);
                Assert.Equal(foreColor, this.inl.InlForeColor);
                Assert.Same(font, this.inl.InlFont);
            }
        }

        [Fact]
        public void ClickOnAnyPartRaisesInlClickWithThatPart()
        {
            object clicked = null;
            this.inl.InlClick += (s, e) => clicked = s;
            foreach (string name in new[] { "panel", "label", "pictureBox" })
            {
                Raise(Child(name), "OnClick", EventArgs.Empty);
                // Child returns the same instance on each call, so the sender must be that exact
                // part.
                Assert.Same(Child(name), clicked);
            }
        }

        [Fact]
        public void BackStylePaintsThePanel()
        {
            Control panel = Child("panel");
            Rectangle clip = new Rectangle(0, 0, 198, 57);

            this.inl.InlBackColor = Color.Blue;
            Bitmap none = Paint(panel, clip);
            // With the default BackStyle, painting leaves pixel (10,10) untouched, yet
            // InlBackColor still reads Blue.
            Assert.Equal(0, none.GetPixel(10, 10).A);
            Assert.Equal(Color.Blue, this.inl.InlBackColor);

            this.inl.BackStyle = ImageNavLabel.BackColorStyle.LinearGradient;
            Bitmap gradient = Paint(panel, clip);
            Assert.Equal(128, gradient.GetPixel(10, 2).A);
            // Pixels (10,2) and (10,54) sit near the top and bottom of the 57-pixel clip; their
            // colors differ, so the gradient runs vertically, and alpha 128 at the top shows it is
            // half transparent.
            Assert.NotEqual(gradient.GetPixel(10, 2), gradient.GetPixel(10, 54));

            this.inl.InlBackColor = Color.Blue;
            this.inl.BackStyle = ImageNavLabel.BackColorStyle.Solid;
            Paint(panel, clip);
            // Painting in Solid style resets InlBackColor to Transparent.
            Assert.Equal(Color.Transparent, this.inl.InlBackColor);

            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                this.inl.BackStyle = ImageNavLabel.BackColorStyle.LinearGradient;
                // An empty clip makes the gradient paint fail; the control does not throw but
                // writes a line starting "ImageNavLabel Error: " to the console. Console output is
                // captured for this and restored in finally even if painting throws.
                Paint(panel, Rectangle.Empty);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.StartsWith("ImageNavLabel Error: ", output.ToString());
        }

        [Fact]
        public void AcceptKeyClicksAndSetsDialogResultOnlyWhenSelectable()
        {
            using (Form form = new Form())
            {
                int clicks = 0;
                object clicked = null;
                this.inl.Click += (s, e) => clicks++;
                this.inl.InlClick += (s, e) => clicked = s;
                this.inl.DialogResult = DialogResult.Yes;
                // The out-of-range value 42 is ignored and Yes is kept, as checked below.
                this.inl.DialogResult = (DialogResult)42;
                form.Controls.Add(this.inl);
                form.AcceptButton = this.inl;
                // Show creates the window, so ProcessDialogKey(Enter) reaches the form's
                // AcceptButton and clicks the control once.
                form.Show();
                typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { Keys.Enter });
                Assert.Equal(1, clicks);
                Assert.Same(this.inl, clicked);
                Assert.Equal(DialogResult.Yes, form.DialogResult);

                this.inl.Enabled = false;
                // A disabled control does nothing on PerformClick, so the count stays at 1.
                this.inl.PerformClick();
                Assert.Equal(1, clicks);
            }
        }
    }
}
