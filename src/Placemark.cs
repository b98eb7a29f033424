/*
 * Holds the values of one track point and tests whether a candidate value is above or below the
 * stored one. Height, speed and the special value are kept as strings and are only parsed inside
 * the comparison methods, using NmeaInterpreter.NmeaCultureInfo. The other measurements are kept
 * as numbers. The comparison methods only read fields, so after a true result the caller must
 * assign the new value through the property. Text that fails to parse is compared as 0.
 */
using System;
using System.Globalization;

namespace SM_GPS_Konverter
{
    /// <summary>
    /// Each field has a plain get/set property that does no checking, so null or non-numeric
    /// strings can be stored and only show up later when the comparison methods parse them.
    /// </summary>
    public class Placemark
    {
        /// <summary>
        /// Speed and height stay as raw text. MaxSpeed and MaxHeight parse them on every call, so
        /// they must hold numeric text for those results to mean anything.
        /// </summary>
        private string time;
        private string speed;
        private string height;
        private string coordinates;
        private string name;
        private string description;
        /// <summary>
        /// The default constructor gives both GPS arrays ten null slots but leaves mlinkwords and
        /// unilogwords null, so readers must null-check those two before indexing.
        /// </summary>
        private string[] gps1words;
        private string[] gps2words;
        private string[] mlinkwords;
        private string[] unilogwords;

        /// <summary>
        /// Neither constructor assigns special_Einheit, so it stays null until the property is set.
        /// </summary>
        private string special;
        private string special_Einheit;
        private double bearing;
        private int anzahlSatelliten;
        private double hDOP;
        private double distance;
        private int fix;
        private double geoid;
        private int mode2;
        private double vDOP;
        private double pDOP;

        /// <summary>
        /// Speed, height and special start as "0", so the comparisons see a numeric 0 on a fresh
        /// instance. Fields not set here, such as hDOP, distance and geoid, keep their default of
        /// 0.
        /// </summary>
        public Placemark()
        {
            time = "";
            speed = "0";
            height = "0";
            coordinates = "";
            name = "";
            description = "";
            gps1words = new string[10];
            gps2words = new string[10];
            mlinkwords = null;
            unilogwords = null;
            special = "0";
            bearing = 0;
            fix = 0;
        }

        /// <summary>
        /// Every argument is stored as given, with no checks. The arrays are stored by reference,
        /// so later changes made by the caller show through this instance. The short fix widens to
        /// int. Fields not in the parameter list keep their defaults.
        /// </summary>
        public Placemark(String time, String speed, String height, String coordinates, String name, String description, string[] gps1words, string[] gps2words, string[] mlinkwords, string[] unilogwords, String special, double bearing, short fix)
        {
            this.time = time;
            this.speed = speed;
            this.height = height;
            this.coordinates = coordinates;
            this.name = name;
            this.description = description;
            this.gps1words = gps1words;
            this.gps2words = gps2words;
            this.mlinkwords = mlinkwords;
            this.unilogwords = unilogwords;

            this.special = special;
            this.bearing = bearing;
            this.fix = fix;
        }
        public String Time
        {
            get { return time; }
            set { time = value; }
        }
        public String Height
        {
            get { return height; }
            set { height = value; }
        }
        public String Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public String Coordinates
        {
            get { return coordinates; }
            set { coordinates = value; }
        }
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public String Description
        {
            get { return description; }
            set { description = value; }
        }
        public string[] GPS1words
        {
            get { return gps1words; }
            set { gps1words = value; }
        }
        public string[] GPS2words
        {
            get { return gps2words; }
            set { gps2words = value; }
        }
        public string[] Mlinkwords
        {
            get { return mlinkwords; }
            set { mlinkwords = value; }
        }
        public string[] Unilogwords
        {
            get { return unilogwords; }
            set { unilogwords = value; }
        }

        public String Special
        {
            get { return special; }
            set { special = value; }
        }
        public String Special_Einheit
        {
            get { return special_Einheit; }
            set { special_Einheit = value; }
        }
        public double Bearing
        {
            get { return bearing; }
            set { bearing = value; }
        }
        public int AnzahlSatelliten
        {
            get { return anzahlSatelliten; }
            set { anzahlSatelliten = value; }
        }
        public double HDOP
        {
            get { return hDOP; }
            set { hDOP = value; }
        }
        public double Distance
        {
            get { return distance; }
            set { distance = value; }
        }
        public int Fix
        {
            get { return fix; }
            set { fix = value; }
        }
        public double Geoid
        {
            get { return geoid; }
            set { geoid = value; }
        }
        public int Mode2
        {
            get { return mode2; }
            set { mode2 = value; }
        }
        public double VDOP
        {
            get { return vDOP; }
            set { vDOP = value; }
        }
        public double PDOP
        {
            get { return pDOP; }
            set { pDOP = value; }
        }

        /// <summary>
        /// Returns true only when the candidate is strictly greater. For example, stored "10" with
        /// candidate "12" gives true, and "10" against "10" gives false. A stored "" parses as 0,
        /// so any positive candidate wins.
        /// </summary>
        public bool MaxHeight(string height)
        {
            double height1;
            double height2;
            
            double.TryParse(this.height, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out height1);
            double.TryParse(height, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out height2);

            if (height1 < height2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Commas become dots on both sides before parsing, so stored "3,5" and candidate "4,2" are
        /// compared as "3.5" and "4.2". That gives true when the culture reads the dot as a decimal
        /// point.
        /// </summary>
        public bool MaxSpeed(string speed)
        {
            speed = speed.Replace(',', '.');
            double speed1;
            double speed2;

            double.TryParse(this.speed.Replace(',', '.'), NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out speed1);
            double.TryParse(speed, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out speed2);

            if (speed1 < speed2)
            { 
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An empty candidate returns false before any parsing. Otherwise the result is true only
        /// when the candidate is strictly greater than the stored special value.
        /// </summary>
        public bool MaxSpecial(string special)
        {
            if (special == "")
            {
                return false;
            }

            double special1;
            double special2;

            double.TryParse(this.special, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out special1);
            double.TryParse(special, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out special2);

            if (special1 < special2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// This is the mirror of MaxSpecial: it returns true when the stored value is strictly
        /// greater, meaning the candidate is lower. An unparseable candidate counts as 0, so stored
        /// "5" with candidate "x" gives true.
        /// </summary>
        public bool MinSpecial(string special)
        {
            if (special == "")
            {
                return false;
            }
            double special1;
            double special2;

            double.TryParse(this.special, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out special1);
            double.TryParse(special, NumberStyles.Float, NmeaInterpreter.NmeaCultureInfo, out special2);

            if (special1 > special2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
