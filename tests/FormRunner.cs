using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using win_iap_ymodem.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace win_iap_ymodem.Tests
{
    /// <summary>
    /// Shows a Form1 on a UI thread of its own and hands it to the test body, with the stubs'
    /// DataReceivedPump running as in the launcher. Message boxes, which block under Mono, are closed
    /// as they open and their texts kept in Boxes.
    /// </summary>
    public sealed class FormRunner
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public Form1 Form { get; private set; }
        public List<string> Boxes { get; } = new List<string>();

        public static void Run(Action<FormRunner> body)
        {
            Exception error = null;
            DataReceivedPump.Start();
            var thread = new Thread(() =>
            {
                var runner = new FormRunner { Form = new Form1() };
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => runner.CloseMessageBoxes();
                timer.Start();
                try
                {
                    runner.Form.Show();
                    body(runner);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Stop();
                    runner.Form.Close();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        void CloseMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Boxes.Add((string)box.GetType().GetField("msgbox_text", Any).GetValue(box));
                box.Close();
            }
        }

        public T Get<T>(string field) => (T)typeof(Form1).GetField(field, Any).GetValue(Form);

        public string Text(string control) => Get<Control>(control).Text;

        /// <summary>Calls one of Form1's private event handlers as the control would.</summary>
        public void Call(string handler, EventArgs e = null)
        {
            try
            {
                typeof(Form1).GetMethod(handler, Any).Invoke(Form, new object[] { null, e ?? EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>Picks a file as the dialog's OK does.</summary>
        public void Choose(string path)
        {
            Get<OpenFileDialog>("openFileDialog1").FileName = path;
            Call("openFileDialog1_FileOk", new System.ComponentModel.CancelEventArgs());
        }

        /// <summary>Selects the stand-in's port, as listed at load, and opens it.</summary>
        public void Open(DeviceStandIn device)
        {
            var ports = Get<ComboBox>("cbx_Port");
            ports.SelectedIndex = ports.Items.IndexOf(device.ToolPort);
            Call("btn_Port_Click");
        }

        /// <summary>Types one key into a box through its KeyPress handler; true when it is taken.</summary>
        public bool Type(string handler, string box, char key)
        {
            var e = new KeyPressEventArgs(key);
            Call(handler, e);
            if (!e.Handled) Get<TextBox>(box).AppendText(key.ToString());
            return !e.Handled;
        }

        /// <summary>Types a line into the log box and presses Enter.</summary>
        public void TypeLine(string line)
        {
            foreach (char key in line + "\r") Type("tbx_show_KeyPress", "tbx_show", key);
        }

        /// <summary>Keeps the UI thread's messages moving until the condition holds or time runs out.</summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
