using UnityEngine;

/// <summary>
/// A business's data: one unit costs costToOwn x costGrowth^count and earns revenue every
/// revenueTime seconds.
/// </summary>
public class BusinessInfo : ScriptableObject
{
    public WhatIndustry industry;
    public Sprite icon;
    public string costToOwn;
    public float costGrowth;
    public string revenue;
    public float revenueTime;
    public BusinessState state;

    public void Reset()
    {
        state = new BusinessState();
        state.revenueProgressBarTime = revenueTime;
    }
}
