/*
 * The Settings property just returns MySettings.Default, so reading it also triggers the one-time
 * hookup of the save-on-shutdown handler.
 */
namespace MXP_A5_VB2010
{
    namespace My
    {
        [global::Microsoft.VisualBasic.HideModuleName()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class MySettingsProperty
        {
            [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
            internal static global::MXP_A5_VB2010.My.MySettings Settings
            {
                get
                {
                    return global::MXP_A5_VB2010.My.MySettings.Default;
                }
            }
        }
    }
}
