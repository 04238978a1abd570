namespace ZalreRo
{
    /// <summary>
    /// The name the program uses for the NF-e/NFC-e emitter clsIxledorNFe.
    /// </summary>
    public class clsItecNFe : clsIxledorNFe
    {
    }
}
