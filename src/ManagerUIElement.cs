/*
 * Lists one unhired manager with its cost. Hire pays that cost through GameManager, marks and
 * saves the manager as hired and its business as managed, then takes the element out of
 * canAffordMan and the scene.
 */
using CapitalistTools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A manager for hire; once hired, its business runs by itself.
/// </summary>
public class ManagerUIElement : MonoBehaviour
{
    public Manager manager;
    public Text nameText;
    public Text costText;

    public void SetupUI(Manager m)
    {
        manager = m;
        nameText.text = manager.name;
        costText.text = "$" + MoneyTools.GetFormatedMoneyText(manager.costsToHire) + MoneyTools.GetScaleName(manager.costsToHire);
    }

    public void Hire()
    {
        if (GameManager.instance.HasEnoughMoney(manager.costsToHire))
        {
            GameManager.instance.LoseMoney(manager.costsToHire);

            manager.state.isUnlocked = true;
            States.SaveManagerState(manager.state, manager.name, GameManager.industry.ToString());

            // From the next frame on, BusinessUIElement.Update sees hasManager and starts every
            // next cycle by itself, and CheckEarningsOffline counts this business.
            manager.business.state.hasManager = true;
            States.SaveBusinessState(manager.business.state, manager.business.name, GameManager.industry.ToString());

            // Removed from canAffordMan before Destroy, so that list holds no destroyed element.
            GameManager.instance.canAffordMan.Remove(gameObject);
            Destroy(gameObject);
        }
    }
}
