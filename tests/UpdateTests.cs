/*
 * Drives the EDID and firmware updates from the window and checks what reaches the device through
 * Device.Stored. File writes the input files to the temp folder. Browse picks a file by setting
 * app.FileAnswer before pressing BrowseBtn, and UpDateBtn sends it; VGAbox or HDMIbox chooses the
 * EDID target. The EDID tests only select the port in CboxPortName, while the firmware tests
 * connect first. Device.Forget clears a stored file before a test, so an old copy cannot satisfy
 * the wait, and Device.Control makes the device silent to force the timeout paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Garvozo.Tests
{
    /// <summary>Jobs 14 and 15 of jobs.md: EDID and firmware updates reaching the device stand-in.</summary>
    public class UpdateTests
    {
        static string File(string name, int length)
        {
            var bytes = new byte[length];
            // Seeding Random with the length means every file of a given size holds the same bytes
            // on every run.
            new Random(length).NextBytes(bytes);
            string file = Path.Combine(Path.GetTempPath(), name);
            System.IO.File.WriteAllBytes(file, bytes);
            return file;
        }

        static void Browse(App app, string file)
        {
            app.FileAnswer = file;
            app.Click("BrowseBtn");
            // FileAnswer going back to null shows the window has taken the path, so later steps
            // act on the chosen file.
            App.Wait(() => app.FileAnswer == null);
        }

        static void UpdateEdid(App app, string box, string file)
        {
            Browse(app, file);
            // The target is ticked after browsing, then Update is pressed.
            app.Check(box, true);
            app.Click("UpDateBtn");
        }

        [Fact]
        public void EdidUpdateReachesTheDeviceForVgaAndHdmi()
        {
            Device.Forget("edid_vga.bin");
            Device.Forget("edid_hdmi.bin");
            // 128 and 256 bytes are sizes the update accepts, unlike the 100 bytes used in the
            // next test.
            string vga = File("garvozo-vga.bin", 128), hdmi = File("garvozo-hdmi.bin", 256);
            using (var app = new App())
            {
                app.Ui(() => app.Get<ComboBox>("CboxPortName").SelectedItem = Device.Port);
                UpdateEdid(app, "VGAbox", vga);
                // The stored copy is compared byte for byte with the file. The ?. and == true keep
                // the wait going while nothing is stored yet.
                App.Wait(() => Device.Stored("edid_vga.bin")?.SequenceEqual(System.IO.File.ReadAllBytes(vga)) == true);
                // The first upload must finish, shown by the progress bar reaching 100, before the
                // second one starts.
                App.Wait(() => app.Ui(() => app.Get<ProgressBar>("progressBar1").Value) == 100);
                UpdateEdid(app, "HDMIbox", hdmi);
                App.Wait(() => Device.Stored("edid_hdmi.bin")?.SequenceEqual(System.IO.File.ReadAllBytes(hdmi)) == true);
            }
        }

        [Fact]
        public void EdidFileOfAWrongSizeShowsTheFirmwareError()
        {
            using (var app = new App())
            {
                app.Ui(() => app.Get<ComboBox>("CboxPortName").SelectedItem = Device.Port);
                // A 100-byte file is refused with a message that names firmware even though this
                // is an EDID update.
                UpdateEdid(app, "VGAbox", File("garvozo-edid.bin", 100));
                Assert.Equal("The firmware error.", app.Message());
            }
        }

        [Fact]
        public void EdidUploadThatFailsShowsWhyAndLeavesTheWindowWorking()
        {
            string vga = File("garvozo-vga.bin", 128), gone = File("garvozo-gone.bin", 128);
            using (var app = new App())
            {
                app.Ui(() => app.Get<ComboBox>("CboxPortName").SelectedItem = Device.Port);
                UpdateEdid(app, "VGAbox", vga);
                // One upload succeeds first, so each failure below starts from a window that has
                // already worked.
                App.Wait(() => app.Ui(() => app.Get<ProgressBar>("progressBar1").Value) == 100);
                // With the device silent, the upload gets no answer and ends in the timeout
                // message. Sending {} afterwards brings normal answers back.
                Device.Control("{\"silent\": true}");
                app.Click("UpDateBtn");
                Assert.Equal("Download the timeout! Please download it again", app.Message());
                Device.Control("{}");

                // A port name that does not exist is added and selected, so opening it raises an
                // IOException, which is shown as the message.
                app.Ui(() => app.Get<ComboBox>("CboxPortName").SelectedIndex = app.Get<ComboBox>("CboxPortName").Items.Add("/dev/ttyS98"));
                app.Click("UpDateBtn");
                Assert.StartsWith("System.IO.IOException", app.Message());
                // The caption returning to Update shows the window has left its busy state after
                // the failure.
                App.Wait(() => app.Text("UpDateBtn") == "Update");
                Device.Forget("edid_vga.bin");
                // Selecting the real port again must make the upload work, which shows the
                // failures left nothing stuck.
                app.Ui(() => app.Get<ComboBox>("CboxPortName").SelectedItem = Device.Port);
                app.Click("UpDateBtn");
                App.Wait(() => Device.Stored("edid_vga.bin") != null);

                // The path is browsed while the file exists and deleted before the press, so
                // reading it at update time fails.
                Browse(app, gone);
                System.IO.File.Delete(gone);
                app.Click("UpDateBtn");
                Assert.StartsWith("System.IO.FileNotFoundException", app.Message());
                App.Wait(() => app.Text("UpDateBtn") == "Update");
            }
        }

        [Fact]
        public void FirmwareUpdateLeavesTheFilePaddedToWholeSectorsInTheDevice()
        {
            Device.Forget("firmware.bin");
            // 5000 bytes need three 2048-byte sectors, 6144 bytes in all, so the device should end
            // up with the file followed by 1144 zero bytes.
            string firmware = File("garvozo-fw.bin", 5000);
            using (var app = new App())
            {
                app.Connect();
                Browse(app, firmware);
                app.Click("UpDateBtn");
                Assert.Equal("Update is successful.", app.Message(30));
                Assert.Equal(100, app.Ui(() => app.Get<ProgressBar>("progressBar1").Value));
            }
            // A new byte array is all zeros, which matches the padding.
            byte[] expected = System.IO.File.ReadAllBytes(firmware).Concat(new byte[3 * 2048 - 5000]).ToArray();
            Assert.Equal(expected, Device.Stored("firmware.bin"));
        }

        [Fact]
        public void FirmwareUpdateToADeviceThatNeverAnswersTheLoaderProbeTimesOut()
        {
            using (var app = new App())
            {
                app.Connect();
                Browse(app, File("garvozo-fw.bin", 5000));
                // Silent from the start, the device never answers the firmware update's first
                // exchange, so the update times out and the button returns to Update.
                Device.Control("{\"silent\": true}");
                app.Click("UpDateBtn");
                Assert.Equal("Connection timeout.", app.Message(30));
                Assert.Equal("Update", app.Text("UpDateBtn"));
            }
        }
    }
}
