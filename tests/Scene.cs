using System;
using System.IO;
using System.Linq;
using BigNumber;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts MainScene through the host, as the start command does, on a save folder of its own.
/// </summary>
static class Scene
{
    public static GameManager Game => GameManager.instance;

    public static string Start()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "idle-tests", Guid.NewGuid().ToString());
        NtpResponder.offset = TimeSpan.Zero;
        Advertisement.result = ShowResult.Finished;
        FB.postId = null;
        return Restart(false);
    }

    /// <summary>A new start of the program, after quitting or, without quit, after a crash.</summary>
    public static string Restart(bool quit = true)
    {
        if (quit)
        {
            EngineLoop.Send("OnApplicationQuit");
        }
        GameManager.industry = WhatIndustry.Stores;
        GameManager.newEarnedOffline = 0;
        UIManager.paid2xOn = false;
        return Host.Boot();
    }

    public static string Run(string line) => Host.Run(line);

    public static T Element<T>(string name) where T : Component
    {
        return GameObject.live.FirstOrDefault(g => g.name == name && g.activeInHierarchy)?.GetComponent<T>();
    }

    public static BusinessUIElement Shop => Element<BusinessUIElement>("CornerShop");

    /// <summary>The first shop bought with the starting $1, and its manager hired.</summary>
    public static void ManagedShop()
    {
        Start();
        Run("CornerShop Buy");
        GameManager.money = 10;
        Run("CornerShopManager Hire");
    }

    public static StdBigNumber Big(string digits) => new StdBigNumber(digits);
}
