/*
 * Sells multiplier increases for coins. Every frame, Update enables each button only while
 * GameManager.coins reaches its price, and each xN handler checks that price again before taking
 * the coins and adding N to GameManager.multiplyer. Open shows the coin panel and hides getCoins,
 * and Close hides the panel.
 */
using BigNumber;
using UnityEngine;
using UnityEngine.UI;

public class CoinManagement : MonoBehaviour
{
    public Button x1;
    public Button x2;
    public Button x5;
    public Button x10;
    public Button mil;
    public Button quad;

    public GameObject useCoinsPanel;
    public GameObject getCoins;

    private void Update()
    {
        // Prices are x1 7, x2 13, x5 31, x10 59, mil 40 and quad 20; each button is clickable from
        // exactly its price upward.
        if (GameManager.coins < 7) x1.interactable = false;
        else x1.interactable = true;

        if (GameManager.coins < 13) x2.interactable = false;
        else x2.interactable = true;

        if (GameManager.coins < 31) x5.interactable = false;
        else x5.interactable = true;

        if (GameManager.coins < 59) x10.interactable = false;
        else x10.interactable = true;

        if (GameManager.coins < 40) mil.interactable = false;
        else mil.interactable = true;

        if (GameManager.coins < 20) quad.interactable = false;
        else quad.interactable = true;
    }

    public void x1Multiplier()
    {
        // The handler repeats the price check, so no purchase goes through without enough coins,
        // even if a button's state is from the previous frame.
        if (GameManager.coins >= 7)
        {
            GameManager.coins -= 7;
            GameManager.multiplyer += 1;
        }
    }

    public void x2Multiplier()
    {
        if (GameManager.coins >= 13)
        {
            GameManager.coins -= 13;
            GameManager.multiplyer += 2;
        }
    }

    public void x5Multiplier()
    {
        if (GameManager.coins >= 31)
        {
            GameManager.coins -= 31;
            GameManager.multiplyer += 5;
        }
    }

    public void x10Multiplier()
    {
        if (GameManager.coins >= 59)
        {
            GameManager.coins -= 59;
            // 59 coins for +10 comes to 5.9 coins per point, against 7 per point for x1.
            GameManager.multiplyer += 10;
        }
    }

    public void Close()
    {
        useCoinsPanel.SetActive(false);
    }

    public void Open()
    {
        useCoinsPanel.SetActive(true);
        getCoins.SetActive(false);
    }
}
