// Test-only stand-in for the part of WinForms' System.Windows.Forms that ParserFile names (MessageBox.Show(string)).
// The tests run without the desktop framework, and the JIT needs this type to compile the parser's methods at all.
// The test run loads this assembly in place of the missing framework one; Show records the text for the test to read.
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public enum DialogResult { None = 0 }

    public static class MessageBox
    {
        public static readonly List<string> Shown = new List<string>();

        public static DialogResult Show(string text)
        {
            Shown.Add(text);
            return DialogResult.None;
        }
    }
}
