/*
 * Shows one investor-club upgrade as a purchasable card and applies it when bought. SetupUI stores
 * the club, picks the icon and effect text for one of three cases, shows the cost, wires the
 * button to ApplyInvestorClubReward and sets whether it can be clicked. Buying spends investors,
 * marks the club unlocked, applies the multiplier, saves the club's state and removes the card.
 */
using CapitalistTools;
using UnityEngine;
using UnityEngine.UI;

public class InvestorClubUIElement : MonoBehaviour
{
    public InvestorClub info;
    public Image icon;
    public Sprite iconAll;
    public Text effect;
    public Text costText;
    public Button buyButton;

    /// <summary>
    /// Enables the button only while the player holds at least info.cost investors; it is called
    /// after setup and after a purchase, not whenever the balance changes.
    /// </summary>
    public void ButtonsChange()
    {
        if(GameManager.instance.HasEnoughInvestors(info.cost))
        {
            buyButton.interactable = true;
            print("Doing This - True");
        }
        else
        {
            buyButton.interactable = false;
            print("Doing This - False");
        }
    }
    
    public void SetupUI(InvestorClub i)
    {
        info = i;

        // The speed flag only matters together with allBusinesses; a single-business club always
        // shows a profit multiplier.
        if(info.allBusinesses && !info.speed) 
        {
            icon.sprite = iconAll;
            effect.text = "All Businesses Profit x" + info.revenueMultiplier.ToString();
        }

        else if(info.allBusinesses && info.speed)
        {
            icon.sprite = iconAll;
            effect.text = "All Businesses Speed x" + info.revenueMultiplier.ToString();
        }
        else 
        {
            icon.sprite = info.appliesToBusiness.icon;
            effect.text = info.appliesToBusiness.name + "\nProfit x" + info.revenueMultiplier.ToString(); 
        }

        costText.text = MoneyTools.GetFormatedMoneyText(info.cost) + MoneyTools.GetScaleName(info.cost);
        // SetupUI must run before any click, since ApplyInvestorClubReward reads info.
        buyButton.onClick.AddListener (ApplyInvestorClubReward);
        ButtonsChange();
    }

    public void ApplyInvestorClubReward()
    {
        // The check is repeated so a click does nothing when investors have run short.
        if(GameManager.instance.HasEnoughInvestors(info.cost))
        {
        GameManager.instance.currentInvestors -= new BigNumber.StdBigNumber(info.cost);
        info.state.isUnlocked = true;
        if(info.allBusinesses && !info.speed) 
        {
            GameManager.instance.AllBusinessesProfit(info.revenueMultiplier);
            print("Right!");
        }    
        
        else if(info.allBusinesses && info.speed) 
        {
            GameManager.instance.AllBusinessesSpeed(info.revenueMultiplier);
        }

        else 
        {
            print("Wrong!");
            // Multipliers compound: a business at x2 buying a x3 club reaches x6.
            info.appliesToBusiness.state.currentRevenueMultiplier *= info.revenueMultiplier;
            print("Wrong!");
        }

        // Destroy only takes effect at the end of the frame, so detaching first takes the card out
        // of its layout at once.
        transform.SetParent(null, false);
            // All-business clubs are saved under the game's current industry, single-business
            // clubs under their business's industry.
            if(info.allBusinesses)
            {
                States.SaveInvestorClubState(info.state, info.name, GameManager.industry.ToString());
            }
            else
            {
                States.SaveInvestorClubState(info.state, info.name, info.appliesToBusiness.industry.ToString());
            }
        ButtonsChange();
        Destroy(gameObject);
        }
    }
}
