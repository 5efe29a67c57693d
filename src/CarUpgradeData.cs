using UnityEngine;

/// <summary>
/// One car's upgrades: the parts that can be fitted to each slot, and its body colours.
/// </summary>
public class CarUpgradeData : ScriptableObject
{
    /// <summary>
    /// A part for one slot: its pose under the slot's parent, and the part to place.
    /// </summary>
    [System.Serializable]
    public struct CustomizablePart
    {
        public Vector3 position;
        public Quaternion rotation;
        public GameObject customPart;
    }

    public CustomizablePart[] leftBumpers;
    public CustomizablePart[] rightBumpers;
    public CustomizablePart[] frontBumpers;
    public CustomizablePart[] rearBumbers;

    // Slot 0 holds the original colour and slot 1 the applied one.
    public Color[] bodyColors;
    public bool isSpecular;
    public Material bodyMaterial;

    // The loader of the car on show, whose choices the upgrade menu changes.
    public UpgradeLoader currentUpgradeLoader;
}
