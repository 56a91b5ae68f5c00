/*
 * Checks what the window does with no device connected. This covers hex and text display of the
 * two command boxes, key filtering and the length warning, the language switch, opening, saving
 * and resetting settings, keeping settings across a restart, and the two EDID target boxes. Values
 * are read and set through app.Ui, boxes are toggled with app.Check and menu items are fired with
 * app.Menu. File dialogs are answered in advance through app.FileAnswer. Files go to the temp
 * folder and are deleted after use, App.ConfigPath included.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Garvozo.Tests
{
    /// <summary>Jobs 7 to 13 and 16 of jobs.md: what the window does without the device.</summary>
    public class WindowTests
    {
        [Fact]
        public void HexBoxConvertsBothCommandBoxes()
        {
            using (var app = new App())
            {
                // Both boxes are filled in hex mode. Unticking checkBox1 converts them to text,
                // and ticking it again converts them back.
                app.Ui(() => app.Get<TextBox>("tbVideoDetect").Text = "41 42");
                app.Ui(() => app.Get<TextBox>("tbVideoUndetect").Text = "0A");
                app.Check("checkBox1", false);
                Assert.Equal("AB", app.Text("tbVideoDetect"));
                // 0A becomes a newline, and the round trip gives back the same spaced uppercase
                // hex.
                Assert.Equal("\n", app.Text("tbVideoUndetect"));
                app.Check("checkBox1", true);
                Assert.Equal("41 42", app.Text("tbVideoDetect"));
                Assert.Equal("0A", app.Text("tbVideoUndetect"));
            }
        }

        /// <summary>
        /// Raises a key press on a box by calling the protected Control.OnKeyPress through
        /// reflection, which runs the box's KeyPress handlers. It returns true when no handler
        /// marked the key handled, meaning the key would be typed.
        /// </summary>
        static bool Typed(App app, string box, char key)
        {
            var press = new KeyPressEventArgs(key);
            app.Ui(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(app.Get<TextBox>(box), new object[] { press }));
            return !press.Handled;
        }

        [Fact]
        public void CommandBoxesTakeOnlyHexDigitsInHexModeAndWarnPast40Characters()
        {
            using (var app = new App())
            {
                // In hex mode a lowercase hex digit and a space pass, while g and Z are refused.
                Assert.True(Typed(app, "tbVideoDetect", 'a'));
                Assert.True(Typed(app, "tbVideoUndetect", ' '));
                Assert.False(Typed(app, "tbVideoDetect", 'g'));
                Assert.False(Typed(app, "tbVideoUndetect", 'Z'));
                app.Check("checkBox1", false);
                // In text mode the same g passes.
                Assert.True(Typed(app, "tbVideoDetect", 'g'));

                // The box already holds 41 characters, so a further character is refused with the
                // warning. Backspace still passes, so the text can be shortened.
                app.Ui(() => app.Get<TextBox>("tbVideoUndetect").Text = new string('1', 41));
                Assert.False(Typed(app, "tbVideoUndetect", '1'));
                Assert.Equal("You can't input more than 40 characters", app.Message());
                Assert.True(Typed(app, "tbVideoUndetect", '\b'));
            }
        }

        [Fact]
        public void LanguageBoxSwitchesLabelsMenusAndDelayList()
        {
            using (var app = new App())
            {
                // Unticking cbLanguage switches groups, buttons, menus and delay entries to German
                // captions; ticking it switches them back.
                app.Check("cbLanguage", false);
                Assert.Equal("RS232 Einstellungen", app.Text("groupBox4"));
                Assert.Equal("Verbinden", app.Text("btnSportSwi"));
                Assert.Equal("Schreiben", app.Text("btnProgram"));
                Assert.Equal("Datei", app.Ui(() => app.Form.MainMenuStrip.Items[0].Text));
                Assert.Equal("1 Minuten", app.Text("cbbDelayTime"));
                app.Check("cbLanguage", true);
                Assert.Equal("PC Serial Port Settings", app.Text("groupBox4"));
                Assert.Equal("Open", app.Text("btnSportSwi"));
                Assert.Equal("File", app.Ui(() => app.Form.MainMenuStrip.Items[0].Text));
                // Delay entries are DictionaryEntry items whose Key is the caption; the seventh
                // entry is Never.
                Assert.Equal("Never", app.Ui(() => ((System.Collections.DictionaryEntry)app.Get<ComboBox>("cbbDelayTime").Items[6]).Key));
            }
        }

        [Fact]
        public void OpenTakesHexFlagAndCommandsFromTheChosenFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "garvozo-open.xml");
            // The file holds text-mode commands, so opening it must also untick checkBox1.
            ConfigSave.Write(file, new OrderInfo { IsHex = false, PowerOn = "PWR ON", PowerOnReturn = "PWR OFF" });
            using (var app = new App())
            {
                app.FileAnswer = file;
                // The menu opens the file named in FileAnswer, and the boxes are polled until they
                // fill.
                app.Menu("openToolStripMenuItem");
                App.Wait(() => app.Text("tbVideoDetect") == "PWR ON");
                Assert.Equal("PWR OFF", app.Text("tbVideoUndetect"));
                Assert.False(app.Ui(() => app.Get<CheckBox>("checkBox1").Checked));
                // The group caption gains the file's name without its extension, followed by a
                // closing bracket.
                Assert.EndsWith("garvozo-open)", app.Text("groupBox1"));
            }
            File.Delete(file);
        }

        [Fact]
        public void SaveWritesHexFlagAndCommandsToTheChosenFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "garvozo-save.xml");
            File.Delete(file);
            using (var app = new App())
            {
                // The boxes are left in hex mode, so the saved file must record IsHex as true.
                app.Ui(() => app.Get<TextBox>("tbVideoDetect").Text = "50 4F");
                app.Ui(() => app.Get<TextBox>("tbVideoUndetect").Text = "50 46");
                app.FileAnswer = file;
                app.Menu("saveToolStripMenuItem");
                // Polls until the file exists and holds the last command, because the save
                // finishes after the menu call returns.
                App.Wait(() => File.Exists(file) && File.ReadAllText(file).Contains("50 46"));
            }
            var saved = new OrderInfo();
            Assert.True(ConfigSave.Read(file, ref saved));
            Assert.True(saved.IsHex);
            Assert.Equal("50 4F", saved.PowerOn);
            Assert.Equal("50 46", saved.PowerOnReturn);
            File.Delete(file);
        }

        [Fact]
        public void ResetClearsCommandsAndRestoresDefaults()
        {
            using (var app = new App())
            {
                // Every value set here differs from what Reset restores.
                app.Ui(() => app.Get<TextBox>("tbVideoDetect").Text = "41");
                app.Check("checkBox1", false);
                app.Check("cbAnalyseReturnCode", true);
                app.Ui(() => app.Get<ComboBox>("cbbDelayTime").SelectedIndex = 3);
                app.Menu("resetToolStripMenuItem");
                Assert.Equal("", app.Text("tbVideoDetect"));
                Assert.True(app.Ui(() => app.Get<CheckBox>("checkBox1").Checked && app.Get<CheckBox>("cbEnableAllAutomated").Checked));
                Assert.False(app.Ui(() => app.Get<CheckBox>("cbAnalyseReturnCode").Checked));
                Assert.Equal("1 Minute", app.Text("cbbDelayTime"));
                // Reset sets the device baud box to 57600, not the 19200 it shows at start.
                Assert.Equal("57600", app.Text("cbbDBaudRate"));
            }
        }

        [Fact]
        public void ClosingKeepsConfigForTheNextStart()
        {
            using (var app = new App())
            {
                app.Check("checkBox1", false);
                app.Ui(() => app.Get<TextBox>("tbVideoDetect").Text = "on");
                app.Ui(() => app.Get<TextBox>("tbVideoUndetect").Text = "off");
                app.Check("cbEdidVGA", true);
            }
            // Disposing the first window wrote its settings to App.ConfigPath, and ConfigSave
            // reads them back here.
            var kept = new OrderInfo();
            Assert.True(ConfigSave.Read(App.ConfigPath, ref kept));
            Assert.False(kept.IsHex);
            Assert.Equal("off", kept.PowerOnReturn);
            Assert.True(kept.DCC_VGA);
            // keepConfig: true makes the new window start from that saved file, so the hex flag,
            // both commands and the EDID boxes must come back.
            using (var app = new App(keepConfig: true))
            {
                Assert.False(app.Ui(() => app.Get<CheckBox>("checkBox1").Checked));
                Assert.Equal("on", app.Text("tbVideoDetect"));
                Assert.Equal("off", app.Text("tbVideoUndetect"));
                Assert.True(app.Ui(() => app.Get<CheckBox>("cbEdidVGA").Checked && !app.Get<CheckBox>("cbEdidHDMI").Checked));
            }
            // Deleted so later tests do not start from these values.
            File.Delete(App.ConfigPath);
        }

        [Fact]
        public void TickingOneEdidTargetClearsTheOtherAndStays()
        {
            using (var app = new App())
            {
                // Ticking HDMIbox unticks VGAbox, and ticking VGAbox again unticks HDMIbox, so
                // only the box ticked last stays ticked.
                app.Check("VGAbox", true);
                app.Check("HDMIbox", true);
                Assert.True(app.Ui(() => app.Get<CheckBox>("HDMIbox").Checked && !app.Get<CheckBox>("VGAbox").Checked));
                app.Check("VGAbox", true);
                Assert.True(app.Ui(() => app.Get<CheckBox>("VGAbox").Checked && !app.Get<CheckBox>("HDMIbox").Checked));
            }
        }
    }
}
