/*
 * Feeds NMEA text through NmeaInterpreter.ReadFile into Form1.writeCsvFile and Form1.showGraph,
 * then checks the CSV rows and graph points they produce. Each test gets its own temporary folder,
 * created in the constructor and deleted with its contents in Dispose, so the fixed names
 * flug.nmea and flug.csv never collide between tests. The CSV uses semicolons and decimal commas,
 * so expected numbers read like "18,52".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace SM_GPS_Konverter.Tests
{
    public class KonverterTests : IDisposable
    {
        private const string Flug =
            "$GPRMC,120000.00,A,4807.0380,N,01131.0000,E,10.0,84.4,230624,,,A*6A\n" +
            "$GPGGA,120000.00,4807.0380,N,01131.0000,E,1,08,0.9,512.3,M,47.9,M,,*47\n" +
            "$GPGSA,A,3,04,05,09,12,24,,,,,,,,2.5,1.3,2.1*39\n" +
            "$GPS1,512.3 m,1.25 m/s,5.02 V,12.345 km,850 m,123.45 °,1:25 (60km/h)\n" +
            "$GPS2,0.01 g,0.02 g,0.98 g,120,1500 us,45.0 km/h,1013.25 hPa,1013.10 hPa,0.50 m/s\n" +
            "$MLINK,3: 12.5 km/h,5: 4.1 V\n" +
            "$UNILOG,11.8 V,12.5 A,147.5 W,8500 rpm,5.0 V,125 m,25.0 °C,4200 mV,30 kph\n" +
            "$GPRMC,120001.00,A,4807.0400,N,01131.0100,E,20.0,85.0,230624,,,A*6B\n" +
            "$GPGGA,120001.00,4807.0400,N,01131.0100,E,1,08,0.9,530.8,M,47.9,M,,*47\n" +
            "$GPS1,530.8 m,2.50 m/s,5.01 V,12.350 km,860 m,124.00 °,1:30 (62km/h)\n" +
            "$GPS2,0.02 g,0.01 g,1.01 g,650,1800 us\n" +
            "$MLINK,3: 13.0 km/h,5: 4.0 V\n" +
            "$GPRMC,120002.00,A,4807.0420,N,01131.0200,E,15.0,86.0,230624,,,A*6C\n" +
            "$GPGGA,120002.00,4807.0420,N,01131.0200,E,1,08,0.9,520.0,M,47.9,M,,*47\n";

        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string csv;

        public KonverterTests()
        {
            Directory.CreateDirectory(dir);
            csv = Path.Combine(dir, "flug.csv");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private List<Placemark> read(string nmea)
        {
            string nmeaFile = Path.Combine(dir, "flug.nmea");
            File.WriteAllText(nmeaFile, nmea, Encoding.UTF8);
            return NmeaInterpreter.ReadFile(nmeaFile);
        }

        private string[] convert(string nmea)
        {
            Ui.Run(() => Form1.writeCsvFile(csv, read(nmea)));
            return File.ReadAllLines(csv);
        }

        private static string rmc(string lat, string lon)
        {
            // A minimal RMC line with time 23:59:59, date 31.12.2024, no checksum and no other
            // records, so only the RMC fields reach the point.
            return "$GPRMC,235959,A," + lat + "," + lon + ",0.0,0.0,311224,,\n";
        }

        [Fact]
        public void ConvertsLoggerFileToCsvAndChart()
        {
            Ui.Run(() =>
            {
                List<Placemark> points = read(Flug);
                Form1.writeCsvFile(csv, points);
                string[] lines = File.ReadAllLines(csv);

                // The header plus one row per $GPRMC line; the three points in Flug give four
                // lines.
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("Datum;Zeit;Geschwindigkeit [km/h];Höhe NN [m];Breitengrad;Längengrad;", lines[0]);
                Assert.Contains("UNILOG A1 [°C];UNILOG A2 [mV];UNILOG A3 [kph];", lines[0]);
                Assert.Contains("MLINK3 [km/h];MLINK4 [];MLINK5 [V];", lines[0]);
                string[] row = lines[1].Split(';');
                // 10.0 knots times 1.852 give 18,52 km/h; 4807.0380 N is 48 + 7.038/60 = 48.117300
                // degrees and 01131.0000 E is 11 + 31/60 = 11.516667.
                Assert.Equal(new[] { "23.06.2024", "12:00:00", "18,52", "512,3", "48,117300", "11,516667" }, row.Take(6));
                Assert.Equal("1,25", row[8]);
                // Column 31 + 9 + 3 holds MLINK channel 3, here 12.5 km/h from the first point.
                Assert.Equal("12,50", row[31 + 9 + 3]);
                Assert.Equal("37,04", lines[2].Split(';')[2]);

                Form1 form = new Form1();
                form.showGraph(points);
                Assert.Equal(3, form.grafIndex_Hoehe);
                // Heights are relative to the first point: 512.3, 530.8 and 520.0 m give 0, 18.5
                // and 7.7.
                Assert.Equal(new[] { 0, 18.5, 7.7 }, form.GrafList_Hoehe.Select(p => Math.Round(p.Y, 1)));
                Assert.Equal(new[] { 18.52, 37.04, 27.78 }, form.GrafList_Speed.Select(p => Math.Round(p.Y, 2)));
                // The $GPS2 value after the three g readings gives 120, then 650; the third point
                // has no $GPS2 line and gets 0.
                Assert.Equal(new double[] { 120, 650, 0 }, form.GrafList_ENL.Select(p => p.Y));
                // X is the point's index, not its time.
                Assert.Equal(new double[] { 0, 1, 2 }, form.GrafList_Hoehe.Select(p => p.X));
                form.Dispose();
            });
        }

        [Fact]
        public void FileWithoutGprmcHasNoPoints()
        {
            Assert.Empty(read("$GPGGA,120000.00,4807.0380,N,01131.0000,E,1,08,0.9,512.3,M,47.9,M,,*47\n$GPS1,512.3 m\n"));
        }

        [Fact]
        public void Ul2RecordGivesLongLayoutWithUnitCodes()
        {
            string[] lines = convert(rmc("4807.0380", "N,01131.0000,E") +
                "$UL2,23.06.24,12:00:00,00:10:00,11.8 V,12.5 A,25.0 m,1.2 m/s,147.5 W,8500 rpm,5.0 V,850 mAh,120 Wmin," +
                "4100 mV,25 °C,30 kph,3.95 V,3.94 V,3.96 V,0 V,0 V,0 V,1013.2 hPa,30 °C,1500 us,1600 us,1,4,2\n");

            Assert.Contains("UL2 A1 [mV];UL2 A2 [°C];UL2 A3 [kph];UL2 Zelle 1 [V];", lines[0]);
            string[] row = lines[1].Split(';');
            // Offsets past the first 31 columns reach the $UL2 fields; 21 gives the 1013.2 hPa
            // reading and 24 the 1600 us value.
            Assert.Equal("1013,2", row[31 + 21]);
            Assert.Equal("1600", row[31 + 24]);
        }

        [Fact]
        public void PlainNmeaSouthAndWestGiveNegativeDegrees()
        {
            string[] row = convert(rmc("3352.1280", "S,15112.5300,W"))[1].Split(';');

            Assert.Equal(new[] { "31.12.2024", "23:59:59", "0,00" }, row.Take(3));
            // 3352.1280 S is -(33 + 52.128/60) = -33.868800 and 15112.5300 W is -(151 + 12.53/60)
            // = -151.208833.
            Assert.Equal("-33,868800", row[4]);
            Assert.Equal("-151,208833", row[5]);
            Assert.Equal("0,0", row[7]);
        }

        [Fact]
        public void MoreThan100PointsAllReachFile()
        {
            string[] lines = convert(string.Concat(Enumerable.Repeat(rmc("4807.0380", "N,01131.0000,E"), 250)));

            // 250 points plus the header, and each row carries the RMC date and time.
            Assert.Equal(251, lines.Length);
            Assert.All(lines.Skip(1), line => Assert.StartsWith("31.12.2024;23:59:59;", line));
        }

        [Fact]
        public void ExistingTargetIsReplaced()
        {
            // Writing the same target a second time must replace the file rather than append to
            // it, so the count stays at four.
            convert(Flug);
            string[] lines = convert(Flug);

            Assert.Equal(4, lines.Length);
        }
    }
}
