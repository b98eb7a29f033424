/*
 * The serial link to the GPS logger. One port at a time; what the logger sends is appended to
 * DisplayWindow by a WinForms timer, so it runs on the UI thread (Mono's SerialPort never raises
 * DataReceived).
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace SM_GPS_Konverter
{
    static class ComPort
    {
        public const int BaudRate = 115200;

        private static SerialPort port;
        private static System.Windows.Forms.Timer readTimer;

        /// <summary>
        /// The text box that shows what the logger sends.
        /// </summary>
        public static TextBox DisplayWindow;

        public static bool isOpen
        {
            get { return port != null && port.IsOpen; }
        }

        /// <summary>
        /// Opens the port with timeout as read and write time-out in ms and starts showing what
        /// arrives. Returns false, with nothing open, when the port cannot be opened.
        /// </summary>
        public static bool open(string portName, int timeout)
        {
            if (!openPort(portName, timeout))
            {
                return false;
            }
            startReading();
            return true;
        }

        private static bool openPort(string portName, int timeout)
        {
            close();
            try
            {
                port = new SerialPort(portName, BaudRate);
                port.ReadTimeout = timeout;
                port.WriteTimeout = timeout;
                port.Open();
                return true;
            }
            catch (Exception)
            {
                close();
                return false;
            }
        }

        private static void startReading()
        {
            readTimer = new System.Windows.Forms.Timer();
            readTimer.Interval = 50;
            readTimer.Tick += readTimer_Tick;
            readTimer.Start();
        }

        private static void readTimer_Tick(object sender, EventArgs e)
        {
            if (isOpen && port.BytesToRead > 0)
            {
                DisplayWindow.AppendText(port.ReadExisting());
            }
        }

        public static void close()
        {
            if (readTimer != null)
            {
                readTimer.Dispose();
                readTimer = null;
            }
            if (port != null)
            {
                port.Dispose();
                port = null;
            }
        }

        public static void WriteData(string text)
        {
            port.Write(text);
        }

        /// <summary>
        /// Sends the Esc key to each port in turn; the first one that answers within about two
        /// seconds stays open and its name is returned. Where none answers, says so and returns "".
        /// </summary>
        public static string searchPort(Form owner)
        {
            foreach (string portName in SerialPort.GetPortNames())
            {
                if (!openPort(portName, 2000))
                {
                    continue;
                }
                try
                {
                    WriteData("\x1b[D");
                    for (int i = 0; i < 20 && port.BytesToRead == 0; i++)
                    {
                        Thread.Sleep(100);
                    }
                    if (port.BytesToRead > 0)
                    {
                        startReading();
                        return portName;
                    }
                }
                catch (Exception)
                {
                }
                close();
            }
            MessageBox.Show(owner, AppResources.M_kein_COM_gefunden);
            return "";
        }
    }
}
