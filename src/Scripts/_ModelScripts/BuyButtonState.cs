/*
 * Three states a buy button can take: buy, select or disabled.
 */
using UnityEngine;

public enum BuyButtonState{Buy, Select, Disable};
