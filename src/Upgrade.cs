using UnityEngine;

/// <summary>
/// Multiplies one business's profit once bought.
/// </summary>
public class Upgrade : ScriptableObject
{
    public string cost;
    public BusinessInfo business;
    public float revenueMultiplier;
    public UnlockState state;
}
