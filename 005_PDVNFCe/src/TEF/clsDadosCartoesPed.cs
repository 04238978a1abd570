/*
 * Plain holder of card string fields and VLR_PAG, a double amount that starts at zero.
 */
namespace PDVNFCe.TEF
{
    public class clsDadosCartoesPed
    {
        public string NR_CARTAO;
        public string VALIDADE;
        public string COD_SEG;
        public string NSU_AUTR_ECOM;
        public double VLR_PAG = 0;
    }
}
