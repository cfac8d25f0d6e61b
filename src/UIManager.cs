using System.Collections.Generic;
using BigNumber;
using CapitalistTools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the businesses, managers, upgrades and investor clubs, shows the money, the offline
/// earnings on return and the permanent 2x boost.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static bool paid2xOn;

    public Text moneyText;

    [Header("Lists")]
    public RectTransform unlocksContainer;
    public RectTransform managersContainer;
    public RectTransform upgradesContainer;
    public RectTransform investorClubContainer;

    [Header("Prefabs")]
    public GameObject businessPrefab;
    public GameObject managerPrefab;
    public GameObject upgradePrefab;
    public GameObject investorClubPrefab;

    [Header("Start Up Screen")]
    public GameObject startUpScreen;
    public Text offlineEarningsText;

    public GameObject paid2xPanel;

    bool focusReturned;

    public void UpdateMoneyText(string money, string scale)
    {
        moneyText.text = "$" + money + scale;
    }

    GameObject AddElement(GameObject prefab, Transform container, string name)
    {
        GameObject element = Instantiate(prefab, container);
        element.name = name;
        element.SetActive(true);
        return element;
    }

    /// <summary>
    /// Owned businesses go in the stores list, the others in the unlocks list until bought.
    /// </summary>
    public void AddStoresToUI(BusinessInfo info)
    {
        Transform container = info.state.isOwned ? GameManager.instance.storesContainer : unlocksContainer;
        AddElement(businessPrefab, container, info.name).GetComponent<BusinessUIElement>().SetupUI(info);
    }

    public void SortBusinessesByCost()
    {
        SortByCost(GameManager.instance.storesContainer);
    }

    public void SortUnlocksByCost()
    {
        SortByCost(unlocksContainer);
    }

    void SortByCost(Transform container)
    {
        List<BusinessUIElement> elements = new List<BusinessUIElement>();

        for (int i = 0; i < container.childCount; i++)
        {
            elements.Add(container.GetChild(i).GetComponent<BusinessUIElement>());
        }

        elements.Sort(delegate (BusinessUIElement a, BusinessUIElement b)
        {
            return new StdBigNumber(a.info.costToOwn).CompareTo(new StdBigNumber(b.info.costToOwn));
        });

        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Managers come in cost order, so the first of canAffordMan is the cheapest.
    /// </summary>
    public void AddManagerToUI(Manager manager)
    {
        if (!manager.state.isUnlocked)
        {
            GameObject element = AddElement(managerPrefab, managersContainer, manager.name);
            element.GetComponent<ManagerUIElement>().SetupUI(manager);
            GameManager.instance.canAffordMan.Add(element);
        }
    }

    public void AddUpgradeToUI(Upgrade upgrade)
    {
        GameObject element = AddElement(upgradePrefab, upgradesContainer, upgrade.name);
        element.GetComponent<UpgradesUIElement>().SetupUI(upgrade);
        GameManager.instance.canAffordUp.Add(element);
    }

    public void AddInvestorClubToUI(InvestorClub club)
    {
        if (!club.state.isUnlocked)
        {
            AddElement(investorClubPrefab, investorClubContainer, club.name).GetComponent<InvestorClubUIElement>().SetupUI(club);
        }
    }

    /// <summary>
    /// GameManager counts the offline earnings on focus; they are shown in the frame after.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        focusReturned = focusStatus;
    }

    void Update()
    {
        if (focusReturned)
        {
            focusReturned = false;

            if (GameManager.newEarnedOffline > 0)
            {
                StdBigNumber earned = GameManager.newEarnedOffline * GameManager.multiplyer;
                offlineEarningsText.text = "$" + MoneyTools.GetFormatedMoneyText(earned) + MoneyTools.GetScaleName(earned);
                startUpScreen.SetActive(true);
            }
        }
    }

    public void CloseStartUpScreen()
    {
        startUpScreen.SetActive(false);
        UpdateMoneyText(MoneyTools.GetFormatedMoneyText(GameManager.money), MoneyTools.GetScaleName(GameManager.money));
    }

    /// <summary>
    /// Keeps the permanent boost for later starts and shows it in place of the ad's timer.
    /// </summary>
    public void Paid2xOn()
    {
        PlayerPrefs.SetInt("hd75£aa7/dfg", 1);
        paid2xPanel.SetActive(true);
    }
}
