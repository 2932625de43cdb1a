// Stand-in for SetupWizard.exe, the separate setup wizard program that the main window's explorer bar item
// (src/MainWindow_XAML.cs, SetupWizard_Click) starts from the working folder. It sets up nothing: it prints that it
// is a stand-in and the arguments it was given, and ends.
using System;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("SetupWizard.exe stand-in (stubs/SetupWizard): nothing is set up.");
        Console.WriteLine("Arguments: " + string.Join(" ", args));
    }
}
