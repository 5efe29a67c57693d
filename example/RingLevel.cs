// The ring levels (build index 5 and on): the level's HUD, the LevelManager with the ring and its
// positions, and the destruction and speed-trap counters.
using System;
using UnityEngine;
using B = Example.Build;

namespace Example
{
    static class RingLevel
    {
        public static readonly Vector3[] Course = { new Vector3(0, 0, 0), new Vector3(0, 0, 50), new Vector3(40, 0, 60), new Vector3(40, 0, 120) };

        /// <summary>A builder for a level of this mode: "Rings", "Time Attack", "Speed Trap", "Destruction" or "Mirrored".</summary>
        public static Action Builder(string mode) => () =>
        {
            LevelUI.Build();
            foreach (string counters in new[] { "destruction objects", "speedTrap objects" })
            {
                GameObject parent = B.Obj(counters);
                B.Obj("Label", parent, active: false);
                B.Text("Count", parent).gameObject.SetActive(false);
                B.Text("Target", parent).gameObject.SetActive(false);
            }

            LevelManager level = B.Obj("Level Manager", tag: "LevelManager").AddComponent<LevelManager>();
            level.ring = Ring();
            level.ringPosition = (Vector3[])Course.Clone();
            level.mirrorpoints = mode == "Mirrored";
            level.timeMode = mode == "Time Attack" || mode == "Speed Trap" || mode == "Destruction";
            level.leveltime = 30;
            level.speedTrapMode_ = mode == "Speed Trap";
            level.speedtrap_Target = 100;
            level.destructionMode_ = mode == "Destruction";
            level.destructionAmout = 3;
        };

        /// <summary>The ring: its root turns green through MatrialHandler; child 0 is the trigger, child 1 the destruction parts.</summary>
        static GameObject Ring()
        {
            GameObject ring = Host.MarkPrefab(B.Obj("Ring"));
            ring.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Ring" };
            MatrialHandler materials = ring.AddComponent<MatrialHandler>();
            materials.ringsObjects.Add(ring);
            materials.ringmaterials.Add(new Material { name = "Green" });
            GameObject trigger = B.Obj("Trigger", ring);
            trigger.AddComponent<BoxCollider>().size = new Vector3(6, 6, 6);
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<PickUp>();
            B.Obj("Destruction Parts", ring, active: false);
            return ring;
        }
    }
}
