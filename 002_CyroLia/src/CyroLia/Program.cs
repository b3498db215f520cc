using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace CyroLia
{
    /// <summary>
    /// The start. The Visual Basic application model hands its StartupEventArgs, which carry the
    /// command line, to the main form.
    /// </summary>
    public class Program : WindowsFormsApplicationBase
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            new Program().Run(args);
        }

        protected override bool OnStartup(StartupEventArgs eventArgs)
        {
            this.MainForm = new Norvavio(eventArgs);
            return true;
        }
    }
}
