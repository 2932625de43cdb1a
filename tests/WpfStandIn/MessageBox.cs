// Test-only stand-in for the part of WPF's PresentationFramework that EthernetUdp.OpenConnection names
// (System.Windows.MessageBox and its enums). The tests run without the desktop framework, and the JIT needs these
// types to compile that method at all, although the path a test takes never shows a message. The test run loads
// this assembly in place of the missing framework one; any Show call throws, so a test that does reach a message
// box fails with its text instead of hanging on a dialog.
namespace System.Windows
{
    public enum MessageBoxResult { }

    public enum MessageBoxButton { YesNo = 4 }

    public enum MessageBoxImage { Warning = 48 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            throw new InvalidOperationException("MessageBox \"" + caption + "\": " + text);
        }
    }
}
