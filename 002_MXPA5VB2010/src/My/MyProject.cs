/*
 * Main starts the program by running the one MyApplication that MyProject.Application creates on
 * first access. Run then has the base class call OnCreateMainForm to build Form1, and the
 * application ends when that form closes.
 */
using System;

namespace MXP_A5_VB2010.My
{
    /// <summary>
    /// The application object that My.MySettings hooks into (Shutdown, SaveMySettingsOnExit).
    /// </summary>
    [global::Microsoft.VisualBasic.HideModuleName()]
    internal static class MyProject
    {
        private static MyApplication application;

        internal static MyApplication Application
        {
            get
            {
                if (application == null)
                {
                    application = new MyApplication();
                }
                return application;
            }
        }
    }

    /// <summary>
    /// The start of the program: a VB application whose main form is Form1.
    /// </summary>
    internal sealed class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        public MyApplication() : base(global::Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows)
        {
            // False lets each launch run as its own process instead of passing its arguments to
            // one already running.
            IsSingleInstance = false;
            EnableVisualStyles = true;
            SaveMySettingsOnExit = true;
            // Closing Form1 ends the application even if other forms are still open.
            ShutdownStyle = global::Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }

        [STAThread]
        internal static void Main(string[] args)
        {
            MyProject.Application.Run(args);
        }
    }
}
