// The build list and the assets that Resources holds: blank placeholder art and the prefabs the
// scripts load by name.
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene build indices follow the order of AddScene: Splash 0, Main Menu 1, Level Selection 2,
    /// Time Level 3, Free Roam 4, the five ring modes 5 to 9, Pursuit 10, Rings 2 at 11, Time
    /// Attack 2 at 12 and Rings 3 at 13.
    /// </summary>
    public static class Scenes
    {
        static bool registered;

        public static void Register()
        {
            // Without this guard, a second call would append all fourteen scenes again after index
            // 13 and register fresh copies of the assets under the same names.
            if (registered)
                return;
            registered = true;
            foreach (string clip in new[] { "click4", "RingSound", "clock_ticking" })
                Resources.Add(clip, new AudioClip());
            Resources.Add("HDRStudioCubeMap", new Cubemap());
            Resources.Add("loading screen canvas", LoadingScreenCanvas());
            FreeRoamScene.AddPrefabs();
            Host.AddScene("Splash", SplashScene.Build);
            Host.AddScene("Main Menu", MainMenuScene.Build);
            Host.AddScene("Level Selection", LevelSelection);
            Host.AddScene("Time Level", TimeAndPursuit.TimeLevel);
            Host.AddScene("Free Roam", FreeRoamScene.Build);
            // Each mode gets its own builder closure, so indices 5 to 9 build the same ring course
            // with different flags.
            foreach (string mode in new[] { "Rings", "Time Attack", "Speed Trap", "Destruction", "Mirrored" })
                Host.AddScene(mode, RingLevel.Builder(mode));
            Host.AddScene("Pursuit", TimeAndPursuit.Pursuit);
            Host.AddScene("Rings 2", RingLevel.Builder("Rings"));
            Host.AddScene("Time Attack 2", RingLevel.Builder("Time Attack"));
            Host.AddScene("Rings 3", RingLevel.Builder("Rings"));
        }

        /// <summary>
        /// Resources.Add marks this canvas as a prefab, so it gets no messages itself; each scene
        /// that wants a loading screen instantiates a copy of it.
        /// </summary>
        static GameObject LoadingScreenCanvas()
        {
            GameObject canvas = Build.Obj("loading screen canvas");
            LoadingScreen loading = canvas.AddComponent<LoadingScreen>();
            loading.loading = Build.Obj("Loading", canvas);
            loading.slider = Build.Image("Slider", loading.loading);
            return canvas;
        }

        /// <summary>Scene 2: a button per level, each loading it through the loading screen.</summary>
        static void LevelSelection()
        {
            Build.MainCamera();
            // The copy's LoadingScreen has its loading and slider fields pointed at the copy's own
            // children, not at the prefab's.
            GameObject canvas = Object.Instantiate((GameObject)Resources.Load("loading screen canvas"));
            canvas.name = "Level Selection";
            LoadingScreen loading = canvas.GetComponent<LoadingScreen>();
            // Index 3 is Time Level and 5 to 13 are the ring, pursuit and repeated levels; each
            // iteration's own index is captured, so every button loads its own level.
            foreach (int index in new[] { 3, 5, 6, 7, 8, 9, 10, 11, 12, 13 })
                Build.Button("LoadLevel " + index, canvas, () => loading.LoadLevel(index));
        }
    }
}
