using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace win_iap_ymodem.Tests
{
    public class ModuleTests
    {
        static string Result(FormRunner ui) => ui.Text("ButMark");

        static void Press(FormRunner ui, string handler, string ending)
        {
            ui.Call(handler);
            // On timeout the assertion message shows the result text so far.
            Assert.True(ui.WaitFor(() => Result(ui).Contains(ending)), Result(ui));
        }

        [Fact]
        public void TareShowsProgressThenCompletesAndWeighingReadsZero()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    Press(ui, "ButPeelHeavy_Click", "操作完成!");
                    // The pattern needs a progress line of 50 before the completion line, so
                    // progress must be shown before the final message.
                    Assert.Matches("当前去皮重进度:50\r\n.* 操作完成!", Result(ui));
                    Press(ui, "ButWeigh_Click", "称重完成");
                    Assert.Contains("当前称重结果:[0.0kg]", Result(ui));
                });
            }
        }

        [Fact]
        public void WeighingShowsTheLoad()
        {
            using (var device = new DeviceStandIn("72.5"))
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    Press(ui, "ButWeigh_Click", "称重完成");
                    Assert.Matches(@"当前称重结果:\[72.5kg\]\r\n.* 称重完成", Result(ui));
                });
            }
        }

        [Fact]
        public void BodyFatChecksStopBeforeSending()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    var sex = ui.Get<ComboBox>("CBoxSex");
                    // With no sex selected, the click must stop at the first check.
                    sex.SelectedIndex = -1;
                    ui.Call("ButTestFat_Click");
                    sex.SelectedIndex = 0;
                    // Each pair breaks one field, and after the click the field gets a valid value
                    // back (30 for age, 100 otherwise), so the next pair fails only on its own
                    // field.
                    foreach (var box in new[] { new[] { "TBoxAge", "" }, new[] { "TBoxAge", "100" }, new[] { "TBoxHeight", "301" }, new[] { "TBoxWeight", "201" } })
                    {
                        ui.Get<TextBox>(box[0]).Text = box[1];
                        ui.Call("ButTestFat_Click");
                        ui.Get<TextBox>(box[0]).Text = box[0] == "TBoxAge" ? "30" : "100";
                    }
                    // One message per click, in order, shows that no click passed its checks.
                    Assert.Equal(new[] { "请选择性别", "请输入年龄", "年龄不合法", "身高不合法！", "体重不合法！" }, ui.Boxes);
                    Thread.Sleep(300);
                });
                Assert.DoesNotContain("frame:", device.Output);
            }
        }

        [Theory]
        [InlineData("男", "30", "168", "65", "双手", "type 01, male")]
        [InlineData("女", "45", "155.5", "52.5", "双脚", "type 03, female")]
        public void BodyFatDecodesTheResultsForThePersonSent(string sex, string age, string height, string weight, string type, string sent)
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    ui.Get<ComboBox>("CBoxSex").SelectedItem = sex;
                    ui.Get<ComboBox>("CBoxTestType").SelectedItem = type;
                    ui.Get<TextBox>("TBoxAge").Text = age;
                    ui.Get<TextBox>("TBoxHeight").Text = height;
                    ui.Get<TextBox>("TBoxWeight").Text = weight;
                    Press(ui, "ButTestFat_Click", "测量完成");

                    // Height is typed in centimetres: for 168 and 65 the index is 65 / 1.68 / 1.68
                    // ≈ 23.03, shown as 23.0, and for 155.5 and 52.5 it is ≈ 21.71, shown as 21.7.
                    double metres = double.Parse(height) / 100, kg = double.Parse(weight);
                    string text = Result(ui);
                    Assert.Contains("当前测脂肪进度:25", text);
                    Assert.Contains($"ID=4:体格指数：[{kg / metres / metres:f1} ]; 指标：[", text);
                    Assert.Matches(@"ID=0:体脂肪率：\[\d+\.\d%\];指标：\[(低|偏低|正常|偏高|高)\]", text);
                    // height is a string, so :f1 leaves it as typed, and this matches the prefix
                    // [168 or [155.5.
                    Assert.Contains($"身高    ：[{height:f1}", text);
                    // kg:f1 gives 65.0 or 52.5, and the two captured bounds of the normal range
                    // are parsed next.
                    Match range = Regex.Match(text, $@"ID=12:体重    ：\[{kg:f1}Kg\];  正常范围：\[(\S+) ,(\S+)\]");
                    Assert.True(range.Success, text);
                    // The weight sent must fall inside the normal range the form decodes.
                    Assert.InRange(kg, double.Parse(range.Groups[1].Value), double.Parse(range.Groups[2].Value));
                    Assert.EndsWith("测量完成\r\n", text);
                });
                Assert.Contains("body fat: " + sent, device.Output);
            }
        }

        [Fact]
        public void HeightTestShowsTheHeight()
        {
            using (var device = new DeviceStandIn("65", "172.5"))
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    Press(ui, "TestHeight_Click", "测量完成");
                    Assert.Contains("当前测量结果:[172.5cm]", Result(ui));
                });
            }
        }

        [Fact]
        public void HeightCalibrationSetsTheHeightAndRefusesBadValues()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    var value = ui.Get<TextBox>("TextBoxSetHeightValue");
                    // A value with a non-digit is refused with a message box and, per the final
                    // check, never sent.
                    value.Text = "17x";
                    ui.Call("SetHeight_Click");
                    Assert.Equal(new[] { "身高不合法，请输入毫米值！" }, ui.Boxes);

                    // Input is in millimetres, so 1805 is shown as 180.5, and a later height test
                    // reads 180.5cm.
                    value.Text = "1805";
                    Press(ui, "SetHeight_Click", "标定完成");
                    Assert.Contains("当前标定结果:[180.5]", Result(ui));
                    Press(ui, "TestHeight_Click", "当前测量结果:[180.5cm]");

                    value.Text = "0";
                    Press(ui, "SetHeight_Click", "标定出错，错误码：[1]");
                });
                Assert.DoesNotContain("17x", device.Output);
            }
        }

        [Fact]
        public void WeightCalibrationSetsTheScaleAndRefusesBadValues()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    // An empty calibration value is refused before anything is sent.
                    ui.Call("ButDemarcate_Click");
                    Assert.Equal(new[] { "标定值不合法！" }, ui.Boxes);
                    ui.Get<TextBox>("TBoxMark").Text = "50";
                    Press(ui, "ButDemarcate_Click", "标定完成");
                    Assert.Contains("当前标定结果:[50.0kg]", Result(ui));
                    // Weighing after calibrating to 50 reads 50.0kg.
                    Press(ui, "ButWeigh_Click", "称重完成");
                    Assert.Contains("当前称重结果:[50.0kg]", Result(ui));

                    ui.Get<TextBox>("TBoxMark").Text = "0";
                    Press(ui, "ButDemarcate_Click", "标定出错，错误码：[1]");
                });
            }
        }

        [Fact]
        public void AFrameWithNoCommandPendingIsShownAsReceived()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    // SendData takes space-separated hex, and the last byte is the sum of the
                    // bytes after A5 5A, e.g. 03+03+36 = 3C.
                    Assert.True(ui.Form.SendData("A5 5A 03 03 36 3C"));
                    Assert.True(device.WaitFor("frame: A5 5A 03 03 36 3C"), device.Output);
                    // With no command pending, the reply, here two frames, is shown raw as
                    // received bytes.
                    Assert.True(ui.WaitFor(() => Result(ui).Contains("接收到数据:A5 5A 04 36 02 8A C6 A5 5A 03 64 00 67")), Result(ui));
                });
            }
        }

        [Fact]
        public void ATareErrorReadTogetherWithAProgressFrameIsShownWithItsCode()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    // Set directly, so that the frames below are decoded as a tare reply without a
                    // click.
                    ui.Form.CurCmdType = CmdType.去皮重;
                    // A progress frame and an error frame arrive in one write, and only the error
                    // with code 2 may be shown.
                    device.Send(0xA5, 0x5A, 0x03, 0x64, 0x32, 0x99, 0xA5, 0x5A, 0x03, 0xC8, 0x02, 0xCD);
                    Assert.True(ui.WaitFor(() => Result(ui).Contains("测量出错，错误码：[2]")), Result(ui));
                    Assert.DoesNotContain("进度", Result(ui));
                });
            }
        }

        [Fact]
        public void AReplySplitAcrossReadsIsDecodedOnceWholeAndABadCheckByteIsNot()
        {
            using (var device = new DeviceStandIn())
            {
                FormRunner.Run(ui =>
                {
                    ui.Open(device);
                    ui.Form.CurCmdType = CmdType.称重;
                    // The first five bytes of a seven-byte frame: the form holds them in
                    // ReciveData and shows nothing yet.
                    device.Send(0xA5, 0x5A, 0x04, 0x36, 0x02);
                    Assert.True(ui.WaitFor(() => ui.Form.ReciveData.Count == 5));
                    Assert.Equal("", Result(ui));
                    // The last two bytes complete the frame, whose check byte C6 is 04+36+02+8A,
                    // and the test expects it to read as 65.0kg.
                    device.Send(0x8A, 0xC6);
                    Assert.True(ui.WaitFor(() => Result(ui).Contains("当前称重结果:[65.0kg]")));

                    ui.Get<TextBox>("ButMark").Text = "";
                    // The same frame with check byte C7, one off the sum, so all seven bytes are
                    // held and nothing is decoded.
                    device.Send(0xA5, 0x5A, 0x04, 0x36, 0x02, 0x8A, 0xC7);
                    Assert.True(ui.WaitFor(() => ui.Form.ReciveData.Count == 7));
                    // The wait gives a late decode time to write to the result box before it is
                    // checked.
                    Thread.Sleep(200);
                    Assert.Equal("", Result(ui));
                    // A single match of 接收 in the log box means only one of the replies sent here
                    // was logged as received.
                    Assert.Single(Regex.Matches(ui.Text("tbx_show"), "接收"));
                });
            }
        }
    }
}
