namespace PDVNFCe.CrmBonus.Response
{
    /// <summary>
    /// Uses the same JSON shape as the PIN send response.
    /// </summary>
    public class PinValidateResponse : PinSendResponse
    {
    }
}
