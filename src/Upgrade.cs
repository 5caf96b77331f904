/*
 * Serializable data for one upgrade: name, player upgrade, sprite, object and level.
 */
using UnityEngine;
using System;

[Serializable]
public class Upgrade{

    public string name;
    public PlayerUpgrade playerUpgrade;
    public Sprite sprite;
    public GameObject upgradeObject;

    public int level;
}
