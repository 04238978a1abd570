namespace PDVNFCe.CrmBonus.Response
{
    public class PinSendResponse
    {
    }
}
