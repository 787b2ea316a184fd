/*
 * Drives the main form through FormRunner, which gives each test a helper that reads control text,
 * chooses files and calls private handlers by name. The tests check the defaults set on load, what
 * is shown when a file is chosen, Intel HEX to binary conversion, the clear buttons and keystroke
 * filtering. Form state is checked inside the Run callback, and files written by the form are
 * checked after Run returns.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace win_iap_ymodem.Tests
{
    public class FormTests
    {
        [Fact]
        public void LoadSelectsBaud9600AndPacket1024()
        {
            FormRunner.Run(ui =>
            {
                Assert.Equal("9600", ui.Text("cbx_Baud"));
                Assert.Equal("1024", ui.Text("cbx_PageSize"));
            });
        }

        [Fact]
        public void ChoosingABinShowsItsPathAndSize()
        {
            // A random name in the temp folder keeps runs apart, and the 2500 zero bytes give the
            // size the log must report.
            string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bin");
            File.WriteAllBytes(bin, new byte[2500]);
            FormRunner.Run(ui =>
            {
                ui.Choose(bin);
                Assert.Equal(bin, ui.Text("txb_FilePath"));
                Assert.Contains("文件大小: 2500", ui.Text("tbx_show"));
            });
        }

        [Fact]
        public void ChoosingAHexConvertsItToABinBesideIt()
        {
            string hex = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hex");
            // Record one sets the upper address 0x0800 (type 04), record two puts 01..04 at offset
            // 0, record three puts AA BB at offset 8, and the last record ends the file; each
            // checksum is the two's complement of the byte sum, e.g. 04+00+00+00+01+02+03+04 =
            // 0x0E gives F2.
            File.WriteAllLines(hex, new[] { ":020000040800F2", ":0400000001020304F2", ":02000800AABB91", ":00000001FF" });
            FormRunner.Run(ui =>
            {
                ui.Choose(hex);
                Assert.Contains("文件转换完成", ui.Text("tbx_show"));
            });
            // Offsets 4 to 7 are never written, so the expected output fills that gap with 0xFF
            // before AA BB.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFF, 0xFF, 0xFF, 0xAA, 0xBB }, File.ReadAllBytes(Path.ChangeExtension(hex, ".bin")));
        }

        [Fact]
        public void AHexWithAWrongRecordChecksumIsNotConverted()
        {
            string hex = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hex");
            // The correct checksum for this record is F2, as traced in the test above, so F3 must
            // make the conversion fail and leave no .bin beside the hex.
            File.WriteAllLines(hex, new[] { ":0400000001020304F3", ":00000001FF" });
            FormRunner.Run(ui =>
            {
                ui.Choose(hex);
                Assert.Contains("文件转换失败", ui.Text("tbx_show"));
            });
            Assert.False(File.Exists(Path.ChangeExtension(hex, ".bin")));
        }

        [Fact]
        public void ClearButtonsEmptyTheirBoxesAndInputBoxesKeepToNumbers()
        {
            FormRunner.Run(ui =>
            {
                ui.Get<TextBox>("tbx_show").Text = "log";
                ui.Get<TextBox>("ButMark").Text = "result";
                ui.Call("btn_Clear_Click");
                ui.Call("ButClearResult_Click");
                Assert.Equal("", ui.Text("tbx_show"));
                Assert.Equal("", ui.Text("ButMark"));

                // Type reports whether the key press was let through, and an accepted character
                // lands in the box, as the final 168.5 shows; letters are refused and digits pass.
                Assert.False(ui.Type("TBoxAge_KeyPress", "TBoxAge", 'a'));
                Assert.True(ui.Type("TBoxAge_KeyPress", "TBoxAge", '5'));
                ui.Get<TextBox>("TBoxHeight").Text = "168";
                Assert.True(ui.Type("TBoxHeight_KeyPress", "TBoxHeight", '.'));
                Assert.True(ui.Type("TBoxHeight_KeyPress", "TBoxHeight", '5'));
                // A second decimal point is refused once the text already holds one.
                Assert.False(ui.Type("TBoxHeight_KeyPress", "TBoxHeight", '.'));
                Assert.Equal("168.5", ui.Text("TBoxHeight"));
            });
        }
    }
}
