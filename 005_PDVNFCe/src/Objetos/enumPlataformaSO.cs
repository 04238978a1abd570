/*
 * Values are implicit (Linux 0, Windows 1, MacOS 2), so reordering renumbers them.
 */
namespace PDVNFCe.Objetos
{
    public enum enumPlataformaSO
    {
        Linux,
        Windows,
        MacOS
    }
}
