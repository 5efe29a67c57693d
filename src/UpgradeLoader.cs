using UnityEngine;

/// <summary>
/// Sits on a car and holds its upgrade data and the parts chosen for it.
/// </summary>
public class UpgradeLoader : MonoBehaviour
{
    public CarUpgradeData upgradeData;
    public int frontBumpersIndex;

    void OnEnable()
    {
        // Only the car on show is active, so it is the one the upgrade menu works on.
        upgradeData.currentUpgradeLoader = this;
    }
}
