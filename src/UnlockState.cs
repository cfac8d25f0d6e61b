/// <summary>
/// Whether a manager is hired, an upgrade bought or an investor club unlocked.
/// </summary>
public class UnlockState
{
    public bool isUnlocked;
}
