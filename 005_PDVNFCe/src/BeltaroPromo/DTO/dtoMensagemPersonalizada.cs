/*
 * Holds a message text and an int seq as public fields, not properties.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoMensagemPersonalizada
    {
        public string msg;
        public int seq;
    }
}
