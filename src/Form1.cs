/*
 * Part of the main window: shared culture and unit constants, a CSV save prompt, the track-data
 * chart and the serial-port controls for the logger. CreateGraph rebuilds the chart from one of
 * three point lists, picked by radio buttons. It leaves the Y scale maximum and the Y axis width
 * in form fields for later use. The port buttons and the keypad keys on the COM tab all go through
 * ComPort, and they send keys only while it reports being open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;

namespace SM_GPS_Konverter
{
    /// <summary>
    /// Plain value holder that pairs a name with an integer minimum and maximum, set through the
    /// constructor or the properties.
    /// </summary>
    internal struct MinMax
    {
        private string name;
        public string Name { get => name; set => name = value; }

        private int min;
        public int Min { get => min; set => min = value; }

        private int max;
        public int Max { get => max; set => max = value; }

        public MinMax(string Name, int Min, int Max)
        {
            name = Name;
            min = Min;
            max = Max;
        }
    }

    public partial class Form1 : System.Windows.Forms.Form
    {
        public static int Sprache = 0;
        public static CultureInfo DE_CultureInfo = new CultureInfo("de-DE");

        public static ushort BREITE = 0;
        public static ushort LAENGE = 1;

        /// <summary>
        /// NMEA numbers use a dot as the decimal separator, so they are parsed with en-US whatever
        /// the machine's culture. The two factors below are read the same way, so "1.852" never
        /// turns into 1852 under a German culture.
        /// </summary>
        public static CultureInfo NmeaCultureInfo = new CultureInfo("en-US");
        public static double MPHPerKnot = double.Parse("1.150779", NmeaCultureInfo);
        /// <summary>
        /// Knots times this factor give km/h, e.g. 10 kn × 1.852 = 18.52 km/h.
        /// </summary>
        public static double KMHPerKnot = double.Parse("1.852", NmeaCultureInfo);

        private Einstellungen myEinstellungen = new Einstellungen();

        /// <summary>
        /// The converted logger file's path without its extension.
        /// </summary>
        private string KmzFileName = "";

        internal PointPairList GrafList_Hoehe = new PointPairList();
        internal PointPairList GrafList_Speed = new PointPairList();
        internal PointPairList GrafList_ENL = new PointPairList();
        internal int grafIndex_Hoehe = 0;
        private double Graph_Y_max;
        private float Graph_X_links;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Converts a logger file: asks for it, writes its points to a CSV file, unless the save
        /// prompt is cancelled, and draws them.
        /// </summary>
        private void btnKonvertieren_Click(object sender, EventArgs e)
        {
            OpenFileDialog nmeaOpenFileDialog = new OpenFileDialog();
            nmeaOpenFileDialog.Filter = "NMEA file (*.nmea;*.txt)|*.nmea;*.txt|All files (*.*)|*.*";

            if (nmeaOpenFileDialog.ShowDialog() != DialogResult.OK)
            {
                nmeaOpenFileDialog.Dispose();
                return;
            }

            string nmeaFileName = nmeaOpenFileDialog.FileName;
            nmeaOpenFileDialog.Dispose();
            KmzFileName = Path.ChangeExtension(nmeaFileName, null);

            List<Placemark> placemarks = NmeaInterpreter.ReadFile(nmeaFileName);
            if (placemarks.Count == 0)
            {
                MessageBox.Show(this, AppResources.T_keine_SM_nmea_Datei);
                return;
            }

            string csvFileName = getCsvSaveFileName();
            if (csvFileName != "")
            {
                writeCsvFile(csvFileName, placemarks);
            }

            showGraph(placemarks);
        }

        /// <summary>
        /// Writes one CSV row per point. BuildCsvFile appends, so an existing file, which the save
        /// prompt asked to overwrite, is deleted first.
        /// </summary>
        internal static void writeCsvFile(string csvFileName, List<Placemark> placemarks)
        {
            File.Delete(csvFileName);

            BuildCsvFile csvFile = new BuildCsvFile(csvFileName, ";");
            csvFile.First = true;

            foreach (Placemark p in placemarks)
            {
                string[] position = p.Coordinates.Split(',');
                csvFile.WriteCsvLine(p.Time, p.Speed, p.Height, position[BREITE], position[LAENGE], p.Bearing, p.GPS1words, p.GPS2words, p.Mlinkwords, p.Unilogwords, p.AnzahlSatelliten, p.Fix, p.Geoid, p.Mode2, p.HDOP, p.VDOP, p.PDOP);
            }
            csvFile.Flush();
        }

        /// <summary>
        /// Fills the three chart lists against the point index (height above the first point,
        /// km/h and the GPS2 ENL word) and draws the chosen one.
        /// </summary>
        internal void showGraph(List<Placemark> placemarks)
        {
            GrafList_Hoehe = new PointPairList();
            GrafList_Speed = new PointPairList();
            GrafList_ENL = new PointPairList();

            double startHeight = 0;

            for (int i = 0; i < placemarks.Count; i++)
            {
                double height, speed, enl = 0;
                double.TryParse(placemarks[i].Height, NumberStyles.Float, NmeaCultureInfo, out height);
                if (i == 0)
                {
                    startHeight = height;
                }
                double.TryParse(placemarks[i].Speed.Replace(',', '.'), NumberStyles.Float, NmeaCultureInfo, out speed);
                if (placemarks[i].GPS2words != null)
                {
                    double.TryParse(placemarks[i].GPS2words[4].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out enl);
                }

                GrafList_Hoehe.Add(i, height - startHeight);
                GrafList_Speed.Add(i, speed);
                GrafList_ENL.Add(i, enl);
            }

            grafIndex_Hoehe = placemarks.Count;
            radioButton_Speed_Graph_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lines the range bar up with the chart's plot area, one step per point.
        /// </summary>
        private void setRangebarX()
        {
            trackBarRange.Left = zg1.Left + (int)Graph_X_links;
            trackBarRange.Width = (int)zg1.GraphPane.Chart.Rect.Right - (int)Graph_X_links;
            trackBarRange.Minimum = 0;
            trackBarRange.Maximum = grafIndex_Hoehe;
        }

        /// <summary>
        /// Asks for a CSV target, proposing the file-name part of KmzFileName in the last export
        /// folder. Returns the chosen full path, or an empty string on cancel, so callers must
        /// check for "" before writing.
        /// </summary>
        private string getCsvSaveFileName()
        {
            // Lets pending painting finish before the modal dialog blocks the form.
            this.Refresh();

            SaveFileDialog csvSaveFileDialog = new SaveFileDialog();

            csvSaveFileDialog.DefaultExt = "csv";
            csvSaveFileDialog.Filter = "csv file (*.csv)|*.csv|All files (*.*)|*.*";
            csvSaveFileDialog.AddExtension = true;
            csvSaveFileDialog.RestoreDirectory = false;

            csvSaveFileDialog.Title = AppResources.T_wohin_soll_die_Datei;
            csvSaveFileDialog.InitialDirectory = myEinstellungen.ExportDir;

            csvSaveFileDialog.FileName = Path.GetFileName(KmzFileName);

            if (csvSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                myEinstellungen.ExportDir = Path.GetDirectoryName(csvSaveFileDialog.FileName);
                string csvFileName = csvSaveFileDialog.FileName;
                csvSaveFileDialog.Dispose();
                return csvFileName;
            }

            csvSaveFileDialog.Dispose();
            csvSaveFileDialog = null;

            return "";
        }

        /// <summary>
        /// Rebuilds the chart with a single curve and fixes the X scale maximum to grafIdx.
        /// </summary>
        private void CreateGraph(ZedGraph.ZedGraphControl zgc, int grafIdx)
        {
            // get a reference to the GraphPane 
            GraphPane myPane = zgc.GraphPane;
            LineItem myCurve;
            float ComponentHeight = 0;

            myPane.XAxis.Title.Text = "";
            myPane.YAxis.Title.Text = "";

            // Removing all three named curves first means that switching radio buttons replaces
            // the curve instead of stacking another one on the pane.
            myPane.CurveList.Remove(myPane.CurveList["Höhe"]);
            myPane.CurveList.Remove(myPane.CurveList["Speed"]);
            myPane.CurveList.Remove(myPane.CurveList["Motorsensor"]);

            if (radioButton_Hoehe_Graph.Checked == true)
            {
                myPane.Title.Text = AppResources.T_Hoehe_ueber_Start + "                         :";
                myCurve = myPane.AddCurve("Höhe", GrafList_Hoehe, Color.Black, SymbolType.Circle);
                myCurve.IsY2Axis = false;
            }
            else if (radioButton_Speed_Graph.Checked == true)
            {
                myPane.Title.Text = "Speed [km/h]                         :";
                myCurve = myPane.AddCurve("Speed", GrafList_Speed, Color.Black, SymbolType.Circle);
                // Speed is plotted against the Y2 axis, while the motor-sensor curve keeps the
                // default axis.
                myCurve.IsY2Axis = true;
            }
            else
            {
                myPane.Title.Text = AppResources.T_Motorsensor + "                         :";
                myCurve = myPane.AddCurve("Motorsensor", GrafList_ENL, Color.Black, SymbolType.Circle);
            }

            myCurve.Symbol.Fill = new Fill(Color.Black);
            myCurve.Symbol.Size = 5;
            myCurve.Symbol.IsAntiAlias = true;

            myCurve.Line.Fill = new Fill(Color.White, Color.Red, 45F);

            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45F);
            myPane.Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 45F);

            // AxisChange autoscales from the data; the X maximum is set afterwards so that the
            // fixed value overrides the autoscale.
            zgc.AxisChange();

            myPane.XAxis.Scale.Max = grafIdx;
            myPane.XAxis.IsVisible = false;
            myPane.Legend.IsVisible = false;

            myPane.YAxis.Scale.FontSpec.Family = "Arial";
            myPane.YAxis.Scale.FontSpec.IsItalic = false;
            myPane.YAxis.Scale.FontSpec.IsBold = true;
            myPane.YAxis.Scale.FontSpec.Size = 30f;
            myPane.YAxis.Scale.IsSkipFirstLabel = true;

            myPane.Title.FontSpec.Family = "Arial";
            myPane.Title.FontSpec.IsItalic = false;
            myPane.Title.FontSpec.IsBold = true;
            myPane.Title.FontSpec.Size = 30f;

            zgc.Refresh();
            zgc.Visible = true;

            // Keeps the scale top, and below it the Y axis pixel width from CalcSpace at the
            // current scale factor, for other code of the form.
            Graph_Y_max = myPane.YAxis.Scale.Max;

            Graphics g = zgc.CreateGraphics();

            Graph_X_links = myPane.YAxis.CalcSpace(g, myPane, myPane.CalcScaleFactor(), out ComponentHeight);
            g.Dispose();
        }

        /// <summary>
        /// Redraws the chart when the graph type changes. Nothing happens until grafIndex_Hoehe is
        /// above zero, and that same index bounds the X axis for all three curves.
        /// </summary>
        private void radioButton_Speed_Graph_CheckedChanged(object sender, EventArgs e)
        {
            if (grafIndex_Hoehe > 0)
            {
                this.CreateGraph(zg1, grafIndex_Hoehe);
                this.setRangebarX();
            }
        }

        private void btnOpenPort_Click(object sender, EventArgs e)
        {
            ComPort.DisplayWindow = textBoxDisplay;

            // On failure the text box is cleared and the power-supply hint is shown; on success
            // the hint is hidden.
            if (ComPort.open(comboBoxCOMPort.Text, 10000))
            {
                textBoxComMessage.Text = "Comport geöffnet";
                richTextBox_Hinweis_Stromversorgung.Visible = false;
            }
            else
            {
                textBoxDisplay.Text = "";
                textBoxComMessage.Text = "Comport Fehler";
                richTextBox_Hinweis_Stromversorgung.Visible = true;
            }
        }

        private void btnClosePort_Click(object sender, EventArgs e)
        {
            // The close call is guarded, so pressing the button with no open port still resets the
            // status, the hint and the text box.
            if (ComPort.isOpen)
            {
                ComPort.close();
            }

            textBoxComMessage.Text = "Comport geschlossen";
            richTextBox_Hinweis_Stromversorgung.Visible = true;
            textBoxDisplay.Text = "";
        }

        private void btnListPorts_Click(object sender, EventArgs e)
        {
            string comportbezeichnung;

            ComPort.DisplayWindow = textBoxDisplay;

            textBoxComMessage.Text = "suche GPS-Logger";
            Cursor.Current = Cursors.WaitCursor;

            comportbezeichnung = ComPort.searchPort(this);
            // An empty result from searchPort leaves the combo box text unchanged.
            if (comportbezeichnung != "")
            {
                comboBoxCOMPort.Text = comportbezeichnung;
                textBoxComMessage.Text = "Comport geöffnet";
                richTextBox_Hinweis_Stromversorgung.Visible = false;
            }
            else
            {
                textBoxComMessage.Text = "Comport Fehler";
                richTextBox_Hinweis_Stromversorgung.Visible = true;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The four menu buttons send VT100 cursor-key sequences: plus sends ESC[B (down), minus
        /// ESC[A (up), Ent ESC[C (right) and Esc ESC[D (left). With the port closed, a click does
        /// nothing.
        /// </summary>
        private void btnPlus_Click(object sender, EventArgs e)
        {
            if (ComPort.isOpen)
            {
                ComPort.WriteData("\x1b[B");
            }
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            if (ComPort.isOpen)
            {
                ComPort.WriteData("\x1b[A");
            }
        }

        private void btnEnt_Click(object sender, EventArgs e)
        {
            if (ComPort.isOpen)
            {
                ComPort.WriteData("\x1b[C");
            }
        }

        private void btnEsc_Click(object sender, EventArgs e)
        {
            if (ComPort.isOpen)
            {
                ComPort.WriteData("\x1b[D");
            }
        }

        private void btnBeenden_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// On the COM tab, the numeric-keypad plus and minus, Escape and Enter send the same
        /// sequences as the buttons. Each returns true even when the port is closed, so the key is
        /// consumed and never reaches the focused control. Other keys, and every key on other tabs,
        /// fall through to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (tabControl.SelectedTab == tabPageCOM)
            {
                switch (keyData)
                {
                    case Keys.Subtract:
                        if (ComPort.isOpen)
                        {
                            ComPort.WriteData("\x1b[A");
                        }
                        return true;

                    case Keys.Add:
                        if (ComPort.isOpen)
                        {
                            ComPort.WriteData("\x1b[B");
                        }
                        return true;

                    case Keys.Escape:
                        if (ComPort.isOpen)
                        {
                            ComPort.WriteData("\x1b[D");
                        }
                        return true;

                    case Keys.Return:
                        if (ComPort.isOpen)
                        {
                            ComPort.WriteData("\x1b[C");
                        }
                        return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
