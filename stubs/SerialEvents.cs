// Stand-in for the DataReceived event of a Windows serial port. Mono's SerialPort never raises it:
// here a background thread raises it, through Mono's own OnDataReceived, on each SerialPort field
// of each open form whose port is open and has bytes waiting, one event at a time.
// Main loads the program's exe given as its argument, starts that thread and runs the program's
// own entry point: mono SerialEvents.exe Garvozo.exe
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public static class SerialEvents
{
    static readonly MethodInfo OnDataReceived = typeof(SerialPort).GetMethod("OnDataReceived",
        BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
    static readonly object Chars = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
        BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
    static Thread poller;

    [STAThread]
    public static void Main(string[] args)
    {
        string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
        // The program's own references (System.Resources.Extensions) lie beside it, not beside this.
        AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
        {
            string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        };
        Run(Assembly.LoadFrom(args[0]));
    }

    /// <summary>Starts the event thread once, then runs the program's entry point.</summary>
    public static void Run(Assembly program)
    {
        lock (OnDataReceived)
        {
            if (poller == null)
            {
                poller = new Thread(Poll) { IsBackground = true };
                poller.Start();
            }
        }
        program.EntryPoint.Invoke(null, null);
    }

    static void Poll()
    {
        while (true)
        {
            Thread.Sleep(10);
            foreach (SerialPort port in OpenPorts())
            {
                try
                {
                    if (port.IsOpen && port.BytesToRead > 0)
                        OnDataReceived.Invoke(port, new object[] { Chars });
                }
                catch (Exception)
                {
                    // The program may close the port at any moment; the next pass looks again.
                }
            }
        }
    }

    static List<SerialPort> OpenPorts()
    {
        var ports = new List<SerialPort>();
        try
        {
            foreach (Form form in Application.OpenForms)
                foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.FieldType == typeof(SerialPort) && field.GetValue(form) is SerialPort port)
                        ports.Add(port);
        }
        catch (InvalidOperationException)
        {
            // A form opened or closed while the list was read.
        }
        return ports;
    }
}
