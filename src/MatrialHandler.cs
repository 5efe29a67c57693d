using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// change the material one frame after the ring collect and ring properies activation or deactivation
/// </summary>
/// 
public class MatrialHandler : MonoBehaviour {

    public List<Material> ringmaterials;
    public List<GameObject> ringsObjects;

    public void MaterialChanger()
    {
        // Walks ringmaterials, so ringsObjects needs at least as many entries or the index throws.
        for(int i = 0; i < ringmaterials.Count; i++)
        {
            ringsObjects[i].GetComponent<MeshRenderer>().sharedMaterial = ringmaterials[i];
        }
        
    }

}
