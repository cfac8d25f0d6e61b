using UnityEngine;

/// <summary>
/// A manager runs one business cycle after cycle, also while the game is away.
/// </summary>
public class Manager : ScriptableObject
{
    public string costsToHire;
    public BusinessInfo business;
    public UnlockState state;
}
