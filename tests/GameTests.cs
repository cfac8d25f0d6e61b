using System;
using System.IO;
using System.Linq;
using CapitalistTools;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Scene;

public class GameTests
{
    static string[] Children(Transform container) =>
        Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).gameObject.name).ToArray();

    [Fact]
    public void StartListsTheIndustryAndOpensTheBoxesOnTheirStarts()
    {
        string screen = Start();

        Assert.Contains("GameManager/industryText: Retail", screen);
        Assert.Equal(new[] { "CornerShop", "Boutique" }, Children(Game.ui.unlocksContainer));
        Assert.Equal(new[] { "CornerShopManager", "BoutiqueManager" }, Children(Game.ui.managersContainer));
        Assert.Equal(new[] { "CornerShopUpgrade", "BoutiqueUpgrade" }, Children(Game.ui.upgradesContainer));
        Assert.Equal(3, Game.ui.investorClubContainer.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("1.01a Fix Stores"));

        Restart();
        Assert.False(Game.facebookBox.activeSelf);
        Restart();
        Assert.True(Game.facebookBox.activeSelf);
        Restart();
        Assert.False(Game.rateMeBox.activeSelf);
        Restart();
        Assert.True(Game.rateMeBox.activeSelf);
    }

    [Fact]
    public void EachFrameShowsTheTopBarAndEscapeSavesAndQuits()
    {
        Assert.Contains("GameManager/totalMoneyEarned: $1", Start());
        GameManager.multiplyer = 3;
        GameManager.coins = 7;
        string screen = Run("wait 0");
        Assert.Contains("GameManager/totalMultiplyer: X3", screen);
        Assert.Contains("GameManager/totalCoins: 7", screen);

        GameManager.coins = 9;
        Run("escape");
        Assert.True(Application.quitRequested);
        Restart(false);
        Assert.Equal(9, GameManager.coins);
    }

    [Fact]
    public void BusinessesBuyWithMultiBuyAndPayAtTheEndOfACycle()
    {
        Start();
        Run("CornerShop Buy");
        Assert.Equal(1, Shop.info.state.count);
        Assert.Equal(0, GameManager.money);
        Assert.Same(Game.storesContainer, Shop.transform.parent);

        Run("CornerShop Buy");
        Assert.Equal(1, Shop.info.state.count);

        GameManager.money = 1000;
        Assert.Contains("multibuyText: x10", Run("GameManager MultiBuy"));
        Run("CornerShop Buy");
        Assert.Equal(11, Shop.info.state.count);
        Assert.Equal(1000 - 14, GameManager.money);

        Run("GameManager MultiBuy");
        Run("CornerShop Buy");
        Assert.Equal(11, Shop.info.state.count);

        Run("GameManager MultiBuy");
        Run("CornerShop Buy");
        Assert.True(Shop.info.state.count > 50);
        Assert.False(Shop.buyButton.interactable);

        GameManager.money = 0;
        Run("CornerShop Run");
        Assert.Contains("UIManager/moneyText: $" + Shop.info.state.count, Run("wait 1.1"));
    }

    [Fact]
    public void ManagersRunTheirBusinessAndTheWarningFollowsTheMoney()
    {
        Start();
        Run("CornerShop Buy");
        GameManager.money = 9;
        Run("wait 0");
        Assert.False(Game.managerWarning.activeSelf);
        GameManager.money = 10;
        Run("wait 0");
        Assert.True(Game.managerWarning.activeSelf);

        Run("BoutiqueManager Hire");
        Assert.Equal(10, GameManager.money);
        Run("CornerShopManager Hire");
        Assert.Null(Element<ManagerUIElement>("CornerShopManager"));
        Assert.Single(Game.canAffordMan);
        Assert.True(Shop.info.state.hasManager);

        Run("wait 2.2");
        Assert.True(GameManager.money >= 2);
        Assert.False(Game.managerWarning.activeSelf);

        Restart();
        Assert.True(Shop.info.state.hasManager);
        Assert.Null(Element<ManagerUIElement>("CornerShopManager"));
    }

    [Fact]
    public void UpgradesMultiplyProfitAndStayBought()
    {
        Start();
        Run("CornerShop Buy");
        GameManager.money = 24;
        Run("CornerShopUpgrade Buy");
        Assert.False(Game.upgradeWarning.activeSelf);
        Assert.Equal(1f, Shop.info.state.currentRevenueMultiplier);

        GameManager.money = 25;
        Run("wait 0");
        Assert.True(Game.upgradeWarning.activeSelf);
        Run("CornerShopUpgrade Buy");
        Assert.Equal(0, GameManager.money);
        Assert.Equal(3f, Shop.info.state.currentRevenueMultiplier);
        Assert.Equal(new[] { "BoutiqueUpgrade" }, Children(Game.ui.upgradesContainer));

        Restart();
        Assert.Equal(3f, Shop.info.state.currentRevenueMultiplier);
        Assert.Equal(new[] { "BoutiqueUpgrade" }, Children(Game.ui.upgradesContainer));
    }

    [Fact]
    public void OfflineEarningsAreShownCollectedDoubledOrMultiplied()
    {
        ManagedShop();
        Run("pause");
        NtpResponder.offset = TimeSpan.FromHours(1);
        Assert.Contains("UIManager/startUpScreen opened", Run("resume"));
        long earned = long.Parse(GameManager.newEarnedOffline.ToString());
        Assert.InRange(earned, 3600, 3700);

        // The managed shop may finish a cycle of $1 in the frame after each line.
        GameManager.money = 0;
        Assert.Contains("UIManager/startUpScreen closed", Run("GameManager CloseStartUpScreen"));
        Assert.InRange(long.Parse(GameManager.money.ToString()), earned, earned + 1);

        GameManager.money = 0;
        Run("GameManager DoubleIncome");
        Assert.InRange(long.Parse(GameManager.money.ToString()), 2 * earned, 2 * earned + 1);
        Assert.True(Game.doubleBox.activeSelf);

        Assert.Contains("Not Enough Coins", Run("GameManager x10Income"));
        GameManager.money = 0;
        GameManager.coins = 5;
        Run("GameManager x10Income");
        Assert.InRange(long.Parse(GameManager.money.ToString()), 10 * earned, 10 * earned + 1);
        Assert.Equal(0, GameManager.coins);

        // A skipped ad leaves the next time away counted as before.
        Advertisement.result = ShowResult.Skipped;
        Assert.Contains("Video Skipped", Run("GameManager DoubleIncome"));
        Run("pause");
        NtpResponder.offset = TimeSpan.FromHours(3);
        Assert.Contains("UIManager/startUpScreen opened", Run("resume"));
        Assert.InRange(long.Parse(GameManager.newEarnedOffline.ToString()), 7200, 7300);
    }

    [Fact]
    public void TimeWarpsPayTheManagedBusinesses()
    {
        ManagedShop();
        GameManager.money = 0;
        string screen = Run("GameManager FastFoward 14400");
        Assert.Contains("messageTitle: Future Profit", screen);
        Assert.Contains("$14.40K</color>", screen);
        Assert.True(GameManager.money >= 14400);
    }

    [Fact]
    public void InvestorsComeFromEarningsAndRaiseProfits()
    {
        Start();
        Assert.Contains("GameManager/investorWindow opened", Run("GameManager Reset 1"));
        Run("GameManager Reset 3");
        Assert.Contains("No Investors", Run("GameManager Reset 2"));

        Run("CornerShop Buy");
        Game.totalMoney = Big("1000000000000");
        Game.sessionMoney = Big("1000000000000");
        Assert.Contains("GameManager/waitingInvestment: 5", Run("GameManager Reset 3"));
        GameManager old = Game;
        Run("GameManager Reset 2");
        Assert.NotSame(old, Game);
        Assert.Equal(5, Game.currentInvestors);
        Assert.Equal(1, GameManager.money);
        Assert.False(Shop.info.state.isOwned);

        ManagedShop();
        Game.totalMoney = Big("1000000000000");
        Game.sessionMoney = Big("1000000000000");
        Run("GameManager Reset 3");
        Assert.Contains("Free Investment", Run("GameManager FreeInvestors"));
        Assert.Equal(5, Game.currentInvestors);
        GameManager.money = 0;
        Run("GameManager FastFoward 14400");
        Assert.InRange(long.Parse(GameManager.money.ToString()), 15840, 15841);
    }

    [Fact]
    public void InvestorClubsNeedInvestorsAndStayUnlocked()
    {
        Start();
        InvestorClubUIElement club = Element<InvestorClubUIElement>("CornerShopClub");
        Assert.False(club.buyButton.interactable);
        Run("CornerShopClub ApplyInvestorClubReward");
        Assert.Equal(1f, Shop.info.state.currentRevenueMultiplier);

        Game.currentInvestors = 16;
        Run("CornerShopClub ButtonsChange");
        Assert.True(club.buyButton.interactable);
        club.buyButton.onClick.Invoke();
        Assert.Equal(3f, Shop.info.state.currentRevenueMultiplier);
        Assert.Contains("CornerShop/unlockText: x2 Profit", Run("AllProfitClub ApplyInvestorClubReward"));
        Assert.Equal(6f, Shop.info.state.currentRevenueMultiplier);
        Assert.Contains("CornerShop/unlockText: x2 Speed", Run("AllSpeedClub ApplyInvestorClubReward"));
        Assert.Equal(0.5f, Shop.info.state.revenueProgressBarTime);
        Assert.Equal(0, Game.currentInvestors);
        Assert.Equal(0, Game.ui.investorClubContainer.childCount);

        Restart();
        Assert.Equal(0, Game.ui.investorClubContainer.childCount);
        Assert.Equal(0.5f, Shop.info.state.revenueProgressBarTime);
    }

    [Fact]
    public void CoinShopSellsMultipliersAndItsButtonsFollowTheCoins()
    {
        Start();
        CoinManagement shop = Element<CoinManagement>("CoinManagement");
        GameManager.coins = 20;
        Run("wait 0");
        Assert.True(shop.x2.interactable);
        Assert.False(shop.x5.interactable);

        Run("CoinManagement x1Multiplier");
        Run("CoinManagement x2Multiplier");
        Run("CoinManagement x5Multiplier");
        Assert.Equal(0, GameManager.coins);
        Assert.Equal(4, GameManager.multiplyer);
        Assert.False(shop.x1.interactable);

        GameManager.coins = 90;
        Run("CoinManagement x5Multiplier");
        Run("CoinManagement x10Multiplier");
        Assert.Equal(0, GameManager.coins);
        Assert.Equal(19, GameManager.multiplyer);

        Assert.Contains("CoinManagement/useCoinsPanel opened", Run("CoinManagement Open"));
        Assert.Contains("CoinManagement/useCoinsPanel closed", Run("CoinManagement Close"));
    }

    [Fact]
    public void PurchaseRewardsBoostEveryBusiness()
    {
        Start();
        Run("CornerShop Buy");
        string screen = Run("GameManager PaidBoost");
        Assert.Contains("UIManager/paid2xPanel opened", screen);
        Assert.True(Shop.info.state.PaidBoost);
        Assert.Contains("CornerShop/revenueText: $2", screen);

        Assert.Contains("messageTitle: Profit Boost", Run("GameManager ProfitBoost 3"));
        Assert.Equal(3f, Shop.info.state.currentRevenueMultiplier);
        Assert.Contains("messageTitle: Speed Boost", Run("GameManager SpeedBoost 4"));
        Assert.Equal(0.25f, Shop.info.state.revenueProgressBarTime);

        Restart();
        Assert.True(UIManager.paid2xOn);
        Assert.True(Game.ui.paid2xPanel.activeSelf);
        Assert.True(Shop.info.state.PaidBoost);
    }

    [Fact]
    public void AdBoostDoublesForFourHoursUnlessTheAdIsNotWatched()
    {
        Start();
        string screen = Run("GameManager Timed2xMultiplier");
        Assert.Contains("messageTitle: 2x Multiplier Added", screen);
        Assert.Contains("GameManager/watchTimerText: 03:59:5", screen);
        Assert.True(Shop.boost2x);

        Advertisement.result = ShowResult.Skipped;
        Assert.Contains("messageTitle: Video Skipped", Run("GameManager Timed2xMultiplier"));
        Advertisement.result = ShowResult.Failed;
        Assert.Contains("messageTitle: Video Failed", Run("GameManager Timed2xMultiplier"));
    }

    [Fact]
    public void IndustriesAreBoughtOpenedAndKeepTheirOwnSaves()
    {
        Start();
        string screen = Run("GameManager CheckIndustries");
        Assert.Contains("GameManager/retailBtnText: You Are Here", screen);
        Assert.Contains("GameManager/cateringBtnText: $100T", screen);
        Assert.Equal(Game.btnColors[1], Game.retailBtn.image.color);
        Assert.Contains("Insufficient Funds", Run("GameManager OpenCatering"));
        Assert.Contains("invest into the sports industry", Run("GameManager OpenSports"));

        GameManager.money = Big("100000000000000");
        Assert.Contains("GameManager/industryText: Catering", Run("GameManager OpenCatering"));
        Assert.Equal(1, GameManager.money);
        Run("FoodTruck Buy");

        Assert.Contains("GameManager/industryText: Services", Run("GameManager OpenServices"));
        Assert.Contains("GameManager/industryText: Retail", Run("GameManager OpenRetail"));
        Assert.Equal(0, GameManager.money);
        Assert.Contains("GameManager/cateringBtnText: Go Here", Run("GameManager CheckIndustries"));

        Run("GameManager OpenCatering");
        Assert.True(Element<BusinessUIElement>("FoodTruck").info.state.isOwned);
    }

    [Fact]
    public void RatingAndSharingGiveCoinsOnce()
    {
        Start();
        StringWriter console = new StringWriter();
        TextWriter standard = Console.Out;
        Console.SetOut(console);
        Run("GameManager RateGame");
        Run("GameManager LikeUs");
        Console.SetOut(standard);
        Assert.Contains("Open URL: https://play.google.com/", console.ToString());
        Assert.Contains("Open URL: https://www.facebook.com/", console.ToString());
        Assert.Equal(16, GameManager.coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));

        Game.rateMeBox.SetActive(true);
        Run("GameManager RateRemind");
        Assert.False(Game.rateMeBox.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Waiting"));
        Game.rateMeBox.SetActive(true);
        Run("GameManager NoRate");
        Assert.False(Game.rateMeBox.activeSelf);

        Run("GameManager Share");
        Run("GameManager Share");
        Assert.Equal(21, GameManager.coins);

        Start();
        FB.postId = "1";
        Run("GameManager Share");
        Assert.Equal(11, GameManager.coins);
    }

    [Fact]
    public void SavesRestoreEverythingOnTheNextStart()
    {
        ManagedShop();
        GameManager.money = 25;
        Run("CornerShopUpgrade Buy");
        Game.currentInvestors = 7;
        Run("AllProfitClub ApplyInvestorClubReward");
        GameManager.money = Big("123456");
        GameManager.coins = 42;
        GameManager.multiplyer = 3;
        Game.totalMoney = Big("999999");
        Run("GameManager Save");
        Run("GameManager BusinessSave");

        Restart(false);
        Assert.Equal(Big("123456"), GameManager.money);
        Assert.Equal(42, GameManager.coins);
        Assert.Equal(3, GameManager.multiplyer);
        Assert.Equal(Big("999999"), Game.totalMoney);
        Assert.Equal(2, Game.currentInvestors);
        Assert.True(Shop.info.state.hasManager);
        Assert.Null(Element<ManagerUIElement>("CornerShopManager"));
        Assert.Equal(6f, Shop.info.state.currentRevenueMultiplier);
        Assert.Null(Element<UpgradesUIElement>("CornerShopUpgrade"));
        Assert.Null(Element<InvestorClubUIElement>("AllProfitClub"));

        GameManager.coins = 43;
        Run("GameManager QuickSave");
        Restart(false);
        Assert.Equal(43, GameManager.coins);

        GameManager.coins = 44;
        Run("pause");
        Restart(false);
        Assert.Equal(44, GameManager.coins);
    }

    [Fact]
    public void TutorialStepsThroughItsPanelsAndStaysFinished()
    {
        Start();
        TutorialManager tutorial = Element<TutorialManager>("TutorialManager");
        Assert.True(tutorial.tutorial.activeSelf);
        Assert.True(tutorial.tutorials[0].activeSelf);
        string screen;
        for (int stage = 1; stage < 8; stage++)
        {
            screen = Run("TutorialManager TutorialAdvance");
            Assert.Contains("Tutorial" + stage + " opened", screen);
            Assert.Contains("Tutorial" + (stage - 1) + " closed", screen);
        }
        Assert.Contains("Tutorial7 closed", Run("TutorialManager TutorialAdvance"));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialFinished"));

        Restart();
        Assert.False(Element<TutorialManager>("TutorialManager").tutorial.activeSelf);
    }

    [Fact]
    public void NetworkTimeComesFromTheServerOrTheDeviceClock()
    {
        Start();
        NtpResponder.offset = TimeSpan.FromHours(2);
        Assert.InRange(TimeCheck.GetNetworkTime() - DateTime.UtcNow, TimeSpan.FromMinutes(119), TimeSpan.FromMinutes(121));

        // The device clock in UTC too, whatever the device's time zone.
        TimeCheck.server = "127.0.0.2";
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
        TimeZoneInfo.ClearCachedData();
        Assert.InRange(TimeCheck.GetNetworkTime() - DateTime.UtcNow, TimeSpan.FromSeconds(-5), TimeSpan.FromSeconds(5));
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
        TimeCheck.server = "127.0.0.1";
    }

    [Fact]
    public void MoneyTextUsesScaleNames()
    {
        MoneyTools.LoadScales();
        Assert.Equal("999", MoneyTools.GetFormatedMoneyText(999) + MoneyTools.GetScaleName(999));
        Assert.Equal("1.00K", MoneyTools.GetFormatedMoneyText(1000) + MoneyTools.GetScaleName(1000));
        Assert.Equal("1.00M", MoneyTools.GetFormatedMoneyText(1000000) + MoneyTools.GetScaleName(1000000));
        Assert.Equal("100.00T", MoneyTools.GetFormatedMoneyText(Big("100000000000000")) + MoneyTools.GetScaleName(Big("100000000000000")));
        Assert.Equal("100.00S", MoneyTools.GetFormatedMoneyText(Big("100000000000000000000000")) + MoneyTools.GetScaleName(Big("100000000000000000000000")));
    }
}
