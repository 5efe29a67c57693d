/*
 * Runs a Unity car customisation screen: SetColorUpgrade stores the car's upgrade data and loads
 * its saved body colour into the colour picker. SetColor then previews picker colours on the body
 * material, ApplyColor saves the picked colour, BackButton reverts to the saved one, and
 * ResetColor returns to the default. SelectFrontBumper swaps the fitted front bumper.
 * SetColorUpgrade must run first, because these methods read upgradeData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour {

    /// <summary>
    /// Awake sets this only for the first instance; later instances leave it unchanged.
    /// </summary>
    public static UpgradeManager instance = null;

    public Button leftButton;
    public Button rightButton;

    public ColorPicker colorPicker;

    private Material targetmaterial;

    private CarUpgradeData upgradeData;

    public enum Upgradetypes { frontBumpers,RearBumpers,leftSidePanel,rightSidepanel};

    private Upgradetypes upgradeType;

    private bool canChangeColor=false;

	// Use this for initialization
    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    private void CustomStart () {

	}
	
	void Start () {
    }

    public void SetColorUpgrade(CarUpgradeData data)
    {
        upgradeData = data;
        // Index 1 holds the applied colour and index 0 the default that ResetColor restores.
        colorPicker.CurrentColor = upgradeData.bodyColors[1];
    }

    public void PreviousUpgrade()
    {
    }
    public void NextUpgrade()
    {
    }

    public void SelectUpgrade()
    {
    }

    public void SelectFrontBumper(int index)
    {
        upgradeData.currentUpgradeLoader.frontBumpersIndex = index;
        Debug.Log("Front Bumper Index " + upgradeData.currentUpgradeLoader.frontBumpersIndex);
        // The chosen bumper replaces the fitted one, at its recorded pose under the parent.
        Transform parent = FindObjectOfType<SetUpgradeData>().frontBumpersparent.transform;
        // Destroy is deferred to the end of the frame, so childCount stays the same and every
        // child is reached.
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        GameObject bumper = Instantiate(upgradeData.frontBumpers[upgradeData.currentUpgradeLoader.frontBumpersIndex].customPart, upgradeData.frontBumpers[upgradeData.currentUpgradeLoader.frontBumpersIndex].position, 
            upgradeData.frontBumpers[upgradeData.currentUpgradeLoader.frontBumpersIndex].rotation, parent);
        // Instantiate with a parent treats the pose as world space, so the stored values are set
        // again as the local pose.
        bumper.transform.localPosition = upgradeData.frontBumpers[upgradeData.currentUpgradeLoader.frontBumpersIndex].position;
        bumper.transform.localRotation = upgradeData.frontBumpers[upgradeData.currentUpgradeLoader.frontBumpersIndex].rotation;
    }

    public void SetColor()
    {
        // For specular materials the colour goes to _SpecColor; for all others it goes to _Color.
        if (!upgradeData.isSpecular)
        {
            upgradeData.bodyMaterial.SetColor("_Color", colorPicker.CurrentColor);
        }
        else
        {
            upgradeData.bodyMaterial.SetColor("_SpecColor", colorPicker.CurrentColor);
        }
    }

    public void BackButton()
    {
        if (!upgradeData.isSpecular)
        {
            // Drops the previewed colour and shows the last applied one again.
            upgradeData.bodyMaterial.SetColor("_Color", upgradeData.bodyColors[1]);
        }
        else
        {
            upgradeData.bodyMaterial.SetColor("_SpecColor", upgradeData.bodyColors[1]);
        }
    }

    public void ApplyColor()
    {
        upgradeData.bodyColors[1] = colorPicker.CurrentColor;
    }

    public void ResetColor()
    {
        if (!upgradeData.isSpecular)
        {
            upgradeData.bodyMaterial.SetColor("_Color", upgradeData.bodyColors[0]);
        }
        else
        {
            upgradeData.bodyMaterial.SetColor("_SpecColor", upgradeData.bodyColors[0]);
        }
        // The saved colour also becomes the default, so a later BackButton keeps it.
        upgradeData.bodyColors[1] = upgradeData.bodyColors[0];
    }
}
