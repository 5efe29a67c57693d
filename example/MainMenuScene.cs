// Scene 1, "Main Menu".
using UnityEngine;

namespace Example
{
    static class MainMenuScene
    {
        public static void Build()
        {
            Example.Build.MainCamera();
        }
    }
}
