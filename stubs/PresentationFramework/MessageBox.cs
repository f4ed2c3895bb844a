// Stand-in for WPF's PresentationFramework assembly when the tests run under Mono, which has no WPF.
// The program builds against the real reference assemblies and, on Windows, loads the real WPF; only the
// test output carries this file. Mono compiles a whole method at its first call, so a method that shows a
// WPF message box on an error path (EthernetTCP.OpenConnection, EthernetUdp's OpenConnection and
// ReadAndWriteToDevice) needs these types even when it succeeds.
// It holds only what those callers use: MessageBox.Show and the enum members they pass or get back.
// With no screen to show it on, the message goes to standard error and no button is chosen.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        YesNo = 4,
    }

    public enum MessageBoxImage
    {
        Exclamation = 48,
    }

    public enum MessageBoxResult
    {
        None = 0,
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
            return MessageBoxResult.None;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.Error.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.None;
        }
    }
}
