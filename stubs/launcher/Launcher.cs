// Runs the program with the DataReceived stand-in: loads the program's exe, starts
// DataReceivedPump and calls the program's own entry point.
// Usage: mono launcher.exe path/to/win_iap_ymodem.exe
using System;
using System.Reflection;

namespace win_iap_ymodem.Stubs
{
    static class Launcher
    {
        [STAThread]
        static void Main(string[] args)
        {
            Assembly program = Assembly.LoadFrom(args[0]);
            DataReceivedPump.Start();
            program.EntryPoint.Invoke(null, null);
        }
    }
}
