namespace PDVNFCe.CrmBonus.Response
{
    public class BonusAvailableResponse
    {
    }
}
