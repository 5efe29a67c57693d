// Scene 4, the free-roam map that free mode loads: the car starts at the origin facing +z, among
// pooled areas, breakable walls, moving platforms and walls, falling boxes, force zones and a gift box.
using UnityEngine;
using B = Example.Build;

namespace Example
{
    static class FreeRoamScene
    {
        /// <summary>The prefabs that the pooled areas load by name.</summary>
        public static void AddPrefabs()
        {
            GameObject barrel = B.Obj("Barrel");
            barrel.AddComponent<Rigidbody>();
            barrel.AddComponent<BoxCollider>();
            Resources.Add("Barrel", barrel);
            GameObject sphere = B.Obj("Sphere");
            sphere.AddComponent<Rigidbody>();
            sphere.AddComponent<BoxCollider>();
            Resources.Add("Sphere", sphere);
            Resources.Add("Ramp", B.Obj("Ramp"));

            // A wall of four bricks that the car breaks through.
            GameObject wall = B.Obj("CRACKER");
            BrickBreak wallBreak = wall.AddComponent<BrickBreak>();
            wallBreak.breakableRB = new Rigidbody[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject brick = B.Obj("Brick " + i, wall);
                brick.transform.localPosition = new Vector3(i - 1.5f, 0.5f, 0);
                wallBreak.breakableRB[i] = brick.AddComponent<Rigidbody>();
                wallBreak.breakableRB[i].isKinematic = true;
                brick.AddComponent<BoxCollider>().isTrigger = true;
                brick.AddComponent<BrickBreak>();
            }
            Resources.Add("CRACKER", wall);
        }

        static ParkingData Items(params (string name, Vector3 pos)[] items)
        {
            ParkingData data = ScriptableObject.CreateInstance<ParkingData>();
            foreach ((string name, Vector3 pos) in items)
                data.itemList.Add(new ScriptableItem { objectName = name, pos = pos, scale_ = Vector3.one });
            return data;
        }

        static CreateInstance Area(string name, Vector3 position, PoolPrefabHandler.Objecttype type, ParkingData items)
        {
            GameObject area = B.Obj(name);
            area.transform.position = position;
            PoolPrefabHandler handler = area.AddComponent<PoolPrefabHandler>();
            handler.objectType_ = type;
            handler.iskinematic = handler.isFreezeConstraints = true;
            CreateInstance instance = area.AddComponent<CreateInstance>();
            instance.load_ByName = new[] { "Ramp" };
            instance.itemsList = new[] { items };
            return instance;
        }

        static GameObject Box(string name, Vector3 position, GameObject parent = null, bool trigger = false, float size = 1)
        {
            GameObject box = B.Obj(name, parent);
            box.transform.position = position;
            BoxCollider collider = box.AddComponent<BoxCollider>();
            collider.isTrigger = trigger;
            collider.size = Vector3.one * size;
            return box;
        }

        public static void Build()
        {
            LevelUI.Build();
            GameObject hud = GameObject.Find("HUD");

            // Pooled areas: one near the road ahead, one far off that is in range from the start.
            CreateInstance road = Area("Area Road", new Vector3(0, 0, 150), PoolPrefabHandler.Objecttype.RigidBody,
                Items(("Barrel", new Vector3(0, 0, 140)), ("Sphere", new Vector3(5, 0, 140)),
                    ("CRACKER", new Vector3(0, 0, 110)), ("CRACKER", new Vector3(0, 0, 115)), ("CRACKER", new Vector3(0, 0, 120)), ("CRACKER", new Vector3(0, 0, 125))));
            Area("Area Far", new Vector3(250, 0, 0), PoolPrefabHandler.Objecttype.NonRigidBodyFar, Items(("Sphere", new Vector3(250, 0, 10))));
            B.Button("MoveItemsToFloor 1", hud, () => road.MoveItemsToFloor(1));
            B.Button("MoveItemsToFloor -1", hud, () => road.MoveItemsToFloor(-1));

            // Moving platforms and a wall.
            foreach ((string name, LoopMovement.MovementType type, bool inverse, float x) in new[]
            {
                ("Platform Horizontal", LoopMovement.MovementType.horizontalMovement, false, -30f),
                ("Platform Inverse", LoopMovement.MovementType.horizontalMovement, true, -40f),
                ("Platform Vertical", LoopMovement.MovementType.verticalMovement, false, -50f),
                ("Platform BackForth", LoopMovement.MovementType.backForth, false, -60f),
            })
            {
                LoopMovement platform = Box(name, new Vector3(x, 0, 0), size: 4).AddComponent<LoopMovement>();
                platform.movement_Type = type;
                platform.isInverse = inverse;
            }
            WallsCollide wall = Box("Moving Wall", new Vector3(-80, 0, 0), size: 3).AddComponent<WallsCollide>();
            wall.minlimit = 1;
            wall.maxlimit = 3;
            wall.speed = 2;

            // Falling boxes: copies of a template dropped at random, and boxes that fall after a hit.
            CreateRandomObj dropper = B.Obj("Box Dropper").AddComponent<CreateRandomObj>();
            dropper.Obj_ = Box("Falling Box", new Vector3(-100, 20, 0));
            dropper.Obj_.SetActive(false);
            dropper.pos_ = new[] { new Vector3(-105, 20, -5), new Vector3(-95, 25, 5) };
            dropper.delay_ = 2;
            GameObject boxes = B.Obj("Random Boxes");
            for (int i = 0; i < 18; i++)
                Box("Box " + i, new Vector3(60 + i % 3 * 2, 0.5f, 60 + i / 3 * 2), boxes);
            boxes.AddComponent<RandomLevel>();

            // Force zones: one pushes while the car stays in it, one as the car is lifted into it
            // (its floor is above the road), one as the car is lifted out of it (its top is just
            // above the road).
            AddForce push = Box("Force Zone", new Vector3(0, 0, -40), trigger: true, size: 10).AddComponent<AddForce>();
            push.forceAmout = 100;
            AddForce enter = Box("Enter Zone", new Vector3(0, 6, -80), trigger: true, size: 10).AddComponent<AddForce>();
            enter.forceType_ = AddForce.ForceType.onEnter;
            enter.forceAmout = 100;
            AddForce exit = Box("Exit Zone", new Vector3(0, -4.8f, -120), trigger: true, size: 10).AddComponent<AddForce>();
            exit.forceType_ = AddForce.ForceType.OnExit;
            exit.forceAmout = 100;

            // A gift box.
            RandomboxCollect gift = Box("Gift Box", new Vector3(30, 0, 0), B.Obj("Gift Spot"), trigger: true, size: 2).AddComponent<RandomboxCollect>();
            gift.rewardCash = 5;
            gift.smooth = 90;
        }
    }
}
