/*
 * Drives the main window through App against the device on Device.Port. The tests check what the
 * window sends and shows when it connects, programs, reads back, switches inputs and sets the
 * mode. Device.State gives what the device now holds, Device.Control changes how it answers, and
 * Device.Reached is called with a state and a value before any step relies on the device holding
 * it. Several tests use two App instances in turn: the first leaves the device in a known state,
 * and the second, a fresh window, shows what it learns from the device alone. Conditions that
 * change only after the device answers are polled with App.Wait rather than asserted at once.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Garvozo.Tests
{
    /// <summary>Jobs 2 to 6 of jobs.md, from the window against the device stand-in.</summary>
    public class SerialJobTests
    {
        [Fact]
        public void ConnectShowsVersionStatusAndDeviceModeAndCloseReversesIt()
        {
            using (var app = new App())
            {
                // The first window only unticks the automatic box, which leaves the device in
                // manual mode for the second window to find.
                app.Connect();
                app.Check("checkBox5", false);
                Device.Reached("mode", "Manual");
            }
            using (var app = new App())
            {
                app.Connect();
                // Connecting queries the version, and the device answers 1.0.
                Assert.Equal("1.0", app.Text("versionL"));
                // The status strip's first item shows the port. The second shows the line
                // settings: 19200 baud, no parity, 8 data bits, 1 stop bit.
                Assert.Equal(Device.Port, app.Ui(() => app.Form.Controls.OfType<StatusStrip>().Single().Items[0].Text));
                Assert.Equal("19200,N,8,1", app.Ui(() => app.Form.Controls.OfType<StatusStrip>().Single().Items[1].Text));
                Assert.True(app.Ui(() => app.Get<Button>("btnProgram").Enabled && app.Get<Button>("BtnRead").Enabled));
                // The box only clears once the window has read manual mode from the device after
                // connecting.
                App.Wait(() => !app.Ui(() => app.Get<CheckBox>("checkBox5").Checked));
                Assert.Equal("Close", app.Text("btnSportSwi"));

                // Pressing the same button again closes the port and undoes everything that
                // connecting turned on.
                app.Click("btnSportSwi");
                Assert.Equal("Open", app.Text("btnSportSwi"));
                Assert.Equal("", app.Ui(() => app.Form.Controls.OfType<StatusStrip>().Single().Items[1].Text));
                Assert.False(app.Ui(() => app.Get<Button>("btnProgram").Enabled || app.Get<Button>("BtnRead").Enabled));
                Assert.True(app.Ui(() => app.Get<ComboBox>("CboxPortName").Enabled));
            }
        }

        /// <summary>Fills the settings boxes, presses Program and waits for its message.</summary>
        static void Program(App app, string detect, string undetect)
        {
            // These choices decide the settings frame checked later: HDMI off, VGA on, the first
            // baud rate, automation off, the fifth delay entry and return-code analysis on.
            app.Ui(() =>
            {
                app.Get<TextBox>("tbVideoDetect").Text = detect;
                app.Get<TextBox>("tbVideoUndetect").Text = undetect;
                app.Get<CheckBox>("cbEdidHDMI").Checked = false;
                app.Get<CheckBox>("cbEdidVGA").Checked = true;
                app.Get<ComboBox>("cbbDBaudRate").SelectedIndex = 0;
                app.Get<CheckBox>("cbEnableAllAutomated").Checked = false;
                app.Get<ComboBox>("cbbDelayTime").SelectedIndex = 4;
                app.Get<CheckBox>("cbAnalyseReturnCode").Checked = true;
            });
            app.Click("btnProgram");
            Assert.Equal("Program Success", app.Message(15));
        }

        [Fact]
        public void ProgramStoresCommandsAndSettingsInTheDevice()
        {
            using (var app = new App())
            {
                app.Connect();
                // In hex mode, 50 4F 4E is three bytes, PON, so the first frame carries the count
                // 03. 50 4F 46 46 is four bytes, POFF, so the second carries 04.
                Program(app, "50 4F 4E", "50 4F 46 46");
                Assert.Equal("&1C,03,PON\r", Device.State("command1"));
                Assert.Equal("&2C,04,POFF\r", Device.State("command2"));
                // All of Program's boxes travel in this one settings frame; the next test brings
                // the same choices back through Read.
                Assert.Equal("&SETL,106041\r", Device.State("settings"));
            }
        }

        [Fact]
        public void ReadShowsWhatTheDeviceHolds()
        {
            using (var app = new App())
            {
                app.Connect();
                // The first window only stores known values in the device. The second window
                // starts without them and has to get them from Read.
                Program(app, "41 42", "43");
            }
            using (var app = new App())
            {
                app.Connect();
                // With hex display off, the commands read back appear as text: 41 42 as AB and 43
                // as C.
                app.Check("checkBox1", false);
                app.Click("BtnRead");
                Assert.Equal("Read Success", app.Message());
                Assert.Equal("AB", app.Text("tbVideoDetect"));
                Assert.Equal("C", app.Text("tbVideoUndetect"));
                Assert.True(app.Ui(() => !app.Get<CheckBox>("cbEdidHDMI").Checked && app.Get<CheckBox>("cbEdidVGA").Checked));
                // Baud index 0, chosen by Program, reads back as 115200, and delay index 4 reads
                // back as 20 Minute.
                Assert.Equal("115200", app.Text("cbbDBaudRate"));
                Assert.Equal("20 Minute", app.Text("cbbDelayTime"));
                Assert.True(app.Ui(() => !app.Get<CheckBox>("cbEnableAllAutomated").Checked && app.Get<CheckBox>("cbAnalyseReturnCode").Checked));
            }
        }

        [Fact]
        public void ProgramWithAnOddCountOfHexDigitsSendsNothing()
        {
            using (var app = new App())
            {
                app.Connect();
                // A snapshot of what the device has received so far, to compare against after the
                // failed press.
                string frames = Device.State("frames");
                // "41 4" has an odd count of digits. StringHelper alone reads it as two bytes, but
                // Program shows a FormatException instead.
                app.Ui(() => app.Get<TextBox>("tbVideoDetect").Text = "41 4");
                app.Click("btnProgram");
                Assert.StartsWith("System.FormatException", app.Message());
                // The pause gives any late frame time to arrive before the comparison.
                Thread.Sleep(1500);
                Assert.Equal(frames, Device.State("frames"));
            }
        }

        [Fact]
        public void ReadAnsweredByFewerThanThreeFramesFails()
        {
            using (var app = new App())
            {
                app.Connect();
                // The device is told to give only two answers to the read.
                Device.Control("{\"read_answers\": 2}");
                app.Click("BtnRead");
                // Fewer than three answers produce this exact text, spelling included.
                Assert.Equal("Read Failes", app.Message());
            }
        }

        [Fact]
        public void SourceButtonsSelectTheInputAndShowTheLiveOne()
        {
            using (var app = new App())
            {
                app.Connect();
                // The button for the chosen input becomes disabled while the other stays enabled,
                // and the device's input follows the click.
                app.Click("HDMIbtn");
                App.Wait(() => !app.Ui(() => app.Get<Button>("HDMIbtn").Enabled));
                Assert.True(app.Ui(() => app.Get<Button>("VGAbtn").Enabled));
                Assert.Equal("HDMI", Device.State("input"));
                app.Click("VGAbtn");
                App.Wait(() => !app.Ui(() => app.Get<Button>("VGAbtn").Enabled));
                Assert.True(app.Ui(() => app.Get<Button>("HDMIbtn").Enabled));
                Assert.Equal("VGA", Device.State("input"));
                // With only VGA having a signal, choosing HDMI ends with both buttons enabled
                // instead of one disabled.
                Device.Control("{\"signals\": [\"VGA\"]}");
                app.Click("HDMIbtn");
                App.Wait(() => app.Ui(() => app.Get<Button>("VGAbtn").Enabled && app.Get<Button>("HDMIbtn").Enabled));
            }
        }

        [Fact]
        public void SourceAnswerLeavesManualModeAsItIs()
        {
            using (var app = new App())
            {
                app.Connect();
                // Manual mode is set up first, so any change would show as the box ticking or the
                // device reporting Auto.
                app.Check("checkBox5", false);
                Device.Reached("mode", "Manual");
                app.Click("VGAbtn");
                App.Wait(() => !app.Ui(() => app.Get<Button>("VGAbtn").Enabled));
                // Half a second for any mode change caused by the source answer to show up.
                Thread.Sleep(500);
                Assert.False(app.Ui(() => app.Get<CheckBox>("checkBox5").Checked));
                Assert.Equal("Manual", Device.State("mode"));
            }
        }

        [Fact]
        public void AutomaticBoxSetsTheDeviceMode()
        {
            using (var app = new App())
            {
                app.Connect();
                app.Check("checkBox5", false);
                Device.Reached("mode", "Manual");
                // Ticking the box sends the mode to the device, which is polled until it reports
                // Auto.
                app.Check("checkBox5", true);
                App.Wait(() => Device.State("mode") == "Auto");
            }
        }
    }
}
