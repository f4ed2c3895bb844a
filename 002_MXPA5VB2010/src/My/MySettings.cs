/*
 * Holds one shared, synchronized settings object. On the first read of Default, it subscribes a
 * handler to application shutdown that saves the settings when SaveMySettingsOnExit is set. A flag
 * checked both before and inside a lock keeps that subscription to a single attach.
 */
using System;

namespace MXP_A5_VB2010.My
{
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once during class initialization; Synchronized wraps it so its members can be
        /// used from several threads.
        /// </summary>
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        /// <summary>
        /// Set once the shutdown handler is attached, so later reads of Default skip the lock.
        /// </summary>
        private static bool addedHandler;

        private static object addedHandlerLockObject = new object();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        static void AutoSaveSettings(global::System.Object sender, global::System.EventArgs e)
        {
            // When SaveMySettingsOnExit is false this does nothing, and changed settings are not
            // written at shutdown.
            if (My.MyProject.Application.SaveMySettingsOnExit)
            {
                My.MySettingsProperty.Settings.Save();
            }
        }

        public static MySettings Default
        {
            get
            {
                if ((addedHandler == false))
                {
                    object obj = addedHandlerLockObject;
                    // VB runtime check that rejects a value-type lock object. Boxing would give
                    // each Enter a different object.
                    Microsoft.VisualBasic.CompilerServices.ObjectFlowControl.CheckForSyncLockOnValueType(obj);
                    bool gotLock = false;
                    try
                    {
                        // The ref flag tells the finally block whether the lock was taken, so Exit
                        // runs only for a lock actually held.
                        System.Threading.Monitor.Enter(obj, ref gotLock);
                        // Checked again under the lock so that two threads which both saw false
                        // attach the handler only once.
                        if ((addedHandler == false))
                        {
                            My.MyProject.Application.Shutdown += new Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler(MySettings.AutoSaveSettings);
                            addedHandler = true;
                        }
                    }
                    finally
                    {
                        if (gotLock)
                        {
                            System.Threading.Monitor.Exit(obj);
                        }
                    }
                }
                return defaultInstance;
            }
        }
    }
}
