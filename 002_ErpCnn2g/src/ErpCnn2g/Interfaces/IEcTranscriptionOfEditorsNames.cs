/*
 * An enable flag and the long id of one target property.
 */
namespace ErpCnn2g.Interfaces
{
    public interface IEcTranscriptionOfEditorsNames
    {
        bool Enable { get; set; }
        long PropertyId { get; set; }
    }
}
