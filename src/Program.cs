namespace ZalleDor
{
    using System;
    
    using System.Windows.Forms;

    /// <summary>
    /// Class Program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Standard Windows Forms start-up. Both calls must run before the first window is
            // created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the message loop until the main form closes.
            Application.Run(new Form1());
        }
    }
}
