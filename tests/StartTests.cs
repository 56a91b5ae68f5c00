/*
 * Checks a freshly opened window's defaults: the title, the four group captions, the port list,
 * both baud-rate boxes at 19200, the one-minute delay and the hex-mode caption.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Garvozo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithGroupsPortsAndBaudRates()
        {
            using (var app = new App())
            {
                Assert.Equal("Garvozo V1.0", app.Form.Text);
                // The group boxes are named by number, so this list pairs each name with its
                // caption.
                Assert.Equal(new[] { "PC Serial Port Settings", "Display Control Commands", "Switcher Commands", "Update EDID And Firmware" },
                    new[] { "groupBox4", "groupBox1", "groupBox3", "groupBox5" }.Select(app.Text));
                // The port list must match SerialPort.GetPortNames exactly, in the same order,
                // with nothing added, dropped or sorted.
                Assert.Equal(SerialPort.GetPortNames(), app.Ui(() => app.Get<ComboBox>("CboxPortName").Items.Cast<string>().ToArray()));
                Assert.Equal("19200", app.Text("CboxBaudRate"));
                Assert.Equal("19200", app.Text("cbbDBaudRate"));
                Assert.Equal("1 Minute", app.Text("cbbDelayTime"));
                Assert.Equal("Display and Enter Commands in Hex", app.Text("checkBox1"));
            }
        }
    }
}
