/*
 * Holds a style name paired with a text. Both are set by the constructor and can be changed
 * through properties.
 */
namespace SM_GPS_Konverter
{
    public class XmlStyle
    {
        public XmlStyle(string style, string text)
        {
            this.style = style;
            this.text = text;
        }

        // Eigenschaft für Style
        private string style;
        public string Style { get { return this.style; } set { this.style = value; } }
        // Eigenschaft für Text
        private string text;
        public string Text { get { return this.text; } set { this.text = value; } }
    }
}
