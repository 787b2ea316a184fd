using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace win_iap_ymodem.Tests
{
    public class IapTests
    {
        /// <summary>
        /// 2500 bytes of i*7+3 truncated to a byte (3, 10, 17, ...), so a dropped, repeated or
        /// shifted block changes what is read back from flash; 2500 is a multiple of neither 128
        /// nor 1024, so the last packet is partial in both theory cases.
        /// </summary>
        static readonly byte[] Firmware = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7 + 3)).ToArray();

        /// <summary>
        /// Both Component.Events and the data_received key field are private instance members.
        /// </summary>
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>Whether Form1's DataReceived handler is attached; Mono keeps it in Component.Events.</summary>
        static bool Listening(FormRunner ui)
        {
            var port = ui.Get<SerialPort>("serialPort1");
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", Own).GetValue(port);
            // The field's value is the key the handler is stored under, and a non-null entry means
            // some delegate is attached.
            return events[typeof(SerialPort).GetField("data_received", Own).GetValue(port)] != null;
        }

        static void Update(FormRunner ui, DeviceStandIn device, string packet)
        {
            string bin = Path.Combine(device.Dir, "app.bin");
            File.WriteAllBytes(bin, Firmware);
            ui.Open(device);
            // Set before the file is chosen and the update pressed, so the chosen packet size
            // applies to this transfer.
            ui.Get<ComboBox>("cbx_PageSize").Text = packet;
            ui.Choose(bin);
            // The handler must be attached while idle, so that the check after the click shows a
            // change.
            Assert.True(Listening(ui));
            ui.Call("btn_Update_Click");
            // DataReceived would take the ACKs the transfer thread waits for.
            Assert.False(Listening(ui));
            // On timeout the assertion message is the log text, which shows what the form printed.
            Assert.True(ui.WaitFor(() => ui.Text("tbx_show").Contains("File transfer is succesful")), ui.Text("tbx_show"));
            Assert.True(device.WaitFor("stored app.bin, 2500 bytes"), device.Output);
            // Polled, since the handler is expected back only some time after the click returns.
            Assert.True(ui.WaitFor(() => Listening(ui)));
        }

        [Fact]
        public void ThePortIsListedOpensAndClosesAndABaudChangeClosesIt()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    var port = ui.Get<SerialPort>("serialPort1");
                    Assert.Contains(device.ToolPort, ui.Get<ComboBox>("cbx_Port").Items.Cast<object>());
                    ui.Call("btn_Port_Click");
                    // Before ui.Open, clicking the port button is expected to fail with exactly
                    // one message box and leave the weigh button disabled.
                    Assert.Equal(new[] { "打开失败" }, ui.Boxes);
                    Assert.False(ui.Get<Button>("ButWeigh").Enabled);
                    ui.Open(device);
                    Assert.True(port.IsOpen);
                    Assert.Equal("关闭", ui.Text("btn_Port"));
                    Assert.True(ui.Get<Button>("ButWeigh").Enabled);
                    Assert.False(ui.Get<Button>("btn_Update").Enabled);
                    // Any existing file will do; the test assembly is used to show that choosing a
                    // file while the port is open enables the update button.
                    ui.Choose(typeof(IapTests).Assembly.Location);
                    Assert.True(ui.Get<Button>("btn_Update").Enabled);

                    // A second click closes the port and disables both the weigh and update
                    // buttons.
                    ui.Call("btn_Port_Click");
                    Assert.False(port.IsOpen);
                    Assert.Equal("打开", ui.Text("btn_Port"));
                    Assert.False(ui.Get<Button>("ButWeigh").Enabled);
                    Assert.False(ui.Get<Button>("btn_Update").Enabled);

                    ui.Call("btn_Port_Click");
                    // The port is reopened, and changing the baud index while it is open must
                    // close it and reset the button text.
                    ui.Get<ComboBox>("cbx_Baud").SelectedIndex = 5;
                    Assert.False(port.IsOpen);
                    Assert.Equal("打开", ui.Text("btn_Port"));
                });
            }
        }

        [Theory]
        [InlineData("1024")]
        [InlineData("128")]
        public void UpdateLeavesTheFileInTheStandInsFlash(string packet)
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui => Update(ui, device, packet));
                Assert.Equal(Firmware, File.ReadAllBytes(Path.Combine(device.Flash, "app.bin")));
            }
        }

        [Fact]
        public void AChosenHexIsSentAsTheBinConvertedFromIt()
        {
            using (var device = new DeviceStandIn())
            {
                string hex = Path.Combine(device.Dir, "app.hex");
                // Four data bytes at offset 0; the checksum F2 is 0x100 minus the byte sum 0x0E.
                File.WriteAllLines(hex, new[] { ":0400000001020304F2", ":00000001FF" });
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    ui.Choose(hex);
                    ui.Call("btn_Update_Click");
                    Assert.True(device.WaitFor("stored app.bin, 4 bytes"), device.Output);
                });
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(Path.Combine(device.Flash, "app.bin")));
            }
        }

        [Fact]
        public void EraseAfterAnUpdateCountsTheStandInsPages()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    Update(ui, device, "1024");
                    ui.Call("btn_Erase_Click");
                    // The count of 3 equals 2500 bytes rounded up in units of 1024, for the file
                    // the update has just stored.
                    Assert.Contains("需要擦除 3 页", ui.Text("tbx_show"));
                    Assert.Contains("正在擦除 3 页.\r\n> 擦除完成.", ui.Text("tbx_show"));
                });
                Assert.False(File.Exists(Path.Combine(device.Flash, "app.bin")));
            }
        }

        [Fact]
        public void MenuRunAppResetAndTypedLinesReachTheStandIn()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    ui.Call("btn_IAPMenu_Click");
                    ui.Call("btn_RunApp_Click");
                    ui.Call("btn_Reset_Click");
                    // TypeLine sends a line as if it were typed, and erase gets a completion
                    // message in the log.
                    ui.TypeLine("erase");
                    Assert.Contains("擦除完成", ui.Text("tbx_show"));
                    ui.TypeLine("hello");
                    // upload only raises a message box and is never sent, as the final
                    // DoesNotContain confirms.
                    ui.TypeLine("upload");
                    Assert.Contains("不好意思，这个功能还没有做。", ui.Boxes);
                    Assert.True(device.WaitFor("line: hello"), device.Output);
                });
                Assert.Contains("line: menu\nline: runapp\nrunapp: no image to run\nline: reset\nline: erase\n", device.Output);
                Assert.DoesNotContain("line: upload", device.Output);
            }
        }
    }
}
