/// <summary>
/// What the player has of one business; saved as XML by States.
/// </summary>
public class BusinessState
{
    public bool isOwned;
    public int count;
    public float currentRevenueMultiplier = 1;
    public float revenueProgressBarTime;
    public bool PaidBoost;
    public bool hasManager;
}
