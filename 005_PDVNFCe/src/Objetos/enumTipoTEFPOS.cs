using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Terminal modes 0 to 3, each with a caption; default zero is POS only, and 3 pairs dedicated
    /// TEF with POS.
    /// </summary>
    public enum enumTipoTEFPOS
    {
        [Description("Somente POS")]
        SomentePOS = 0,
        
        [Description("TEF Dedicado")]
        Dedicado = 1,
        
        [Description("TEF Discado")]
        Discado = 2,
        
        [Description("TEF Dedicado e POS")]
        DedicadoPOS = 3

    }
}
