// Stand-ins for small outside pieces that this game only names: the colour picker's current colour,
// and the sprite packer's sprite record.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    public Color CurrentColor;
}

namespace SimpleSpritePacker
{
    [System.Serializable]
    public class SPSpriteInfo
    {
    }
}
