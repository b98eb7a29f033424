/*
 * Drives ComPort and the COM tab of Form1 against a python3 process from stubs/ that is reached
 * under PortName. The constructor starts that process, and Dispose closes the port and then kills
 * the process, so each test begins with a fresh logger and no open port. The UI tests click the
 * buttons and then wait for the logger's replies in textBoxDisplay, because ComPort only moves
 * received text there on its 50 ms timer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Xunit;

namespace SM_GPS_Konverter.Tests
{
    /// <summary>
    /// Runs the logger stand-in from stubs/ on a pty linked as PortName; the test process needs
    /// the stubs' modem-line library preloaded (see README).
    /// </summary>
    public class ComPortTests : IDisposable
    {
        private const string PortName = "/dev/ttyUSB9";
        private readonly Process logger;

        public ComPortTests()
        {
            string top = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(top, "stubs")))
            {
                // Trimming the trailing slash first makes GetDirectoryName step up one folder
                // instead of only dropping the slash.
                top = Path.GetDirectoryName(top.TrimEnd('/'));
            }
            logger = Process.Start(new ProcessStartInfo("python3", Path.Combine(top, "stubs", "logger_standin.py") + " " + PortName)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the process prints its first line, so the port exists before any test
            // tries to open it.
            logger.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            ComPort.close();
            Process.Start("kill", logger.Id.ToString()).WaitForExit();
            logger.WaitForExit();
        }

        [Fact]
        public void ButtonsSendMenuKeysAndShowLoggerAnswers()
        {
            Ui.Run(() =>
            {
                Form1 form = new Form1();
                form.Show();
                form.tabControl.SelectedTab = form.tabPageCOM;
                form.comboBoxCOMPort.Text = PortName;

                form.btnOpenPort.PerformClick();
                Assert.Equal("Comport geöffnet", form.textBoxComMessage.Text);
                form.btnPlus.PerformClick();
                // Equality rather than EndsWith also checks that nothing was shown before this
                // first reply.
                Assert.True(Ui.WaitFor(() => form.textBoxDisplay.Text == "Sprache: Deutsch\r\n"), form.textBoxDisplay.Text);
                form.btnEnt.PerformClick();
                Assert.True(Ui.WaitFor(() => form.textBoxDisplay.Text.EndsWith("Sprache: Englisch\r\n")), form.textBoxDisplay.Text);

                form.btnClosePort.PerformClick();
                Assert.False(ComPort.isOpen);
                // Closing the port is expected to clear the display as well.
                Assert.Equal("", form.textBoxDisplay.Text);
                form.Close();
            });
        }

        [Fact]
        public void OpenOnMissingPortFailsAndLeavesItClosed()
        {
            Assert.False(ComPort.open("/dev/ttyUSB_fehlt", 1000));
            Assert.False(ComPort.isOpen);
        }

        [Fact]
        public void SearchFindsLoggerAndLeavesItOpen()
        {
            Ui.Run(() =>
            {
                Form1 form = new Form1();
                form.Show();
                form.tabControl.SelectedTab = form.tabPageCOM;
                Assert.Contains(PortName, SerialPort.GetPortNames());

                form.btnListPorts.PerformClick();
                Assert.Equal(PortName, form.comboBoxCOMPort.Text);
                Assert.True(ComPort.isOpen);
                Assert.True(Ui.WaitFor(() => form.textBoxDisplay.Text == "Logintervall: 1 s\r\n"), form.textBoxDisplay.Text);
                form.Close();
            });
        }
    }
}
