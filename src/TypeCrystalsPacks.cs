/*
 * Ten constants numbered 0 to 9 with None last, so the default value is StarterPack, not None.
 */
using UnityEngine;

[System.Serializable]
public enum TypeCrystalsPacks { StarterPack, ReinforcementPack, SubscriptionPack, Crystal, SurvivalKit, EnhancementPack, BravePack, EvolvePackRareShip, EvolvePackEpicShip,None}
