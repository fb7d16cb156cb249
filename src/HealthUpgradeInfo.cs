/*
 * Plain data holder, not a component, carrying one level number.
 */
using UnityEngine;

public class HealthUpgradeInfo {
    public int levelUnlocked;
}
