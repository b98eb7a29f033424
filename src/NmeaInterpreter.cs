using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SM_GPS_Konverter
{
    /// <summary>
    /// Reads a logger's NMEA track file into track points. Each $GPRMC line starts a point, and
    /// the lines up to the next $GPRMC belong to it; lines before the first $GPRMC are skipped.
    /// </summary>
    public static class NmeaInterpreter
    {
        public static CultureInfo NmeaCultureInfo = Form1.NmeaCultureInfo;

        /// <summary>
        /// Returns the file's track points, an empty list when it holds no $GPRMC line.
        /// </summary>
        public static List<Placemark> ReadFile(string fileName)
        {
            List<Placemark> placemarks = new List<Placemark>();
            Placemark placemark = null;

            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] words = cutChecksum(line.Trim()).Split(',');

                if (words[0] == "$GPRMC")
                {
                    placemark = new Placemark();
                    placemark.GPS1words = new string[10] { "", "", "", "", "", "", "", "", "", "" };
                    placemark.GPS2words = null;
                    readGPRMC(placemark, words);
                    placemarks.Add(placemark);
                }
                else if (placemark == null)
                {
                    continue;
                }
                else if (words[0] == "$GPGGA")
                {
                    placemark.Fix = toInt(words[6]);
                    placemark.AnzahlSatelliten = toInt(words[7]);
                    placemark.HDOP = toDouble(words[8]);
                    placemark.Height = words[9];
                    placemark.Geoid = toDouble(words[11]);
                }
                else if (words[0] == "$GPGSA")
                {
                    placemark.Mode2 = toInt(words[2]);
                    placemark.PDOP = toDouble(words[15]);
                    placemark.HDOP = toDouble(words[16]);
                    placemark.VDOP = toDouble(words[17]);
                }
                else if (words[0] == "$GPS1")
                {
                    placemark.GPS1words = words;
                }
                else if (words[0] == "$GPS2")
                {
                    placemark.GPS2words = words;
                }
                else if (words[0] == "$MLINK")
                {
                    placemark.Mlinkwords = words;
                }
                else if (words[0] == "$UNILOG" || words[0] == "$UL2")
                {
                    placemark.Unilogwords = words;
                }
            }
            return placemarks;
        }

        /// <summary>
        /// Time and date become "dd.MM.yyyy HH:mm:ss", the position "latitude,longitude" in
        /// decimal degrees (indexed by Form1.BREITE and LAENGE) and the speed km/h.
        /// </summary>
        private static void readGPRMC(Placemark placemark, string[] words)
        {
            DateTime time = DateTime.ParseExact(words[9] + words[1].Substring(0, 6), "ddMMyyHHmmss", CultureInfo.InvariantCulture);
            placemark.Time = time.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            string[] position = new string[2];
            position[Form1.BREITE] = toDegrees(words[3], words[4] == "S").ToString(NmeaCultureInfo);
            position[Form1.LAENGE] = toDegrees(words[5], words[6] == "W").ToString(NmeaCultureInfo);
            placemark.Coordinates = String.Join(",", position);

            placemark.Speed = (toDouble(words[7]) * Form1.KMHPerKnot).ToString("0.00");
            placemark.Bearing = toDouble(words[8]);
        }

        /// <summary>
        /// "ddmm.mmmm" (or "dddmm.mmmm") to decimal degrees, negative for south or west.
        /// </summary>
        private static double toDegrees(string value, bool negative)
        {
            double nmea = toDouble(value);
            double degrees = Math.Floor(nmea / 100);
            degrees += (nmea - degrees * 100) / 60;
            return negative ? -degrees : degrees;
        }

        private static string cutChecksum(string line)
        {
            int star = line.LastIndexOf('*');
            return (star >= 0 && star == line.Length - 3) ? line.Substring(0, star) : line;
        }

        private static double toDouble(string value)
        {
            double result;
            double.TryParse(value, NumberStyles.Float, NmeaCultureInfo, out result);
            return result;
        }

        private static int toInt(string value)
        {
            int result;
            int.TryParse(value, NumberStyles.Integer, NmeaCultureInfo, out result);
            return result;
        }
    }
}
