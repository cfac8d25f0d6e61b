using UnityEngine;

/// <summary>
/// Unlocked with investors: multiplies one business's profit, or every business's profit, or
/// (speed) every business's speed.
/// </summary>
public class InvestorClub : ScriptableObject
{
    public string cost;
    public bool allBusinesses;
    public bool speed;
    public float revenueMultiplier;
    public BusinessInfo appliesToBusiness;
    public UnlockState state;
}
