/*
 * Offers one upgrade. Buy pays its cost, multiplies its business's revenue multiplier, saves the
 * upgrade as bought, then asks GameManager for the next upgrade and destroys this element.
 */
using CapitalistTools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An upgrade for sale; once bought, its business's profit is multiplied and the next upgrade
/// is listed.
/// </summary>
public class UpgradesUIElement : MonoBehaviour
{
    public Upgrade info;
    public Text nameText;
    public Text costText;

    public void SetupUI(Upgrade u)
    {
        info = u;
        nameText.text = info.business.name + " Profit x" + info.revenueMultiplier;
        costText.text = "$" + MoneyTools.GetFormatedMoneyText(info.cost) + MoneyTools.GetScaleName(info.cost);
    }

    public void Buy()
    {
        if (GameManager.instance.HasEnoughMoney(info.cost))
        {
            GameManager.instance.LoseMoney(info.cost);

            // The multiplier compounds: starting at 1, a x3 upgrade makes it 3, and a second x3
            // makes it 9. BusinessUIElement reads it each frame, so the revenue shown changes at
            // once.
            info.business.state.currentRevenueMultiplier *= info.revenueMultiplier;
            info.state.isUnlocked = true;
            States.SaveUpgradeState(info.state, info.name, GameManager.industry.ToString());

            // Removed before CreateUpgrade runs, so canAffordUp no longer holds this element.
            GameManager.instance.canAffordUp.Remove(gameObject);
            GameManager.instance.CreateUpgrade();
            Destroy(gameObject);
        }
    }
}
