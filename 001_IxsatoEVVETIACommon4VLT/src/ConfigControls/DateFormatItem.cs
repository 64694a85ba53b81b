namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{
    /// <summary>
    /// A date conversion format as the rules control lists it; the text shows the format's
    /// pattern, e.g. DD_MM_YYYY as "DD.MM.YYYY".
    /// </summary>
    internal class DateFormatItem
    {
        internal Enums.DateFormats ConversionDateFormat { get; set; }

        public override string ToString()
        {
            return ConversionDateFormat.ToString().Replace("space", " ").Replace("hyphen", "-").Replace("_", ".");
        }
    }
}
