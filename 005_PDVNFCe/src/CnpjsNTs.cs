namespace PDVNFCe
{
    /// <summary>
    /// CNPJs of a card payment for the pag group (NT 2023.004): the card network's and the receiver's.
    /// </summary>
    public class CnpjsNTs
    {
        public string CNPJRede { get; set; }
        public string CNPJReceb { get; set; }
    }
}
