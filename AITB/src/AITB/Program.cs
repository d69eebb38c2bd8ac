/*
 * Starts the Windows Forms application: it enables visual styles and GDI+-independent text
 * rendering, then shows Form1 as the main window.
 */
using System;
using System.Windows.Forms;
using AITB.UI;

namespace AITB
{
    static class Program
    {
        /// <summary>
        /// Main function of the program
        /// </summary>
        [STAThread]
		[LoaderOptimization(LoaderOptimization.SingleDomain)]
		static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Run blocks until this form closes, so Main returns only then.
            Application.Run(new Form1());
        }
    }
}
