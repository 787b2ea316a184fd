// Stand-in for SerialPort.DataReceived, which Mono never raises on Linux. Every ~30 ms it looks at
// each open SerialPort field of each open form, and when BytesToRead is above 0 and unchanged since
// the look before, raises the event through Mono's internal SerialPort.OnDataReceived. It never
// reads a port itself, so a thread blocked in ReadByte or ReadTo takes its bytes first, as on
// Windows. The event is raised on the form's own thread: Mono's TextBox, unlike Windows', breaks
// when another thread appends to it while it paints.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace win_iap_ymodem.Stubs
{
    public static class DataReceivedPump
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly MethodInfo onDataReceived = typeof(SerialPort).GetMethod(
            "OnDataReceived", Any, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
        static readonly ConstructorInfo newEventArgs = typeof(SerialDataReceivedEventArgs).GetConstructor(
            Any, null, new[] { typeof(SerialData) }, null);

        static Thread thread;

        public static void Start()
        {
            lock (typeof(DataReceivedPump))
            {
                if (thread != null) return;
                thread = new Thread(Run) { IsBackground = true };
                thread.Start();
            }
        }

        static void Run()
        {
            var lastCount = new Dictionary<SerialPort, int>();
            while (true)
            {
                Thread.Sleep(30);
                foreach (var open in OpenPorts())
                {
                    SerialPort port = open.Item2;
                    try
                    {
                        int count = port.BytesToRead;
                        int before;
                        if (count > 0 && lastCount.TryGetValue(port, out before) && before == count)
                        {
                            Raise(open.Item1, port);
                            count = 0;
                        }
                        lastCount[port] = count;
                    }
                    catch (Exception)
                    {
                        // The port or its form was closed between the look and the event.
                        lastCount.Remove(port);
                    }
                }
            }
        }

        static void Raise(Form form, SerialPort port)
        {
            var args = newEventArgs.Invoke(new object[] { SerialData.Chars });
            IAsyncResult raised = form.BeginInvoke(new Action(() =>
            {
                if (port.IsOpen) onDataReceived.Invoke(port, new[] { args });
            }));
            // Waits while the form's thread is busy, as in erase, but not for a form that is gone.
            while (!raised.AsyncWaitHandle.WaitOne(100) && !form.IsDisposed)
            {
            }
        }

        static List<Tuple<Form, SerialPort>> OpenPorts()
        {
            var ports = new List<Tuple<Form, SerialPort>>();
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    foreach (FieldInfo field in form.GetType().GetFields(Any).Where(f => f.FieldType == typeof(SerialPort)))
                    {
                        var port = (SerialPort)field.GetValue(form);
                        if (port != null && port.IsOpen) ports.Add(Tuple.Create(form, port));
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // A form opened or closed while the list was read; the next look sees it.
            }
            return ports;
        }
    }
}
