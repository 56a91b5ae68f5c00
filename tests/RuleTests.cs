/*
 * Unit checks of the helpers the window relies on. StringHelper is checked in both directions
 * between text, byte lists and space-separated hex. ConfigSave is checked for a missing file, a
 * full round trip and a file of empty elements, using files in the temp folder. OrderClass frames
 * are checked byte for byte by decoding each one as ASCII, so they can be compared with string
 * literals. Each file test deletes what it writes, so a rerun starts clean.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Garvozo.Tests
{
    /// <summary>The rules the jobs rest on: StringHelper, ConfigSave and OrderClass's frames.</summary>
    public class RuleTests
    {
        [Fact]
        public void StringHelperConvertsBetweenTextAndSpacedHex()
        {
            // Each character becomes two uppercase hex digits, with single spaces between them and
            // none after the last; a newline gives 0A.
            Assert.Equal("41 42 0A", StringHelper.Textstr2HexStr("AB\n"));
            Assert.Equal("", StringHelper.Textstr2HexStr(""));
            Assert.Equal("00 7F FF", StringHelper.Byte2HexStr(new List<byte> { 0, 0x7F, 0xFF }));
            Assert.Equal("AB", StringHelper.Hexstr2TextStr("41 42"));
            // Spaces are optional on input, so packed digits parse the same as spaced ones.
            Assert.Equal("AB", StringHelper.Hexstr2TextStr("4142"));
            // An odd trailing digit is read as a byte of its own: "41 4" gives 0x41 then 0x04.
            Assert.Equal("A\u0004", StringHelper.Hexstr2TextStr("41 4"));
            Assert.Equal("", StringHelper.Hexstr2TextStr(""));
            // A byte above 0x7F comes out as '?' in the text.
            Assert.Equal("A?", StringHelper.Byte2TextStr(new List<byte> { 0x41, 0x80 }));
        }

        [Fact]
        public void ConfigSaveReadsFalseForAMissingFileAndLeavesTheRecord()
        {
            var info = new OrderInfo { PowerOn = "kept" };
            // A missing file makes Read return false without touching the record passed by ref.
            Assert.False(ConfigSave.Read(Path.Combine(Path.GetTempPath(), "garvozo-none.xml"), ref info));
            Assert.Equal("kept", info.PowerOn);
        }

        [Fact]
        public void ConfigSaveWriteCreatesTheFileAndReadGivesEveryFieldBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "garvozo-round.xml");
            // Deleting first means Write has to create the file rather than overwrite one left by
            // an earlier run.
            File.Delete(file);
            ConfigSave.Write(file, new OrderInfo { IsHex = true, PowerOn = "01 02", PowerOnReturn = "03", DCC_VGA = false, DCC_HDMI = true });
            var info = new OrderInfo();
            // Every field written must come back unchanged, including the two booleans set to
            // opposite values.
            Assert.True(ConfigSave.Read(file, ref info));
            Assert.True(info.IsHex);
            Assert.Equal("01 02", info.PowerOn);
            Assert.Equal("03", info.PowerOnReturn);
            Assert.False(info.DCC_VGA);
            Assert.True(info.DCC_HDMI);
            File.Delete(file);
        }

        [Fact]
        public void ConfigSaveReportsTheEmptyElementsThatCreateCfgWrites()
        {
            string file = Path.Combine(Path.GetTempPath(), "garvozo-empty.xml");
            ConfigSave.CreateCfg(file);
            using (var app = new App())
            {
                var info = new OrderInfo { PowerOn = "kept" };
                // Read is run through app.Ui so that app.Message can pick up the message it
                // raises. It still returns true, but it reports the failure and leaves PowerOn as
                // it was.
                Assert.True(app.Ui(() => ConfigSave.Read(file, ref info)));
                Assert.Equal("Read Config Document Failed!", app.Message());
                Assert.Equal("kept", info.PowerOn);
            }
            File.Delete(file);
        }

        /// <summary>
        /// Decodes a frame as ASCII so its bytes, control characters included, can be compared with
        /// string literals.
        /// </summary>
        static string Ascii(byte[] frame)
        {
            return Encoding.ASCII.GetString(frame);
        }

        [Fact]
        public void OrderClassBuildsTheFixedCommands()
        {
            Assert.Equal("HD+VER?\r", Ascii(OrderClass.Versioncmd()));
            Assert.Equal("HD+AUTO?\r", Ascii(OrderClass.AutoModeCheck()));
            // The flag picks one of two fixed commands: true gives HD+AU and false gives HD+MA.
            Assert.Equal("HD+AU\r", Ascii(OrderClass.AutoModeSet(true)));
            Assert.Equal("HD+MA\r", Ascii(OrderClass.AutoModeSet(false)));
            Assert.Equal("HD+HDMI\r", Ascii(OrderClass.VideoStyleofHDMI()));
            Assert.Equal("HD+VGA\r", Ascii(OrderClass.VideoStyleofVGA()));
            Assert.Equal("HD+READ\r", Ascii(OrderClass.ReadingConfig()));
        }

        [Fact]
        public void OrderClassFramesCommandsWithTheirByteCount()
        {
            // A frame is &1C or &2C, a comma, the byte count as two decimal digits, a comma, the
            // raw bytes and a closing carriage return. A carriage return inside the payload (13
            // here) is passed through unchanged.
            Assert.Equal("&1C,03,\x01\rA\r", Ascii(OrderClass.PowerOn(new List<byte> { 1, 13, 0x41 })));
            Assert.Equal("&2C,12,ABCDEFGHIJKL\r", Ascii(OrderClass.PowerOnReturn(new List<byte>(Encoding.ASCII.GetBytes("ABCDEFGHIJKL")))));
            // An empty payload still gets a two-digit count, 00.
            Assert.Equal("&2C,00,\r", Ascii(OrderClass.PowerOnReturn(new List<byte>())));
        }

        [Fact]
        public void OrderClassSettingsDigitsFollowTheBoxes()
        {
            // As these two cases show, the first two flags are written inverted (true gives 0),
            // the two numbers go in as single digits, and the fourth and sixth flags are written
            // directly (true gives 1). So true, false, 6, false, 5, true gives 016051.
            Assert.Equal("&SETL,016051\r", Ascii(OrderClass.AllSetCommand(true, false, 6, false, 5, true)));
            Assert.Equal("&SETL,108160\r", Ascii(OrderClass.AllSetCommand(false, true, 8, true, 6, false)));
        }
    }
}
