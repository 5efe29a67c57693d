// Stand-ins for small outside pieces that this game only names: Boo's runtime string addition
// (Boo.Lang is not served by NuGet), the colour picker's current colour, and the sprite packer's
// sprite record.
using UnityEngine;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}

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
