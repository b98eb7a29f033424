/*
 * Turns decoded flight-log records into rows of a delimited table and buffers the rows before
 * appending them to a file. WriteCsvLine parses the GPS, sensor, power-logger and telemetry words
 * of one record, formats them and hands the fields to WriteLine. On the first call after First is
 * set, it also builds a header whose power-logger and telemetry columns depend on that record.
 * WriteLine joins the fields through ConvertToCSVString into Cache, and once WriteLinesToFile
 * lines are counted, SaveFile appends them and empties the cache. Rows still cached at the end are
 * only written by a final Flush.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

namespace SM_GPS_Konverter
{
    class BuildCsvFile
    {
        // Eigenschaft für First
        private bool first;
        /// <summary>
        /// When true, the next WriteCsvLine call writes the header row before its data row and then
        /// clears the flag, so the caller sets it once per output file.
        /// </summary>
        public bool First { get { return first; } set { first = value; } }
        /// <summary>
        /// Index 0 holds German and index 1 English names, picked by Form1.Sprache. Its 31 columns
        /// match, in order, the first 31 fields WriteCsvLine writes.
        /// </summary>
        public static readonly string[] CSVKOPF = { "Datum;Zeit;Geschwindigkeit [km/h];Höhe NN [m];Breitengrad;Längengrad;Richtung [°];Höhe [m];Vario [m/s];Rx Spannung [VRx];Strecke [km];Entfernung [m];Position [°];Gleitzahl [1:xx];GZ bei [km/h];X [g];Y [g];Z [g];ENL;Servoimpuls ein [us];Airspeed [km/h];Druck stat [hPa];Druck TEK [hPa];VarioTEK [m/s];Satelliten;Fix;FixMode;Geoid [m];HDOP;VDOP;PDOP;", "Date;Time;Speed [km/h];Altitude NN [m];LAT;LON;Flight Direction [°];Altitude [m];Vario [m/s];RX Voltage [VRx];Route [km];Distance [m];Direction [°];Glide Ratio [1:xx];Glide Ratio Speed [km/h];X [g];Y [g];Z [g];ENL;RX channel [us];Airspeed [km/h];Air pressure [hPa];Pressure TEK [hPa];VarioTEK [m/s];Satellites;Fix;FixMode;Geoid [m];HDOP;VDOP;PDOP;" };
        /// <summary>
        /// These six names plus the three A1–A3 columns added in WriteCsvLine give nine columns,
        /// matching unilogwords[1] to [9] in the shorter data row.
        /// </summary>
        public static readonly string[] CSVKOPFUNILOG = { "UNILOG Spannung [V];UNILOG Strom [A];UNILOG Leistung [W]; UNILOG Drehzahl [rpm];UNILOG Rx Spannung [VRx];UNILOG Höhe [m];", "UNILOG Voltage [V];UNILOG Current [A];UNILOG Power [W]; UNILOG RPM [rpm];UNILOG RX Voltage [VRx];UNILOG Altitude [m];" };
        /// <summary>
        /// Together with the three UL2 A columns and CSVKOPFUL3, this gives 25 columns, matching
        /// unilogwords[1] to [25] in the longer data row.
        /// </summary>
        public static readonly string[] CSVKOPFUL2 = { "UL2 Datum;UL2 Uhrzeit;UL2 Logzeit;UL2 Spannung [V];UL2 Strom [A];UL2 Höhe über Start [m];UL2 Vario [m/s];UL2 Leistung [W];UL2 Drehzahl [rpm]; UL2 Empfängersp. [VRx];UL2 Kapazität [mAh];UL2 Energie [Wmin];", "UL2 Date;UL2 Time;UL2 LogTime;UL2 Voltage [V];UL2 Current [A];UL2 Alt. above start [m];UL2 Vario [m/s];UL2 Power [W];UL2 RPM [rpm]; UL2 RX Voltage [VRx];UL2 Capacity [mAh];UL2 Energy [Wmin];" };
        public static readonly string[] CSVKOPFUL3 = { "UL2 Zelle 1 [V];UL2 Zelle 2 [V];UL2 Zelle 3 [V];UL2 Zelle 4 [V];UL2 Zelle 5 [V];UL2 Zelle 6 [V];UL2 Luftdruck [hPa];UL2 interne Temperatur [°C];UL2 Servoimpuls ein; UL2 Servoimpuls aus;", "UL2 Cell 1 [V];UL2 Cell 2 [V];UL2 Cell 3 [V];UL2 Cell 4 [V];UL2 Cell 5 [V];UL2 Cell 6 [V];UL2 Air Pressure [hPa];UL2 internal Temp. [°C];UL2 RX Channel in; UL2 RX Channel out;" };

        /// <summary>
        /// Unit labels for the UL2 A1–A3 header columns, chosen by the numeric codes in
        /// unilogwords[26] to [28]. A code that fails to parse becomes 0 and selects the first
        /// entry.
        /// </summary>
        private string[] Axul2 = { "°C", "mV", "kph", "kph", "°C" };

        public string Outfile { get; set; }
        public string Delimiter { get; set; }

        /// <summary>
        /// Batch size: SaveFile runs when this many WriteLine calls have been counted, and SaveFile
        /// writes exactly this many cached entries.
        /// </summary>
        public int WriteLinesToFile { get; set; }

        /// <summary>
        /// Lines formatted but not yet written. It is emptied after every save.
        /// </summary>
        private List<string> Cache { get; set; }
        /// <summary>
        /// Counts only WriteLine calls since the last save. Write adds to Cache without counting.
        /// </summary>
        private int LineCounter { get; set; }

        /// <summary>
        /// Resets the object to ";" as delimiter, a batch size of 100 and a new empty cache, so any
        /// lines not yet saved are dropped.
        /// </summary>
        public void BuildCvsFile(string Outfile)
        {
            this.Outfile = Outfile;
            this.Delimiter = ";";
            this.WriteLinesToFile = 100;
            Cache = new List<string>();
        }

        /// <summary>
        /// A null Outfile leaves the path unset. The delimiter given here separates the data
        /// fields, while the header text keeps its own ";".
        /// </summary>
        public BuildCsvFile(string Outfile, string Delimiter)
        {
            if (Outfile != null)
                this.Outfile = Outfile;
            this.Delimiter = Delimiter;
            this.WriteLinesToFile = 100;
            Cache = new List<string>();
        }

        /// <summary>
        /// Adds the joined values as a separate cached entry, but it does not count towards the
        /// batch that triggers a save.
        /// </summary>
        public void Write(params object[] value)
        {
            Cache.Add(ConvertToCSVString(value));
        }
        /// <summary>
        /// The hundredth call, with the default size, writes the batch, so at most one batch sits
        /// in memory.
        /// </summary>
        public void WriteLine(params object[] value)
        {
            Cache.Add(ConvertToCSVString(value));
            LineCounter++;
            if (LineCounter == WriteLinesToFile)
            {
                SaveFile();
            }
        }
        /// <summary>
        /// Opens the file in append mode each time, creating it if absent. It writes UTF-16 text
        /// (Encoding.Unicode), then resets Cache and LineCounter so the next batch starts at index
        /// 0.
        /// </summary>
        private void SaveFile()
        {
            StreamWriter sw = new StreamWriter(Outfile, true, Encoding.Unicode);

            for (int i = 0; i < WriteLinesToFile; i++)
            {
                sw.WriteLine(Cache[i]);
            }
            sw.Close();
            Cache.Clear();
            LineCounter = 0;
        }

        /// <summary>
        /// Joins the values with Delimiter. Convert.ToString turns null into an empty field and
        /// formats numbers in the current culture.
        /// </summary>
        private string ConvertToCSVString(params object[] value)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                builder.Append(Convert.ToString(value[i]) + Delimiter);
            }
            string buff = builder.ToString();
            if (buff.EndsWith(Delimiter))
            {
                // TrimEnd strips every trailing delimiter character, not just one, so trailing
                // empty fields disappear too. For example, ("a", "", "") becomes "a;;;" and then
                // "a".
                buff = buff.TrimEnd(Delimiter.ToCharArray());
            }
            return buff;
        }
        /// <summary>
        /// Temporarily sets the batch size to the number of cached lines so SaveFile writes all of
        /// them. It then restores the size. With an empty cache it only opens and closes the file.
        /// </summary>
        public void Flush()
        {
            int LinesToFile = WriteLinesToFile;
            WriteLinesToFile = Cache.Count;
            SaveFile();
            WriteLinesToFile = LinesToFile;
        }
        /// <summary>
        /// time must hold date and time separated by a space, and these become the first two
        /// columns. gps1words needs at least eight entries.
        /// </summary>
        public void WriteCsvLine(string time, string speed, string height, string latitude, string longitude, double bearing, string[] gps1words, string[] gps2words, string[] mlinkwords, string[] unilogwords, int anzahlSatelliten, int fix, double geoid, int mode2, double CurrentHDOP, double CurrentVDOP, double CurrentPDOP)
        {
            string[] spl = time.Split(' ');
            // Parsing with en-US reads "." as the decimal point whatever the machine culture is.
            // Output formatting below still uses the current culture.
            CultureInfo NmeaCultureInfo = new CultureInfo("en-US");

            if (first)
            {
                string csvheader = CSVKOPF[Form1.Sprache];
                // With no power-logger data, the nine UNILOG columns are still named so that the
                // header width stays fixed. The A1–A3 units are left empty.
                if (unilogwords == null)
                {
                    csvheader = csvheader + CSVKOPFUNILOG[Form1.Sprache] + "UNILOG A1 [];UNILOG A2 [];UNILOG A3 [];";
                }
                else
                {
                    // More than ten words marks the UL2 format, which must carry the unit codes at
                    // indices 26 to 28.
                    if (unilogwords.Length > 10)
                    {
                        int unitA1, unitA2, unitA3;

                        int.TryParse(unilogwords[26], out unitA1);
                        int.TryParse(unilogwords[27], out unitA2);
                        int.TryParse(unilogwords[28], out unitA3);
                        csvheader = csvheader + CSVKOPFUL2[Form1.Sprache] + "UL2 A1 [" + Axul2[unitA1] + "];UL2 A2 [" + Axul2[unitA2] + "];UL2 A3 [" + Axul2[unitA3] + "];";
                        csvheader += CSVKOPFUL3[Form1.Sprache];
                    }
                    else
                    {
                        // The unit is the second space-separated token of words 7 to 9, after "."
                        // has been turned into ",".
                        csvheader = csvheader + CSVKOPFUNILOG[Form1.Sprache] + "UNILOG A1 [" + unilogwords[7].Replace('.', ',').Split(' ')[1] + "];UNILOG A2 [" + unilogwords[8].Replace('.', ',').Split(' ')[1] + "];UNILOG A3 [" + unilogwords[9].Replace('.', ',').Split(' ')[1] + "];";
                    }
                }
                // Each MLINK header column gets the unit found for that channel in this first
                // record. Channels absent from it get empty brackets.
                string[] mlinkvalues = getMlinkvalues(mlinkwords);
                WriteLine(csvheader + "MLINK0 [" + mlinkvalues[0] + "];MLINK1 [" + mlinkvalues[1] + "];MLINK2 [" + mlinkvalues[2] + "];MLINK3 [" + mlinkvalues[3] + "];MLINK4 [" + mlinkvalues[4] + "];MLINK5 [" + mlinkvalues[5] + "];MLINK6 [" + mlinkvalues[6] + "];MLINK7 [" + mlinkvalues[7] + "];MLINK8 [" + mlinkvalues[8] + "];MLINK9 [" + mlinkvalues[9] + "];MLINK10 [" + mlinkvalues[10] + "];MLINK11 [" + mlinkvalues[11] + "];MLINK12 [" + mlinkvalues[12] + "];MLINK13 [" + mlinkvalues[13] + "];MLINK14 [" + mlinkvalues[14] + "];MLINK15 [" + mlinkvalues[15] + "];");
                first = false;
            }
            // Blank padding keeps indices 1 to 9 valid for the shorter data row, so rows without
            // logger data leave those columns empty.
            if (unilogwords == null) unilogwords = new string[10] { "", "", "", "", "", "", "", "", "", "" };
            if (mlinkwords == null)
            {
                mlinkwords = new string[17] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            }
            else
            {
                // Replaces the raw words with 16 slots, one per channel, holding either a
                // formatted value or "".
                mlinkwords = fixMlinkwords(mlinkwords, NmeaCultureInfo);
            }

            double altitude, vario, rxVoltage, route,  distance;
            double direction, glideRatio, glideRatioSpeed, accelX, accelY;
            double pressureTek, varioTek, accelZ, enl;
            double rxChannel, airspeed, pressureStatic;
            double CurrentLat, CurrentLon;

            // Each value is the token before the first space. A failed parse leaves 0, so
            // unreadable fields appear as 0 in the output.
            double.TryParse(gps1words[1].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out altitude);
            double.TryParse(gps1words[2].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out vario);
            double.TryParse(gps1words[3].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out rxVoltage);
            double.TryParse(gps1words[4].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out route);
            double.TryParse(gps1words[5].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out distance);
            double.TryParse(gps1words[6].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out direction);

            glideRatio = 0;

            glideRatioSpeed = 0;
            // For a word like "1:25 (60km/h)", the parts are ["1","25"] and "60km/h)" split at
            // 'k', giving ratio 25 and speed 60. A ratio of "--" gives 0 for both.
            if ((gps1words[7].Split(' ')[0]).Contains("1:"))
            {
                string[] glideRatioParts = gps1words[7].Split(' ')[0].Split(':');
                // This split runs before the "--" check, so a word whose first token contains "1:"
                // must also contain '('.
                string[] glideSpeedParts = gps1words[7].Split('(')[1].Split('k');
                if (glideRatioParts.Length > 1)
                {
                    if (glideRatioParts[1] != "--")
                    {
                        double.TryParse(glideRatioParts[1], NumberStyles.Float, NmeaCultureInfo, out glideRatio);
                        double.TryParse(glideSpeedParts[0], NumberStyles.Float, NmeaCultureInfo, out glideRatioSpeed);

                    }
                    else
                    {
                        glideRatio = 0;
                        glideRatioSpeed = 0;
                    }
                }
            }

            // Sensor values default to 0 when gps2words is null or lacks the airspeed and pressure
            // fields.
            accelX = 0;
            accelY = 0;
            pressureTek = 0;
            varioTek = 0;
            accelZ = 0;
            enl = 0;
            rxChannel = 0;
            airspeed = 0;
            pressureStatic = 0;


            if (gps2words != null)
            {
                double.TryParse(gps2words[1].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out accelX);
                double.TryParse(gps2words[2].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out accelY);
                double.TryParse(gps2words[3].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out accelZ);
                double.TryParse(gps2words[4].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out enl);
                double.TryParse(gps2words[5].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out rxChannel);
                // Airspeed, static pressure, TEK pressure and TEK vario are read only when the
                // record has more than six words. These use indices 6 to 9.
                if (gps2words.Length > 6)
                {
                    double.TryParse(gps2words[6].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out airspeed);
                    double.TryParse(gps2words[7].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out pressureStatic);
                    double.TryParse(gps2words[8].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out pressureTek);
                    double.TryParse(gps2words[9].Split(' ')[0], NumberStyles.Float, NmeaCultureInfo, out varioTek);
                }
            }

            double.TryParse(latitude, NumberStyles.Float, NmeaCultureInfo, out CurrentLat);
            double.TryParse(longitude, NumberStyles.Float, NmeaCultureInfo, out CurrentLon);

            // Picks the row layout by length. Longer unilog records give 25 logger columns, and
            // others give 9, followed in both cases by the 16 MLINK slots.
            if (unilogwords.Length > 15)
            {
                // height and the logger values have "." swapped for "," before output. Each logger
                // value keeps only its first token, which drops the unit.
                WriteLine(
                  spl[0], spl[1], speed, height.Replace('.', ',')
                  , CurrentLat.ToString("0.000000"), CurrentLon.ToString("0.000000")
                  , bearing, altitude.ToString("0.0"), vario.ToString("0.00"), rxVoltage.ToString("0.00")
                  , route.ToString("0.000"), distance.ToString("0"),  direction.ToString("0.00"), glideRatio.ToString("0"), glideRatioSpeed.ToString("0.0"),
                    accelX.ToString("0.00"), accelY.ToString("0.00"),
                    accelZ.ToString("0.00"), enl.ToString("0"), rxChannel.ToString("0"), airspeed.ToString("0.0"), pressureStatic.ToString("0.00"), pressureTek.ToString("0.00"), varioTek.ToString("0.00")
                  , anzahlSatelliten.ToString(), fix.ToString(), mode2.ToString(), geoid.ToString(), CurrentHDOP.ToString(), CurrentVDOP.ToString(), CurrentPDOP.ToString()
                  , unilogwords[1].Replace('.', ',').Split(' ')[0], unilogwords[2].Replace('.', ',').Split(' ')[0], unilogwords[3].Replace('.', ',').Split(' ')[0], unilogwords[4].Replace('.', ',').Split(' ')[0], unilogwords[5].Replace('.', ',').Split(' ')[0], unilogwords[6].Replace('.', ',').Split(' ')[0], unilogwords[7].Replace('.', ',').Split(' ')[0], unilogwords[8].Replace('.', ',').Split(' ')[0], unilogwords[9].Replace('.', ',').Split(' ')[0], unilogwords[10].Replace('.', ',').Split(' ')[0], unilogwords[11].Replace('.', ',').Split(' ')[0], unilogwords[12].Replace('.', ',').Split(' ')[0], unilogwords[13].Replace('.', ',').Split(' ')[0], unilogwords[14].Replace('.', ',').Split(' ')[0], unilogwords[15].Replace('.', ',').Split(' ')[0], unilogwords[16].Replace('.', ',').Split(' ')[0], unilogwords[17].Replace('.', ',').Split(' ')[0], unilogwords[18].Replace('.', ',').Split(' ')[0], unilogwords[19].Replace('.', ',').Split(' ')[0], unilogwords[20].Replace('.', ',').Split(' ')[0], unilogwords[21].Replace('.', ',').Split(' ')[0], unilogwords[22].Replace('.', ',').Split(' ')[0], unilogwords[23].Replace('.', ',').Split(' ')[0], unilogwords[24].Replace('.', ',').Split(' ')[0], unilogwords[25].Replace('.', ',').Split(' ')[0]
                  , mlinkwords[0], mlinkwords[1], mlinkwords[2], mlinkwords[3], mlinkwords[4], mlinkwords[5], mlinkwords[6], mlinkwords[7], mlinkwords[8], mlinkwords[9], mlinkwords[10], mlinkwords[11], mlinkwords[12], mlinkwords[13], mlinkwords[14], mlinkwords[15]
                  );
            }
            else
            {
                WriteLine(
                    spl[0], spl[1], speed, height.Replace('.', ',')
                    , CurrentLat.ToString("0.000000"), CurrentLon.ToString("0.000000")
                    , bearing, altitude.ToString("0.0"), vario.ToString("0.00"), rxVoltage.ToString("0.00")
                    , route.ToString("0.000"), distance.ToString("0"), direction.ToString("0.00"), glideRatio.ToString("0"), glideRatioSpeed.ToString("0.0"),
                    accelX.ToString("0.00"), accelY.ToString("0.00"),
                    accelZ.ToString("0.00"), enl.ToString("0"), rxChannel.ToString("0"), airspeed.ToString("0.0"), pressureStatic.ToString("0.00"), pressureTek.ToString("0.00"), varioTek.ToString("0.00")
                    , anzahlSatelliten.ToString(), fix.ToString(), mode2.ToString(), geoid.ToString(), CurrentHDOP.ToString(), CurrentVDOP.ToString(), CurrentPDOP.ToString()
                    , unilogwords[1].Replace('.', ',').Split(' ')[0], unilogwords[2].Replace('.', ',').Split(' ')[0], unilogwords[3].Replace('.', ',').Split(' ')[0], unilogwords[4].Replace('.', ',').Split(' ')[0], unilogwords[5].Replace('.', ',').Split(' ')[0], unilogwords[6].Replace('.', ',').Split(' ')[0], unilogwords[7].Replace('.', ',').Split(' ')[0], unilogwords[8].Replace('.', ',').Split(' ')[0], unilogwords[9].Replace('.', ',').Split(' ')[0], mlinkwords[0], mlinkwords[1], mlinkwords[2], mlinkwords[3], mlinkwords[4], mlinkwords[5], mlinkwords[6], mlinkwords[7], mlinkwords[8], mlinkwords[9], mlinkwords[10], mlinkwords[11], mlinkwords[12], mlinkwords[13], mlinkwords[14], mlinkwords[15]
                    );
            }

        }
        /// <summary>
        /// For a word shaped like "3: 12.5 km/h", the slot is the number before ':' and the unit is
        /// the third space-separated token. The "$MLINK" marker is skipped, and unused slots stay
        /// "".
        /// </summary>
        private string[] getMlinkvalues(string[] mlinkwords)
        {
            string[] mlinkvalues = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            if (mlinkwords != null)
            {
                foreach (string mlinkword in mlinkwords)
                {
                    if (mlinkword != "$MLINK")
                    {
                        int position = Convert.ToInt16(mlinkword.Split(':')[0]);
                        if (mlinkword != "") mlinkvalues[position] = mlinkword.Split(' ')[2];
                    }
                }
            }
            return mlinkvalues;
        }

        /// <summary>
        /// Uses the same slot rule as getMlinkvalues but stores the second token as a number with
        /// two decimals. A failed parse becomes 0, giving "0.00".
        /// </summary>
        private string[] fixMlinkwords(string[] mlinkwords, CultureInfo NmeaCultureInfo)
        {
            string[] mlinkvalues = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            foreach (string mlinkword in mlinkwords)
            {

                if (mlinkword != "$MLINK")
                {
                    int position = Convert.ToInt16(mlinkword.Split(':')[0]);
                    double dValue;
                    double.TryParse(mlinkword.Split(' ')[1], NumberStyles.Float, NmeaCultureInfo, out dValue);
                    mlinkvalues[position] = dValue.ToString("0.00");
                }
            }
            return mlinkvalues;
        }
    }
}
