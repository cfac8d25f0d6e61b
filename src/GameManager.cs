/*
 * Runs one industry's session of an idle business game. On scene load it reads that industry's
 * saved money, investors, coins and multiplier, loads the industry's business, manager, upgrade
 * and investor-club assets from Resources, attaches saved state to each and hands them to
 * UIManager. While running, it earns and spends money through AddMoney and LoseMoney, updates
 * timers and affordability warnings every frame, and applies boosts to every BusinessUIElement in
 * businessGOs. State is saved through MenuTools, MoneyTools and TimeTools, keyed by the industry
 * name, on focus loss, quit, industry switch and reset. Switching industry or resetting saves,
 * sets the static industry and reloads MainScene, whose Awake then reads that industry's data
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CapitalistTools;
using UnityEngine.Advertisements;
using BigNumber;
using Facebook.Unity;
using UnityEngine.Purchasing;
using System;
using System.IO;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen industry survives SceneManager.LoadScene. Every load path and save key
    /// in this class is picked from it, and the Open methods set it just before reloading
    /// MainScene.
    /// </summary>
    public static WhatIndustry industry;

    public GameObject scrollTest;

    public RectTransform storesContainer;

    /// <summary>
    /// Assigned in Awake. The Open methods call Save and BusinessSave through it.
    /// </summary>
    public static GameManager instance;
    public UIManager ui;

    /// <summary>
    /// Static running total of offline earnings. BackFromPause zeroes it and NewEarntOffline adds
    /// to it. CloseStartUpScreen, x10Income and DoubleIncomeResult pay it out after multiplying by
    /// multiplyer.
    /// </summary>
    public static StdBigNumber newEarnedOffline;
    /// <summary>
    /// True only while the double-income rewarded ad is up. During that time OnApplicationFocus
    /// skips BackFromPause and Save, so newEarnedOffline is not zeroed before DoubleIncomeResult
    /// pays it out.
    /// </summary>
    bool doubleIncomeCheck;

    //Money
    [Header("Data")]
    public StdBigNumber masterUnlock;
    /// <summary>
    /// Lifetime earnings for this industry. AddMoney and CloseStartUpScreen raise it, but LoseMoney
    /// and Reset leave it as it is.
    /// </summary>
    public StdBigNumber totalMoney;
    /// <summary>
    /// Earnings since the last reset or free investment. Reset and FreeInvestors set it to zero,
    /// and GetInvestors uses the gap between totalMoney and this value to size the waiting
    /// investors.
    /// </summary>
    public StdBigNumber sessionMoney;
    public Text totalMoneyEarned;
    /// <summary>
    /// Collects what AddFastForwardEarnings receives while FastFoward runs, for the message
    /// FastFoward shows.
    /// </summary>
    StdBigNumber fastForwardEarningsTemp;

    [Header("RateMe")]
    public GameObject rateMeBox;
    public GameObject facebookBox;

    //Investors
    [Header("Investor")]
    public StdBigNumber currentInvestors;
    /// <summary>
    /// Investors earned but not yet applied, recomputed by GetInvestors. Reset stage 2 and
    /// FreeInvestors move this amount into currentInvestors.
    /// </summary>
    public StdBigNumber totalNewWaiting;
    public Text currentInvested;
    public Text waitingInvestment;
    public GameObject investorWindow;

    //Lists
    [Header("Lists")]
    public GameObject[] businessGOs;
    /// <summary>
    /// Holds only upgrades not yet unlocked, cheapest first. nextUpgrade indexes the next one
    /// CreateUpgrade will hand to the UI.
    /// </summary>
    public List<Upgrade> upgradesList;
    public int nextUpgrade = 0;
    /// <summary>
    /// Update checks only the first entry of each of these lists to decide whether a bottom-bar
    /// warning shows.
    /// </summary>
    public List<GameObject> canAffordUp;
    public List<GameObject> canAffordMan;

    //Player Money
    [Header("Top Bar")]
    public static StdBigNumber money;
    public Text totalMultiplyer;
    /// <summary>
    /// Every amount passed to AddMoney and AddFastForwardEarnings is scaled by this, and so are the
    /// offline payouts.
    /// </summary>
    public static StdBigNumber multiplyer;
    public Text totalCoins;
    public static StdBigNumber coins;
    public delegate void MoneyChange();
    /// <summary>
    /// Raised by AddMoney, LoseMoney and CallOnMoneyChanged after money changes.
    /// </summary>
    public event MoneyChange onMoneyChanged;

    [Header("Just Below Top Bar")]
    public Text multibuyText;
    /// <summary>
    /// Cycles 0 to 3 in MultiBuy, choosing a per-purchase count of 10, 100, 9999 or 1.
    /// </summary>
    public int multibuyClick = 0;
    public Text watchTimerText;
    /// <summary>
    /// End time of the ad-watched 2x boost. It is read from TimeTools in Start and again after a
    /// finished ad.
    /// </summary>
    DateTime adBoostEnd;
    /// <summary>
    /// Whether the timed boost was running on the previous frame, so Update switches boost2x on
    /// only once, when the boost begins.
    /// </summary>
    bool active;
    public Text industryText;

    [Header("Error Message Box")]
    public GameObject messageBox;
    public Text messageTitle;
    public Text messageText;

    [Header("Doubled Box")]
    public GameObject doubleBox;
    public Text doubleFrom;
    public Text doubleTo;

    [Header("x10 Box")]
    public GameObject x10Box;
    public Text x10From;
    public Text x10To;

    //Buttons
    [Header("Industries")]
    public Button retailBtn;
    public Button cateringBtn;
    public Button sportsBtn;
    public Button servicesBtn;

    public Text retailBtnText;
    public Text cateringBtnText;
    public Text sportsBtnText;
    public Text servicesBtnText;

    /// <summary>
    /// Index 0 colours the other industry buttons, index 1 colours the current industry's button,
    /// and index 2 colours the highlighted amount in the fast-forward message.
    /// </summary>
    public Color[] btnColors;

    [Header("Bottom Bar")]
    public GameObject managerWarning;
    public GameObject upgradeWarning;

    /// <summary>
    /// instance is assigned and the saved totals are loaded before the Load...AndSetupUI calls run.
    /// The final AddMoney(0) adds nothing but refreshes the money text and raises onMoneyChanged.
    /// </summary>
    void Awake()
    {
        //1.01a Fix
        if (industry == WhatIndustry.Stores && PlayerPrefs.GetInt("1.01a Fix Stores") != 1)
        {
            // A one-time step for Stores, Food and Sports, each guarded by its own PlayerPrefs
            // flag. The saved session money is read and written back as the industry's total
            // through MenuTools.SaveMoney, then the flag is set so later loads skip the step.
            StdBigNumber sessionMoney = MenuTools.LoadSessionMoney(industry.ToString());
            MenuTools.SaveMoney(sessionMoney, industry.ToString());

            PlayerPrefs.SetInt("1.01a Fix Stores", 1);
            print("1.01a Fix Applied! (STORES)");
        }
        else if (industry == WhatIndustry.Food && PlayerPrefs.GetInt("1.01a Fix Food") != 1)
        {
            StdBigNumber sessionMoney = MenuTools.LoadSessionMoney(industry.ToString());
            MenuTools.SaveMoney(sessionMoney, industry.ToString());

            PlayerPrefs.SetInt("1.01a Fix Food", 1);
            print("1.01a Fix Applied! (STORES)");
        }
        else if (industry == WhatIndustry.Sports && PlayerPrefs.GetInt("1.01a Fix Sports") != 1)
        {
            StdBigNumber sessionMoney = MenuTools.LoadSessionMoney(industry.ToString());
            MenuTools.SaveMoney(sessionMoney, industry.ToString());

            PlayerPrefs.SetInt("1.01a Fix Sports", 1);
            print("1.01a Fix Applied! (STORES)");
        }


        // When this PlayerPrefs flag is 1, the permanent boost is reapplied to every business and
        // to UIManager. Here businessGOs still holds whatever the Inspector assigned; Start later
        // replaces it with the objects tagged Business.
        if (PlayerPrefs.GetInt("hd75£aa7/dfg") == 1)
        {
            foreach (GameObject business in businessGOs)
            {
                business.GetComponent<BusinessUIElement>().info.state.PaidBoost = true;
            }

            UIManager.paid2xOn = true;
            ui.Paid2xOn();
        }


        //Facebook init
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

        instance = this;

        //Load
        MoneyTools.LoadScales();
        // money comes from MoneyTools, while the other totals come from MenuTools. All are keyed
        // by the industry name except multiplier and coins, which are loaded without one and so
        // are shared by every industry.
        money = MoneyTools.LoadMoney(industry.ToString());
        totalMoney = MenuTools.LoadMoney(industry.ToString());
        sessionMoney = MenuTools.LoadSessionMoney(industry.ToString());
        multiplyer = MenuTools.LoadMultiplyer();
        coins = MenuTools.LoadCoins();
        masterUnlock = MenuTools.LoadMasterUnlock(industry.ToString());
        print(MoneyTools.GetFormatedMoneyText(sessionMoney) + " " + MoneyTools.GetScaleName(sessionMoney));
        currentInvestors = MenuTools.LoadInvested(industry.ToString());

        ui.UpdateMoneyText(MoneyTools.GetFormatedMoneyText(money), MoneyTools.GetScaleName(money));

        //Load Business info
        LoadBusinessInfoAndSetupUI();

        //Load Managers
        LoadManagersAndSetupUI();

        //Load Upgrades
        LoadUpgradesAndSetupUI();

        //Load Investor Clubs
        LoadInvestorClubAndSetupUI();

        //Load offline Money
        AddMoney(0);
    }

    /// <summary>
    /// Loads every BusinessInfo asset in the industry's Resources folder, attaches its saved state
    /// and adds it to the UI. Both sorts run after all items are added, so the UI ends up ordered
    /// by cost whatever order Resources returns.
    /// </summary>
    void LoadBusinessInfoAndSetupUI()
    {
        object[] businessInfos = null;


        if (industry == WhatIndustry.Stores)
        {
            businessInfos = Resources.LoadAll("Businesses/Industry/Stores", typeof(BusinessInfo));
        }
        else if (industry == WhatIndustry.Food)
        {
            businessInfos = Resources.LoadAll("Businesses/Industry/Food", typeof(BusinessInfo));
        }
        else if (industry == WhatIndustry.Sports)
        {
            businessInfos = Resources.LoadAll("Businesses/Industry/Sports", typeof(BusinessInfo));
        }
        else if (industry == WhatIndustry.Services)
        {
            businessInfos = Resources.LoadAll("Businesses/Industry/Services", typeof(BusinessInfo));
        }

        if (businessInfos.Length > 0)
        {
            foreach (var item in businessInfos)
            {
                BusinessInfo info = item as BusinessInfo;
                // The lookup uses the asset name together with the industry, so the asset name is
                // part of the save key.
                info.state = States.LoadBusinessState(info.name, industry.ToString());

                // With no saved state the asset's Reset gives it starting values, which is what
                // happens on a new game or after Reset deletes the saved states.
                if (info.state == null)     //New Game
                {
                    info.Reset();
                }


                ui.AddStoresToUI(info);
            }
        }

        //After loaded
        ui.SortBusinessesByCost();

        ui.SortUnlocksByCost();
    }

    void LoadUpgradesAndSetupUI()
    {
        object[] upgradeInfos = null;

        if (industry == WhatIndustry.Stores)
        {
            upgradeInfos = Resources.LoadAll("Upgrades/Industry/Stores", typeof(Upgrade));
        }
        else if (industry == WhatIndustry.Food)
        {
            upgradeInfos = Resources.LoadAll("Upgrades/Industry/Food", typeof(Upgrade));
        }
        else if (industry == WhatIndustry.Sports)
        {
            upgradeInfos = Resources.LoadAll("Upgrades/Industry/Sports", typeof(Upgrade));
        }
        else if (industry == WhatIndustry.Services)
        {
            upgradeInfos = Resources.LoadAll("Upgrades/Industry/Services", typeof(Upgrade));
        }

        // Same path as businesses, but collected into a list first so the entries can be sorted
        // before their states are attached.
        List<Upgrade> temp = new List<Upgrade>();

        if (upgradeInfos.Length > 0)
        {
            foreach (var item in upgradeInfos)
            {
                temp.Add(item as Upgrade);
            }

            // Cost strings are parsed as StdBigNumber, so they compare numerically rather than as
            // text; for example "900" sorts before "1000".
            temp.Sort(delegate (Upgrade a, Upgrade b)
            {
                //Business's sorted by cost
                StdBigNumber costA = new StdBigNumber(a.cost);
                StdBigNumber costB = new StdBigNumber(b.cost);

                return costA.CompareTo(costB);
            });

            foreach (var item in temp)
            {
                item.state = States.LoadUpgradeState(item.name, industry.ToString());

                // Only upgrades still locked enter upgradesList, so CreateUpgrade starts from the
                // cheapest upgrade not yet bought.
                if (!item.state.isUnlocked)
                {
                    upgradesList.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Hands the next locked upgrade to the UI and advances the cursor. Once the list is used up,
    /// calls do nothing.
    /// </summary>
    public void CreateUpgrade()
    {
        if (nextUpgrade < upgradesList.Count)
        {
            ui.AddUpgradeToUI(upgradesList[nextUpgrade]);
            nextUpgrade++;
        }
    }

    /// <summary>
    /// Follows the same path as the upgrades, sorted by costsToHire, but every manager is added to
    /// the UI whatever its saved state.
    /// </summary>
    void LoadManagersAndSetupUI()
    {
        object[] managerInfos = null;

        if (industry == WhatIndustry.Stores)
        {
            managerInfos = Resources.LoadAll("Managers/Industry/Stores", typeof(Manager));
        }
        else if (industry == WhatIndustry.Food)
        {
            managerInfos = Resources.LoadAll("Managers/Industry/Food", typeof(Manager));
        }
        else if (industry == WhatIndustry.Sports)
        {
            managerInfos = Resources.LoadAll("Managers/Industry/Sports", typeof(Manager));
        }
        else if (industry == WhatIndustry.Services)
        {
            managerInfos = Resources.LoadAll("Managers/Industry/Services", typeof(Manager));
        }

        List<Manager> temp = new List<Manager>();

        if (managerInfos.Length > 0)
        {
            foreach (var item in managerInfos)
            {
                temp.Add(item as Manager);
            }

            temp.Sort(delegate (Manager a, Manager b)
            {
                //Business's sorted by cost
                StdBigNumber costA = new StdBigNumber(a.costsToHire);
                StdBigNumber costB = new StdBigNumber(b.costsToHire);

                return costA.CompareTo(costB);
            });

            foreach (var item in temp)
            {
                item.state = States.LoadManagerState(item.name, industry.ToString());

                ui.AddManagerToUI(item);
            }
        }
    }

    /// <summary>
    /// Investor clubs are sorted by cost and all are added to the UI with their saved state.
    /// </summary>
    void LoadInvestorClubAndSetupUI()
    {
        object[] investorClubInfos = null;


        if (industry == WhatIndustry.Stores)
        {
            investorClubInfos = Resources.LoadAll("InvestorsClub/Industry/Stores", typeof(InvestorClub));
        }
        else if (industry == WhatIndustry.Food)
        {
            investorClubInfos = Resources.LoadAll("InvestorsClub/Industry/Food", typeof(InvestorClub));
        }
        else if (industry == WhatIndustry.Sports)
        {
            investorClubInfos = Resources.LoadAll("InvestorsClub/Industry/Sports", typeof(InvestorClub));
        }
        else if (industry == WhatIndustry.Services)
        {
            investorClubInfos = Resources.LoadAll("InvestorsClub/Industry/Services", typeof(InvestorClub));
        }

        List<InvestorClub> temp = new List<InvestorClub>();

        if (investorClubInfos.Length > 0)
        {
            foreach (var item in investorClubInfos)
            {
                temp.Add(item as InvestorClub);
            }

            temp.Sort(delegate (InvestorClub a, InvestorClub b)
            {
                //Business's sorted by cost
                StdBigNumber costA = new StdBigNumber(a.cost);
                StdBigNumber costB = new StdBigNumber(b.cost);

                return costA.CompareTo(costB);
            });

            foreach (var item in temp)
            {
                item.state = States.LoadInvestorClubState(item.name, industry.ToString());

                ui.AddInvestorClubToUI(item);
            }
        }
    }

    void Start()
    {
        //Rate Me
        int waiting = PlayerPrefs.GetInt("Waiting");
        // The counter cycles 1 to 5 and then wraps to 0. A stored 4 becomes 5 and shows the box if
        // the game has not been rated; a stored 5 becomes 6 and wraps to 0. RateRemind sets it to
        // 0, giving five more starts before the next prompt.
        waiting++;

        if (waiting > 5)
        {
            waiting = 0;
        }

        PlayerPrefs.SetInt("Waiting", waiting);

        if (waiting == 5 && PlayerPrefs.GetInt("Rated") == 0)
        {
            rateMeBox.SetActive(true);
        }

        //Facebook
        int facebookWaiting = PlayerPrefs.GetInt("WaitingToo");
        // Nothing here resets this counter, so the box appears only on the start where it reaches
        // exactly 3.
        facebookWaiting++;

        PlayerPrefs.SetInt("WaitingToo", facebookWaiting);

        if (facebookWaiting == 3)
        {
            facebookBox.SetActive(true);
        }



        // Retail is marked as unlocked on every start.
        MenuTools.SaveIndustry(true, "Stores");

        if (industry == WhatIndustry.Food)
        {
            industryText.text = "Catering";
        }
        else if (industry == WhatIndustry.Sports)
        {
            industryText.text = "Sports";
        }
        else if (industry == WhatIndustry.Stores)
        {
            industryText.text = "Retail";
        }
        else if (industry == WhatIndustry.Services)
        {
            industryText.text = "Services";
        }

        // Replaces the Inspector array with every object tagged Business. The boost, multibuy and
        // save loops act on this set.
        businessGOs = GameObject.FindGameObjectsWithTag("Business");
        adBoostEnd = TimeTools.LoadAdBoostEnd();

        // Shows at most 20 upgrades at the start. With 35 locked upgrades the loop runs 20 times
        // and nextUpgrade ends at 20; with 7 it runs 7 times.
        if (upgradesList.Count < 20)
        {
            for (int i = 0; i < upgradesList.Count; i++)
            {
                CreateUpgrade();
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                CreateUpgrade();
            }
        }


        // Both warnings start hidden. From the next frame, Update sets them from the afford lists.
        managerWarning.SetActive(false);
        upgradeWarning.SetActive(false);
    }

    void Update()
    {
        // Top-bar texts are rewritten every frame. The timed-boost countdown below runs only while
        // the permanent boost is off.
        totalMultiplyer.text = "X" + multiplyer.ToString();
        totalCoins.text = coins.ToString();
        totalMoneyEarned.text = "$" + MoneyTools.GetFormatedMoneyText(totalMoney) + MoneyTools.GetScaleName(totalMoney);

        if (!UIManager.paid2xOn)
        {
            DateTime now = DateTime.Now;

            // The boost counts as expired only when the remaining hours, minutes and seconds are
            // all zero or below. While expired, boost2x is cleared on every business each frame.
            if (adBoostEnd.Subtract(now).Hours <= 0 && adBoostEnd.Subtract(now).Minutes <= 0 && adBoostEnd.Subtract(now).Seconds <= 0)
            {
                watchTimerText.text = "00:00:00";

                foreach (GameObject business in businessGOs)
                {
                    business.GetComponent<BusinessUIElement>().boost2x = false;
                }

                active = false;
            }
            else
            {
                // Remaining time shows as HH:MM:SS; for example, 1 h 5 min 9 s left shows
                // "01:05:09".
                watchTimerText.text = adBoostEnd.Subtract(now).Hours.ToString("00") + ":" + adBoostEnd.Subtract(now).Minutes.ToString("00") + ":" + adBoostEnd.Subtract(now).Seconds.ToString("00");

                // boost2x is set only on the frame the boost starts, which active records.
                if (!active)
                {
                    foreach (GameObject business in businessGOs)
                    {
                        business.GetComponent<BusinessUIElement>().boost2x = true;
                    }
                }

                active = true;

            }
        }

        // The warning tracks whether the first manager in canAffordMan is affordable right now, so
        // it also turns off when money drops below that cost.
        if (canAffordMan.Count > 0)
        {
            if (HasEnoughMoney(canAffordMan[0].GetComponent<ManagerUIElement>().manager.costsToHire))
            {
                managerWarning.SetActive(true);
            }
            else
            {
                managerWarning.SetActive(false);
            }
        }
        else
        {
            managerWarning.SetActive(false);
        }

        // Same rule for upgrades, using the first entry of canAffordUp and its cost.
        if (canAffordUp.Count > 0)
        {
            if (HasEnoughMoney(canAffordUp[0].GetComponent<UpgradesUIElement>().info.cost))
            {
                upgradeWarning.SetActive(true);
            }
            else
            {
                upgradeWarning.SetActive(false);
            }
        }
        else
        {
            upgradeWarning.SetActive(false);
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            worldPosition.z = -2;
        }


        // Quitting leads to OnApplicationQuit, which runs Save.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Static, so it can be called without the instance. The multiplier is applied when the total
    /// is paid out, not here.
    /// </summary>
    public static void NewEarntOffline(StdBigNumber offlineEarnings)
    {
        newEarnedOffline += offlineEarnings;
    }

    /// <summary>
    /// Zeroes the offline total and has each business run CheckEarningsOffline, so totals from an
    /// earlier absence are not carried over.
    /// </summary>
    public void BackFromPause()
    {
        newEarnedOffline = 0;

        foreach (var item in businessGOs)
        {
            item.GetComponent<BusinessUIElement>().CheckEarningsOffline();
        }
    }

    /// <summary>
    /// Pays the offline total once, scaled by multiplyer, straight into money, totalMoney and
    /// sessionMoney. Unlike AddMoney, it neither refreshes the money text nor raises
    /// onMoneyChanged. For example, 500 earned offline at multiplier 3 adds 1500 to each.
    /// </summary>
    public void CloseStartUpScreen()
    {
        money += newEarnedOffline * multiplyer;
        totalMoney += newEarnedOffline * multiplyer;
        sessionMoney += newEarnedOffline * multiplyer;

        ui.CloseStartUpScreen();
    }

    /// <summary>
    /// True when money is greater than or equal to the amount, which is parsed from a decimal
    /// string. An equal balance counts as enough.
    /// </summary>
    public bool HasEnoughMoney(string _money)
    {
        StdBigNumber num = new StdBigNumber(_money);

        if (!money.ISmaller(num))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rule as HasEnoughMoney, applied to currentInvestors.
    /// </summary>
    public bool HasEnoughInvestors(string _investors)
    {
        StdBigNumber num = new StdBigNumber(_investors);

        if (!currentInvestors.ISmaller(num))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only spendable money drops. totalMoney and sessionMoney keep their values, so spending does
    /// not lower the investor count from GetInvestors.
    /// </summary>
    public void LoseMoney(string _amount)
    {
        money -= new StdBigNumber(_amount);

        ui.UpdateMoneyText(MoneyTools.GetFormatedMoneyText(money), MoneyTools.GetScaleName(money));

        if (onMoneyChanged != null)
        {
            onMoneyChanged();
        }
    }

    /// <summary>
    /// The temp total is cleared first, then each owned business runs FastForward for the given
    /// seconds. Only 14400, 86400, 604800 and 1209600 seconds get a message reporting
    /// fastForwardEarningsTemp; any other value produces no message.
    /// </summary>
    public void FastFoward(int seconds)
    {
        fastForwardEarningsTemp = 0;

        foreach (var item in businessGOs)
        {
            if (item.GetComponent<BusinessUIElement>().info.state.isOwned)
            {
                item.GetComponent<BusinessUIElement>().FastForward(seconds);
            }
        }

        if (seconds == 14400)
        {
            MessageBox("Future Profit", "You find that you are 4 hours into the future and have instantly earnt\n" +
            "<color=#" + ColorUtility.ToHtmlStringRGBA(btnColors[2]) + ">$" +
            MoneyTools.GetFormatedMoneyText(fastForwardEarningsTemp) + MoneyTools.GetScaleName(fastForwardEarningsTemp) + "</color>");
        }
        else if (seconds == 86400)
        {
            MessageBox("Future Profit", "You find that you are 24 hours into the future and have instantly earnt\n" +
            "<color=#" + ColorUtility.ToHtmlStringRGBA(btnColors[2]) + ">$" +
            MoneyTools.GetFormatedMoneyText(fastForwardEarningsTemp) + MoneyTools.GetScaleName(fastForwardEarningsTemp) + "</color>");
        }
        else if (seconds == 604800)
        {
            MessageBox("Future Profit", "You find that you are 7 days into the future and have instantly earnt\n" +
            "<color=#" + ColorUtility.ToHtmlStringRGBA(btnColors[2]) + ">$" +
            MoneyTools.GetFormatedMoneyText(fastForwardEarningsTemp) + MoneyTools.GetScaleName(fastForwardEarningsTemp) + "</color>");
        }
        else if (seconds == 1209600)
        {
            MessageBox("Future Profit", "You find that you are 14 days into the future and have instantly earnt\n" +
            "<color=#" + ColorUtility.ToHtmlStringRGBA(btnColors[2]) + ">$" +
            MoneyTools.GetFormatedMoneyText(fastForwardEarningsTemp) + MoneyTools.GetScaleName(fastForwardEarningsTemp) + "</color>");
        }
    }

    public void MultiBuy()
    {
        // Each call moves every business to the next purchase size and updates the label: x1, x10,
        // x100, Max (9999), then back to x1.
        if (multibuyClick == 0)
        {
            foreach (GameObject business in businessGOs)
            {
                business.GetComponent<BusinessUIElement>().multibuy = 10;
            }

            multibuyClick++;
            multibuyText.text = "x10";
        }
        else if (multibuyClick == 1)
        {
            foreach (GameObject business in businessGOs)
            {
                business.GetComponent<BusinessUIElement>().multibuy = 100;
            }

            multibuyClick++;
            multibuyText.text = "x100";
        }
        else if (multibuyClick == 2)
        {
            foreach (GameObject business in businessGOs)
            {
                business.GetComponent<BusinessUIElement>().multibuy = 9999;
            }

            multibuyClick++;
            multibuyText.text = "Max";
        }
        else if (multibuyClick == 3)
        {
            foreach (GameObject business in businessGOs)
            {
                business.GetComponent<BusinessUIElement>().multibuy = 1;
            }

            multibuyClick = 0;
            multibuyText.text = "x1";
        }
    }

    /// <summary>
    /// Applies waiting investors without a reset: they move into currentInvestors and sessionMoney
    /// restarts at zero. With session money at zero, GetInvestors yields no waiting investors until
    /// more is earned.
    /// </summary>
    public void FreeInvestors()
    {
        currentInvestors += totalNewWaiting;
        totalNewWaiting = 0;

        foreach (var item in businessGOs)
        {
            item.GetComponent<BusinessUIElement>().FreeInvestment();
        }

        sessionMoney = 0;

        MessageBox("Free Investment", "Your waiting investors have been activated with out a reset needed");
    }

    /// <summary>
    /// Sets the saved PaidBoost flag on each business state and turns on UIManager.paid2xOn, which
    /// also stops Update from running the timed-boost countdown.
    /// </summary>
    public void PaidBoost()
    {
        foreach (GameObject business in businessGOs)
        {
            business.GetComponent<BusinessUIElement>().info.state.PaidBoost = true;
        }

        UIManager.paid2xOn = true;
        ui.Paid2xOn();

        MessageBox("Permanent Ad Boost", "You have activated your permanent ad boost, no more ad watching");
    }

    /// <summary>
    /// Multiplies each business's revenue multiplier, so boosts stack: two 2x boosts on a
    /// multiplier of 1 give 4.
    /// </summary>
    public void ProfitBoost(float x)
    {
        foreach (var item in businessGOs)
        {
            item.GetComponent<BusinessUIElement>().info.state.currentRevenueMultiplier = item.GetComponent<BusinessUIElement>().info.state.currentRevenueMultiplier * x;
        }

        MessageBox("Profit Boost", "You have improved the profits of your businesses in this industry by " + x + "x");
    }

    /// <summary>
    /// Divides each business's progress-bar time by the factor; for example, 6 seconds with a
    /// factor of 3 becomes 2.
    /// </summary>
    public void SpeedBoost(float time)
    {
        foreach (var item in businessGOs)
        {
            item.GetComponent<BusinessUIElement>().info.state.revenueProgressBarTime = item.GetComponent<BusinessUIElement>().info.state.revenueProgressBarTime / time;
        }

        MessageBox("Speed Boost", "You have improved the times of your businesses in this industry by " + time + "x");
    }

    /// <summary>
    /// Scales the amount by multiplyer; for example, 40 at multiplier 5 adds 200. onMoneyChanged is
    /// raised before totalMoney and sessionMoney are updated, so handlers see the new money but the
    /// previous totals.
    /// </summary>
    public void AddMoney(StdBigNumber _amount)
    {
        money += (_amount * multiplyer);

        ui.UpdateMoneyText(MoneyTools.GetFormatedMoneyText(money), MoneyTools.GetScaleName(money));

        if (onMoneyChanged != null)
        {
            onMoneyChanged();
        }

        totalMoney += (_amount * multiplyer);
        sessionMoney += (_amount * multiplyer);
    }

    /// <summary>
    /// Counts fast-forward earnings for the message only; money itself is not changed here.
    /// </summary>
    public void AddFastForwardEarnings(StdBigNumber _amount)
    {
        fastForwardEarningsTemp += (_amount * multiplyer);
    }

    /// <summary>
    /// Raises onMoneyChanged, then writes totalMoney through MenuTools.
    /// </summary>
    public void CallOnMoneyChanged()
    {
        onMoneyChanged();

        MenuTools.SaveMoney(totalMoney, industry.ToString());
    }

    /// <summary>
    /// Marks the game as rated so Start stops prompting, and grants 15 coins. It opens the store
    /// page only on Android or iOS.
    /// </summary>
    public void RateGame()
    {
        print("Rating");

        PlayerPrefs.SetInt("Rated", 1);
        rateMeBox.SetActive(false);
        coins = coins + 15;


        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.PelnetorGames.BusinessTycoon2");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/business-tycoon-2/id1424689260");
        }
    }

    /// <summary>
    /// Restarting the counter postpones the prompt by five starts.
    /// </summary>
    public void RateRemind()
    {
        PlayerPrefs.SetInt("Waiting", 0);
        rateMeBox.SetActive(false);

    }

    /// <summary>
    /// Sets the same flag as rating, so the prompt does not return, but grants no coins.
    /// </summary>
    public void NoRate()
    {
        PlayerPrefs.SetInt("Rated", 1);
        rateMeBox.SetActive(false);

    }

    public void LikeUs()
    {
        Application.OpenURL("https://www.facebook.com/PelnetorGames/");
    }

    /// <summary>
    /// Only Android and iOS share a link. ShareCallback handles the result.
    /// </summary>
    public void Share()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.PelnetorGames.BusinessTycoon2"), string.Empty, string.Empty, null, ShareCallback);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FB.ShareLink(new Uri("https://itunes.apple.com/us/app/business-tycoon-2/id1424689260"), string.Empty, string.Empty, null, ShareCallback);
        }
    }

    //Investor club additions
    public void AllBusinessesProfit(float multiplier)
    {
        // Works like ProfitBoost but shows no message box. Each business instead shows
        // "x<multiplier> Profit" through its unlock slide-out animation.
        foreach (var item in businessGOs)
        {

            item.GetComponent<BusinessUIElement>().info.state.currentRevenueMultiplier = item.GetComponent<BusinessUIElement>().info.state.currentRevenueMultiplier * multiplier;

            item.GetComponent<BusinessUIElement>().unlockText.text = "x" + multiplier + " Profit";
            item.GetComponent<BusinessUIElement>().unlockSlideOut.Play("UnlockAnimation");
        }
    }

    public void AllBusinessesSpeed(float multiplier)
    {
        // Speed counterpart of AllBusinessesProfit: progress-bar time is divided by the
        // multiplier, with the same slide-out notice.
        foreach (var item in businessGOs)
        {

            item.GetComponent<BusinessUIElement>().info.state.revenueProgressBarTime = item.GetComponent<BusinessUIElement>().info.state.revenueProgressBarTime / multiplier;

            item.GetComponent<BusinessUIElement>().unlockText.text = "x" + multiplier + " Speed";
            item.GetComponent<BusinessUIElement>().unlockSlideOut.Play("UnlockAnimation");
        }
    }

    /// <summary>
    /// Writes the time, money, session money and investors under the industry's name, then total
    /// money, master unlock, coins and multiplier. Business states are not written here;
    /// BusinessSave covers them.
    /// </summary>
    public void Save()
    {
        //Save Times
        if (industry == WhatIndustry.Food)
        {
            TimeTools.SaveTime("Food");

            //Save money
            MoneyTools.SaveMoney(money, "Food");
            MenuTools.SaveSessionMoney(sessionMoney, "Food");
            MenuTools.SaveInvested(currentInvestors, "Food");
        }
        else if (industry == WhatIndustry.Sports)
        {
            TimeTools.SaveTime("Sports");

            //Save money
            MoneyTools.SaveMoney(money, "Sports");
            MenuTools.SaveSessionMoney(sessionMoney, "Sports");
            MenuTools.SaveInvested(currentInvestors, "Sports");
        }
        else if (industry == WhatIndustry.Stores)
        {
            TimeTools.SaveTime("Stores");

            //Save money
            MoneyTools.SaveMoney(money, "Stores");
            MenuTools.SaveSessionMoney(sessionMoney, "Stores");
            MenuTools.SaveInvested(currentInvestors, "Stores");
        }
        else if (industry == WhatIndustry.Services)
        {
            TimeTools.SaveTime("Services");

            //Save money
            MoneyTools.SaveMoney(money, "Services");
            MenuTools.SaveSessionMoney(sessionMoney, "Services");
            MenuTools.SaveInvested(currentInvestors, "Services");
        }

        MenuTools.SaveMoney(totalMoney, industry.ToString());
        MenuTools.SaveMasterUnlock(masterUnlock, industry.ToString());
        MenuTools.SaveCoins(coins);
        MenuTools.SaveMultiplyer(multiplyer);
    }

    /// <summary>
    /// A lighter save used after coin rewards: only money, coins and multiplier are written.
    /// </summary>
    public void QuickSave()
    {
        if (industry == WhatIndustry.Food)
        {
            MoneyTools.SaveMoney(money, "Food");
        }
        else if (industry == WhatIndustry.Sports)
        {
            MoneyTools.SaveMoney(money, "Sports");
        }
        else if (industry == WhatIndustry.Stores)
        {
            MoneyTools.SaveMoney(money, "Stores");
        }
        else if (industry == WhatIndustry.Services)
        {
            MoneyTools.SaveMoney(money, "Services");
        }

        MenuTools.SaveCoins(coins);
        MenuTools.SaveMultiplyer(multiplyer);
    }

    /// <summary>
    /// Has each business write its own state. The Open methods call this together with Save before
    /// switching scene.
    /// </summary>
    public void BusinessSave()
    {
        foreach (var item in businessGOs)
        {
            item.GetComponent<BusinessUIElement>().Save();
        }
    }

    /// <summary>
    /// Waiting investors come from d = 150 × (√totalMoney − √(totalMoney − sessionMoney)) / c. For
    /// example, totalMoney = sessionMoney = 1e16 gives a = 1e8, b = 0 and d ≈ 474.3. Below 1,
    /// nothing is waiting.
    /// </summary>
    public void GetInvestors()
    {
        // Both totals are converted through their string form to double, so the formula works in
        // double precision.
        double totalMoney = double.Parse(this.totalMoney.ToString());
        double sessionMoney = double.Parse(this.sessionMoney.ToString());


        double a = (System.Math.Sqrt(totalMoney));
        double b = (System.Math.Sqrt(totalMoney - sessionMoney));

        double c = 3.16227666e+07;

        //use for single threshold
        double d = (150 * (a - b)) / c;

        if (d < 1)      //Wait until more investors
        {
            if (currentInvestors == 0)
            {
                currentInvested.text = "0";
            }
            else
            {
                currentInvested.text = MoneyTools.GetFormatedMoneyText(currentInvestors) + MoneyTools.GetScaleName(currentInvestors);
            }


            waitingInvestment.text = "0";
            totalNewWaiting = 0;
        }
        else
        {
            // The format has no decimal places, so 474.3 becomes "474" before it is turned back
            // into a StdBigNumber.
            string _investors = d.ToString("#####################################################################################################################################################################################################################################################################################################################################");

            StdBigNumber investment = new StdBigNumber(_investors);
            totalNewWaiting = investment;

            currentInvested.text = MoneyTools.GetFormatedMoneyText(currentInvestors) + MoneyTools.GetScaleName(currentInvestors);
            waitingInvestment.text = MoneyTools.GetFormatedMoneyText(totalNewWaiting) + MoneyTools.GetScaleName(totalNewWaiting);
        }
    }

    /// <summary>
    /// Stage 1 opens the investor window, stage 2 performs the reset, and stage 3 closes the window
    /// and recomputes the waiting investors.
    /// </summary>
    public void Reset(int stage)
    {
        if (stage == 1)
        {
            investorWindow.SetActive(true);
        }

        if (stage == 2)
        {
            // Resets only when at least one investor is waiting.
            if (double.Parse(totalNewWaiting.ToString()) >= 1)
            {
                print("Reset");

                // Each state folder under the industry's persistent-data directory is deleted if
                // present, so the reloaded scene starts those items from fresh values.
                string businessStates = Path.Combine(Application.persistentDataPath + "/" + industry.ToString(), "BusinessStates");
                if (Directory.Exists(businessStates))
                {
                    Directory.Delete(businessStates, true);
                }

                string managerStates = Path.Combine(Application.persistentDataPath + "/" + industry.ToString(), "ManagerStates");
                if (Directory.Exists(managerStates))
                {
                    Directory.Delete(managerStates, true);
                }

                string upgradeStates = Path.Combine(Application.persistentDataPath + "/" + industry.ToString(), "UpgradeStates");
                if (Directory.Exists(upgradeStates))
                {
                    Directory.Delete(upgradeStates, true);
                }

                string investorClubStates = Path.Combine(Application.persistentDataPath + "/" + industry.ToString(), "InvestorClubStates");
                if (Directory.Exists(investorClubStates))
                {
                    Directory.Delete(investorClubStates, true);
                }


                // Waiting investors are added, money returns to 1, and session money and master
                // unlock return to 0, while totalMoney is kept. Save writes these before MainScene
                // reloads and Awake reads them back.
                currentInvestors += totalNewWaiting;

                money = 1;
                sessionMoney = 0;
                masterUnlock = 0;
                Save();
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                print("Not Enough Investors");
                MessageBox("No Investors", "There are currently no investors looking to invest in you\nKeep earning to get them interested!");
            }

        }

        if (stage == 3)
        {
            investorWindow.SetActive(false);
            GetInvestors();
        }
    }

    /// <summary>
    /// Gaining focus recomputes offline earnings and losing it saves. Both are skipped while the
    /// double-income ad is up.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            if (!doubleIncomeCheck)
            {
                BackFromPause();
            }
        }
        else if (!focusStatus)
        {
            if (!doubleIncomeCheck)
            {
                Save();
            }
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// A single shared popup, so each call overwrites the previous title and text.
    /// </summary>
    public void MessageBox(string title, string message)
    {
        messageBox.SetActive(true);

        messageTitle.text = title;
        messageText.text = message;
    }

    /// <summary>
    /// Colours the current industry's button with btnColors[1] and the rest with btnColors[0], and
    /// disables the current one. Each other label reads "Go Here" when that industry's unlock flag
    /// is set, otherwise its price. Retail always reads "Go Here" from elsewhere. Other buttons'
    /// interactable flags are not changed here.
    /// </summary>
    public void CheckIndustries()
    {
        bool food = MenuTools.LoadIndustry("Food");
        bool sports = MenuTools.LoadIndustry("Sports");
        bool services = MenuTools.LoadIndustry("Services");

        if (industry == WhatIndustry.Stores)
        {
            retailBtn.image.color = btnColors[1];
            cateringBtn.image.color = btnColors[0];
            sportsBtn.image.color = btnColors[0];
            servicesBtn.image.color = btnColors[0];

            retailBtn.interactable = false;
            retailBtnText.text = "You Are Here";

            if (food)
            {
                cateringBtnText.text = "Go Here";
            }
            else
            {
                cateringBtnText.text = "$100T";
            }

            if (sports)
            {
                sportsBtnText.text = "Go Here";
            }
            else
            {
                sportsBtnText.text = "$100S";
            }

            if (services)
            {
                servicesBtnText.text = "Go Here";
            }
            else
            {
                servicesBtnText.text = "Free!";
            }

        }
        else if (industry == WhatIndustry.Food)
        {

            retailBtn.image.color = btnColors[0];
            cateringBtn.image.color = btnColors[1];
            sportsBtn.image.color = btnColors[0];
            servicesBtn.image.color = btnColors[0];

            cateringBtn.interactable = false;
            cateringBtnText.text = "You Are Here";

            retailBtnText.text = "Go Here";

            if (sports)
            {
                sportsBtnText.text = "Go Here";
            }
            else
            {
                sportsBtnText.text = "$100S";
            }

            if (services)
            {
                servicesBtnText.text = "Go Here";
            }
            else
            {
                servicesBtnText.text = "Free!";
            }
        }
        else if (industry == WhatIndustry.Sports)
        {
            retailBtn.image.color = btnColors[0];
            cateringBtn.image.color = btnColors[0];
            sportsBtn.image.color = btnColors[1];
            servicesBtn.image.color = btnColors[0];

            sportsBtn.interactable = false;
            sportsBtnText.text = "You Are Here";

            retailBtnText.text = "Go Here";

            if (food)
            {
                cateringBtnText.text = "Go Here";
            }
            else
            {
                cateringBtnText.text = "$100T";
            }

            if (services)
            {
                servicesBtnText.text = "Go Here";
            }
            else
            {
                servicesBtnText.text = "Free!";
            }
        }
        else if (industry == WhatIndustry.Services)
        {
            retailBtn.image.color = btnColors[0];
            cateringBtn.image.color = btnColors[0];
            sportsBtn.image.color = btnColors[0];
            servicesBtn.image.color = btnColors[1];

            servicesBtn.interactable = false;
            servicesBtnText.text = "You Are Here";

            retailBtnText.text = "Go Here";

            if (food)
            {
                cateringBtnText.text = "Go Here";
            }
            else
            {
                cateringBtnText.text = "$100T";
            }

            if (sports)
            {
                sportsBtnText.text = "Go Here";
            }
            else
            {
                sportsBtnText.text = "$100S";
            }

        }
    }

    /// <summary>
    /// Saves, sets the static industry and reloads MainScene, so Awake loads Retail data. Retail
    /// has no unlock check.
    /// </summary>
    public void OpenRetail()
    {
        instance.Save();
        instance.BusinessSave();
        industry = WhatIndustry.Stores;
        SceneManager.LoadScene("MainScene");
    }

    public void OpenCatering()
    {
        // Switches only when the unlock flag is set; otherwise it tries to buy the industry.
        bool food = MenuTools.LoadIndustry("Food");



        if (food)
        {
            print("Clicked");
            instance.Save();
            instance.BusinessSave();
            industry = WhatIndustry.Food;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            BuyCatering();
        }
    }

    /// <summary>
    /// Costs 100000000000000, shown to the player as $100T. The unlock is saved before OpenCatering
    /// runs, so its check passes and the scene switches instead of coming back here.
    /// </summary>
    public void BuyCatering()
    {
        if (HasEnoughMoney("100000000000000"))
        {
            LoseMoney("100000000000000");
            MenuTools.SaveIndustry(true, "Food");
            OpenCatering();
        }
        else
        {
            MessageBox("Insufficient Funds", "You insufficient funds to invest into the catering industry\nSave up $100T before trying again");
        }
    }

    public void OpenSports()
    {
        // Same pattern as OpenCatering, using the Sports unlock flag.
        bool sports = MenuTools.LoadIndustry("Sports");

        if (sports)
        {
            instance.Save();
            instance.BusinessSave();
            industry = WhatIndustry.Sports;
            SceneManager.LoadScene("MainScene");

            
        }
        else
        {
            BuySports();
        }
    }

    /// <summary>
    /// Costs 100000000000000000000000, shown as $100S. As with catering, the unlock is saved before
    /// OpenSports so that call switches scene.
    /// </summary>
    public void BuySports()
    {
        if (HasEnoughMoney("100000000000000000000000"))
        {
            LoseMoney("100000000000000000000000");
            MenuTools.SaveIndustry(true, "Sports");
            OpenSports();
        }
        else
        {
            MessageBox("Insufficient Funds", "You insufficient funds to invest into the sports industry\nSave up $100S before trying again");
        }
    }

    public void OpenServices()
    {
        // Same pattern as OpenCatering, using the Services unlock flag.
        bool services = MenuTools.LoadIndustry("Services");

        if (services)
        {
            instance.Save();
            instance.BusinessSave();
            industry = WhatIndustry.Services;
            SceneManager.LoadScene("MainScene");


        }
        else
        {
            BuyServices();
        }
    }

    /// <summary>
    /// The price is zero, the "Free!" shown in CheckIndustries, so the check passes whenever money
    /// is not below zero. No message is shown otherwise.
    /// </summary>
    public void BuyServices()
    {
        if (HasEnoughMoney("0"))
        {
            LoseMoney("0");
            MenuTools.SaveIndustry(true, "Services");
            OpenServices();
        }
    }

    /// <summary>
    /// Update rewrites managerWarning from canAffordMan every frame, so a value set here lasts only
    /// until the next Update.
    /// </summary>
    public void ManagerWarning(bool _on)
    {
        if (_on)
        {
            print("_on = true");
            managerWarning.SetActive(true);
        }
        else
        {
            print("_on = false");
            managerWarning.SetActive(false);
        }
    }

    /// <summary>
    /// Like ManagerWarning, Update overrides this each frame from canAffordUp.
    /// </summary>
    public void UpgradeWarning(bool _on)
    {
        if (_on)
        {
            upgradeWarning.SetActive(true);
        }
        else
        {
            upgradeWarning.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a Unity Ads rewarded video; the outcome arrives in Timed2xMultiplierResult.
    /// </summary>
    public void Timed2xMultiplier()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = Timed2xMultiplierResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void Timed2xMultiplierResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            // The boost ends four hours from now. The value is saved and read back, and Update
            // starts the countdown and boost2x on the next frame unless the permanent boost is on.
            TimeTools.SaveAdBoostEnd(DateTime.Now.AddHours(4));

            adBoostEnd = TimeTools.LoadAdBoostEnd();

            MessageBox("2x Multiplier Added", "Whoo hoo!\nYou have received your reward!\nTake advantage of it right now!");

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            MessageBox("Video Skipped", "We have detected that the video ad has been skipped, please watch it in full to receive your reward");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            MessageBox("Video Failed", "Unfortunately we are unable to provide a video ad at this moment in time, please try again");

        }
    }

    /// <summary>
    /// Costs 5 coins. AddMoney applies multiplyer again, so offline earnings of 300 at multiplier 2
    /// pay 6000 and the box reads $600 to $6000. It calls ui.CloseStartUpScreen directly rather
    /// than this class's CloseStartUpScreen, which is where the 1x payout is added.
    /// </summary>
    public void x10Income()
    {
        if (coins >= 5)
        {
            AddMoney(newEarnedOffline * 10);
            ui.CloseStartUpScreen();

            x10Box.SetActive(true);
            x10From.text = "$" + MoneyTools.GetFormatedMoneyText(newEarnedOffline * multiplyer) + MoneyTools.GetScaleName(newEarnedOffline * multiplyer);
            x10To.text = "$" + MoneyTools.GetFormatedMoneyText((newEarnedOffline * multiplyer) * 10) + MoneyTools.GetScaleName((newEarnedOffline * multiplyer) * 10);

            // Coins are taken only after payment, and QuickSave then persists both money and
            // coins.
            coins = coins - 5;

            QuickSave();
        }
        else
        {
            MessageBox("Not Enough Coins", "Looks like you don't have enough coins to activate the 10x offline profits!");
        }

    }

    /// <summary>
    /// doubleIncomeCheck is set before the ad shows, so the focus changes the ad causes neither
    /// save nor zero the offline total.
    /// </summary>
    public void DoubleIncome()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = DoubleIncomeResult;

        doubleIncomeCheck = true;
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Finished pays twice the offline total, scaled by multiplyer; for example, 300 at multiplier
    /// 2 adds 1200. Every outcome clears doubleIncomeCheck so focus handling resumes.
    /// </summary>
    void DoubleIncomeResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            AddMoney(newEarnedOffline * 2);
            ui.CloseStartUpScreen();
            doubleIncomeCheck = false;

            doubleBox.SetActive(true);
            doubleFrom.text = "$" + MoneyTools.GetFormatedMoneyText(newEarnedOffline * multiplyer) + MoneyTools.GetScaleName(newEarnedOffline * multiplyer);
            doubleTo.text = "$" + MoneyTools.GetFormatedMoneyText((newEarnedOffline * multiplyer) * 2) + MoneyTools.GetScaleName((newEarnedOffline * multiplyer) * 2);

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            doubleIncomeCheck = false;
            MessageBox("Video Skipped", "We have detected that the video ad has been skipped, please watch it in full to receive your reward");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            doubleIncomeCheck = false;
            MessageBox("Video Failed", "Unfortunately we are unable to provide a video ad at this moment in time, please try again");
            
        }
    }

    /// <summary>
    /// Called by FB.Init in Awake once the SDK has tried to start.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// A timeScale of 0 stops scaled game time while the Facebook overlay hides the game, and 1
    /// restores it.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Rewards sharing at most once, tracked by a PlayerPrefs flag: 10 coins when a post id comes
    /// back, 5 when the share succeeds without one, and nothing on cancel or error. QuickSave
    /// persists the coins before the flag is set.
    /// </summary>
    void ShareCallback(IShareResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);

            

            if (PlayerPrefs.GetInt("jds8a2d") == 0)
            {
                print("Test");
                coins = coins + 10;
                QuickSave();
                PlayerPrefs.SetInt("jds8a2d", 1);
            }

            print("Test2 - " + PlayerPrefs.GetInt("jds8a2d"));
        }
        else
        {
            Debug.Log("ShareLink success!");

            // In some cases (e.g. the app has no permissions to check if the activity succeeded or if iOS Social Graph is used)
            // postId might be not available even if the user shared the content.
            // You can use this callback just to notify the user that sharing succedeed.
            if (PlayerPrefs.GetInt("jds8a2d") == 0)
            {
                print("Test");
                coins = coins + 5;
                QuickSave();
                PlayerPrefs.SetInt("jds8a2d", 1);
            }

            print("Test2 - " + PlayerPrefs.GetInt("jds8a2d"));
        }
    }
}
