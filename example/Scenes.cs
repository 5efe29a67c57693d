// The build list and the assets that Resources holds: blank placeholder art and the prefabs the
// scripts load by name.
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        static bool registered;

        public static void Register()
        {
            if (registered)
                return;
            registered = true;
            foreach (string clip in new[] { "click4", "RingSound", "clock_ticking" })
                Resources.Add(clip, new AudioClip());
            Resources.Add("HDRStudioCubeMap", new Cubemap());
            Host.AddScene("Splash", SplashScene.Build);
            Host.AddScene("Main Menu", MainMenuScene.Build);
        }
    }
}
