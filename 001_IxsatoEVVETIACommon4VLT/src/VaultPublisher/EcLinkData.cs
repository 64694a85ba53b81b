/*
 * Carries one link record; EntId and LinkType start at -1, and the text fields stay null until
 * set.
 */
namespace Ixsato.EVVETIA.Common4VLT.VaultPublisher {

  public class EcLinkData {
    public long EntId { get; set; } = -1;
    public int LinkType { get; set; } = -1;
    public string Vault { get; set; }
    public string ObjectType { get; set; }
    public string ObjectName { get; set; }
  }
}
