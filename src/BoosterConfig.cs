/*
 * Serializable record pairing a booster type with its name, price and four sprites.
 */
using UnityEngine;
using System;

[Serializable]
public class BoosterConfig
{
    public BOOSTER_TYPE type;
    public string name;
    public float price;
    public Sprite spSlotFill;
    public Sprite spSlotEmtry;
    public Sprite spEmtry;
    public Sprite spFill;
}
