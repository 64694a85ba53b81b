namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    /// <summary>
    /// One result line of a check: who reported it, the message and its level.
    /// </summary>
    public class ResultItem
    {
        public ResultItem(string source, string message, Enums.Result level)
        {
            Source = source;
            Message = message;
            Level = level;
        }

        public string Source { get; private set; }

        public string Message { get; private set; }

        public Enums.Result Level { get; private set; }
    }
}
