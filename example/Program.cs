/*
 * Opens a window with two ImageNavLabel controls and prints their events to the console. The first
 * uses the default layout and background; the second is laid out vertically with a gradient
 * background. Each control's InlClick, InlMouseEnter and InlMouseLeave handlers print the
 * control's name followed by the name of the inner part that raised the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalnetix.Net.KControl.UserControls;

namespace Dalnetix.Net.KControl.Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Form form = new Form();
            form.Text = "ImageNavLabel example";
            form.ClientSize = new Size(340, 135);

            ImageNavLabel home = new ImageNavLabel();
            home.Name = "home";
            home.InlText = "Home (Enter)";
            home.Location = new Point(10, 10);

            ImageNavLabel settings = new ImageNavLabel();
            settings.Name = "settings";
            settings.InlText = "Settings";
            settings.ShowStyle = ImageNavLabel.ImageNavLabelStyle.Vertical;
            settings.BackStyle = ImageNavLabel.BackColorStyle.LinearGradient;
            settings.Location = new Point(225, 10);

            foreach (ImageNavLabel inl in new[] { home, settings })
            {
                // The lambdas capture the foreach variable, and C# gives each pass its own copy,
                // so every handler prints the control it was attached to.
                inl.InlClick += (s, e) => Console.WriteLine("InlClick: " + inl.Name + "." + ((Control)s).Name);
                inl.InlMouseEnter += (s, e) => Console.WriteLine("InlMouseEnter: " + inl.Name + "." + ((Control)s).Name);
                inl.InlMouseLeave += (s, e) => Console.WriteLine("InlMouseLeave: " + inl.Name + "." + ((Control)s).Name);
                form.Controls.Add(inl);
            }

            home.Click += (s, e) => Console.WriteLine("Click: " + home.Name);
            // AcceptButton takes an IButtonControl, so ImageNavLabel must implement it; pressing
            // Enter on the form then clicks home and raises its Click.
            form.AcceptButton = home;
            Application.Run(form);
        }
    }
}
