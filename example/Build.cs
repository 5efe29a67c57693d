// Helpers that lay out a scene's objects in code, as a scene file would hold them, with blank
// placeholder art.
using System.Collections.Generic;
using RVP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Every helper builds on Obj, so each new object gets its tag, parent and active state in the
    /// same way. The helpers return the component or object that the caller goes on to wire up.
    /// </summary>
    static class Build
    {
        /// <summary>
        /// Sprites are keyed by name and kept for as long as the static class lives, so every call
        /// with the same name returns the same Sprite instance.
        /// </summary>
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// A null tag keeps the default tag, and a null parent leaves the object at the scene root.
        /// The parent is assigned through transform.parent, which keeps the world position.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (tag != null)
                go.tag = tag;
            if (parent != null)
                go.transform.parent = parent.transform;
            // Active state is set last. An object made with active false is already inactive when
            // the caller adds components to it.
            go.SetActive(active);
            return go;
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            Text t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, GameObject parent, bool active = true) => Obj(name, parent, active: active).AddComponent<Image>();

        /// <summary>A button named after the handler its onClick calls.</summary>
        public static Button Button(string name, GameObject parent, UnityAction onClick, bool active = true)
        {
            // The Image goes on before the Button, so the button's object carries a graphic.
            GameObject go = Obj(name, parent, active: active);
            go.AddComponent<Image>();
            Button b = go.AddComponent<Button>();
            // The handler is added at runtime through AddListener. Callers can add more handlers
            // to the returned Button, and those run after this one.
            b.onClick.AddListener(onClick);
            return b;
        }

        public static GameObject MainCamera(string name = "Main Camera")
        {
            // Unity's Camera.main looks objects up by the "MainCamera" tag.
            GameObject go = Obj(name, tag: "MainCamera");
            go.AddComponent<Camera>();
            go.AddComponent<AudioListener>();
            return go;
        }

        /// <summary>The object tagged "admob" with the ad network's handler.</summary>
        public static GameObject Ads(bool active = true)
        {
            GameObject go = Obj("Ads", tag: "admob", active: active);
            go.AddComponent<adshandler>();
            return go;
        }

        /// <summary>The achievement rows "0", "1" and "2" under their manager; the pause panel's rows have no buttons.</summary>
        public static void AchievementRows(AchievementManager manager, bool pausePanel)
        {
            manager.pausePanel = pausePanel;
            for (int i = 0; i < 3; i++)
            {
                // slot copies i so that each skip lambda keeps its own row index. The for variable
                // is a single variable shared by all iterations, so capturing it would give every
                // row 3.
                int slot = i;
                GameObject rowObject = Obj(i.ToString(), manager.gameObject);
                AchievementData row = rowObject.AddComponent<AchievementData>();
                row.pausePanel = pausePanel;
                row.Title = Text("Title", rowObject);
                row.Reward = Text("Reward", rowObject);
                // The Complete image starts inactive, while the Collect image starts active.
                row.completeImage = Image("Complete", rowObject, false);
                row.collectImg = Image("Collect Image", rowObject);
                // Pause-panel rows stop here, so their collectBtn and skipBtn stay unset.
                if (pausePanel)
                    continue;
                row.collectBtn = Button("collectbtn_", rowObject, row.collectbtn_);
                row.skipBtn = Button("SkipObject " + i, rowObject, () => manager.SkipObject(slot));
                // The skip button runs SkipObject for its row first, then opens the skip popup.
                row.skipBtn.onClick.AddListener(() => manager.SkipPopUP(true));
            }
        }

        /// <summary>A blank placeholder sprite, one per name.</summary>
        public static Sprite Sprite(string name)
        {
            // The placeholder is created only on the first request for a name. Later calls return
            // the cached instance.
            if (!sprites.ContainsKey(name))
                sprites[name] = new Sprite { name = name };
            return sprites[name];
        }
    }
}
