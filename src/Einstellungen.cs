namespace SM_GPS_Konverter
{
    /// <summary>
    /// The program's settings while it runs.
    /// </summary>
    public class Einstellungen
    {
        /// <summary>
        /// The folder that the CSV save prompt opens in.
        /// </summary>
        public string ExportDir { get; set; } = "";
    }
}
