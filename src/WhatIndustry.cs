/// <summary>
/// The four industries; a new game starts in Retail (Stores).
/// </summary>
public enum WhatIndustry
{
    Stores,
    Food,
    Sports,
    Services
}
