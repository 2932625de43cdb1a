// Stand-in for Firmware.exe, the separate firmware update program that the Firmware Update dialog's Start Download
// (src/PanelFirmwarePopDialog.xaml.cs) starts from the working folder. It updates nothing: it prints that it is a
// stand-in and the arguments it was given, and ends.
using System;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("Firmware.exe stand-in (stubs/Firmware): no firmware is downloaded.");
        Console.WriteLine("Arguments: " + string.Join(" ", args));
    }
}
