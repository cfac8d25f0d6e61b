using System;
using System.Numerics;
using BigNumber;
using CapitalistTools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One business in the list. Buys units (multibuy of 1, 10, 100 or 9999 for as many as the money
/// pays for) and runs production cycles that pay revenue per unit x count x its multiplier, x2
/// with the ad or paid boost, +2% per investor. A manager starts each next cycle by itself.
/// </summary>
public class BusinessUIElement : MonoBehaviour
{
    public BusinessInfo info;
    public bool boost2x;
    public int multibuy = 1;

    public Text nameText;
    public Text countText;
    public Text revenueText;
    public Text costText;
    public Button buyButton;

    public Text unlockText;
    public Animator unlockSlideOut;

    bool running;
    float progress;
    int shownMultibuy;

    public void SetupUI(BusinessInfo i)
    {
        info = i;
        nameText.text = info.name;

        // The buy button follows the money.
        GameManager.instance.onMoneyChanged += UpdateUI;
        UpdateUI();
    }

    void UpdateUI()
    {
        shownMultibuy = multibuy;
        countText.text = info.state.count.ToString();

        int units = Math.Max(Units(), 1);
        StdBigNumber cost = Cost(units);
        costText.text = "x" + units + " $" + MoneyTools.GetFormatedMoneyText(cost) + MoneyTools.GetScaleName(cost);
        buyButton.interactable = GameManager.instance.HasEnoughMoney(cost.ToString());
    }

    public void Buy()
    {
        int units = Units();
        StdBigNumber cost = Cost(units);

        if (units > 0 && GameManager.instance.HasEnoughMoney(cost.ToString()))
        {
            info.state.count += units;

            if (!info.state.isOwned)
            {
                info.state.isOwned = true;
                transform.SetParent(GameManager.instance.storesContainer, false);
                GameManager.instance.ui.SortBusinessesByCost();
            }

            GameManager.instance.LoseMoney(cost.ToString());
        }
    }

    /// <summary>
    /// Units that one Buy takes: with Max, as many as the money pays for.
    /// </summary>
    int Units()
    {
        if (multibuy != 9999)
        {
            return multibuy;
        }

        double money = double.Parse(GameManager.money.ToString());
        int units = 0;
        double total = UnitCost(info.state.count);

        while (total <= money)
        {
            units++;
            total += UnitCost(info.state.count + units);
        }

        return units;
    }

    double UnitCost(int owned)
    {
        return double.Parse(info.costToOwn) * Math.Pow(info.costGrowth, owned);
    }

    StdBigNumber Cost(int units)
    {
        double total = 0;

        for (int i = 0; i < units; i++)
        {
            total += UnitCost(info.state.count + i);
        }

        return Whole(total);
    }

    /// <summary>
    /// One cycle's revenue, before the game's multiplier that AddMoney applies.
    /// </summary>
    double Revenue()
    {
        double revenue = double.Parse(info.revenue) * info.state.count * info.state.currentRevenueMultiplier;

        if (boost2x || info.state.PaidBoost)
        {
            revenue *= 2;
        }

        return revenue * (1 + 0.02 * double.Parse(GameManager.instance.currentInvestors.ToString()));
    }

    static StdBigNumber Whole(double amount)
    {
        return new StdBigNumber(new BigInteger(amount).ToString());
    }

    void ShowRevenue()
    {
        StdBigNumber revenue = Whole(Revenue());
        revenueText.text = "$" + MoneyTools.GetFormatedMoneyText(revenue) + MoneyTools.GetScaleName(revenue);
    }

    public void Run()
    {
        if (info.state.isOwned && !running)
        {
            running = true;
            progress = 0;
        }
    }

    void Update()
    {
        // The revenue follows every multiplier and boost; the cost follows multibuy.
        ShowRevenue();

        if (multibuy != shownMultibuy)
        {
            UpdateUI();
        }

        if (info.state.hasManager)
        {
            Run();
        }

        if (running)
        {
            progress += Time.deltaTime;

            while (running && progress >= info.state.revenueProgressBarTime)
            {
                progress -= info.state.revenueProgressBarTime;
                GameManager.instance.AddMoney(Whole(Revenue()));
                running = info.state.hasManager;
            }
        }
    }

    /// <summary>
    /// A managed business earns its whole cycles in the time away.
    /// </summary>
    public void CheckEarningsOffline()
    {
        if (info.state.hasManager && info.state.isOwned)
        {
            double cycles = Math.Floor(TimeTools.SecondsAway(GameManager.industry.ToString()) / info.state.revenueProgressBarTime);
            GameManager.NewEarntOffline(Whole(Revenue() * cycles));
        }
    }

    public void FastForward(int seconds)
    {
        if (info.state.hasManager)
        {
            StdBigNumber earned = Whole(Revenue() * Math.Floor(seconds / info.state.revenueProgressBarTime));
            GameManager.instance.AddMoney(earned);
            GameManager.instance.AddFastForwardEarnings(earned);
        }
    }

    /// <summary>
    /// Takes up the new investor count at once.
    /// </summary>
    public void FreeInvestment()
    {
        ShowRevenue();
    }

    public void Save()
    {
        States.SaveBusinessState(info.state, info.name, GameManager.industry.ToString());
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }
}
