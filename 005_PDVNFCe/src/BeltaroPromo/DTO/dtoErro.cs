/*
 * Holds error-reply fields, all strings and null until assigned; seq here is text, not a number.
 */
namespace PDVNFCe.BeltaroPromo.DTO
{
    public class dtoErro
    {
        public string ack { get; set; }
        public string id { get; set; }
        public string info { get; set; }
        public string seq { get; set; }
        public string type { get; set; }
    }
}
