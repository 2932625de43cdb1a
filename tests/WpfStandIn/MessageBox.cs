// Test-only stand-in for the part of WPF's PresentationFramework that EthernetUdp.OpenConnection names
// (System.Windows.MessageBox and its enums). The tests run without the desktop framework, and the JIT needs these
// types to compile that method at all, although the path a test takes never shows a message. The test run loads
// this assembly in place of the missing framework one; any Show call throws, so a test that does reach a message
// box fails with its text instead of hanging on a dialog.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage { None = 0, Error = 16, Question = 32, Warning = 48, Information = 64 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            throw new InvalidOperationException("MessageBox \"" + caption + "\": " + text);
        }
    }
}
