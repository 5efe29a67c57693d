/*
 * Builds small scenes by hand after Host.Reset and calls level-design helpers directly, without
 * the Play driver. The tests place checkpoints from LevelManager.ringPosition and read them back,
 * record a layout's children into a ParkingData list, and group and rename children by name. They
 * drop children onto the ground by raycast, scale to a roof, and store upgrade-part poses in
 * CarUpgradeData. They also check small vehicle pieces: the static surface table, wheel contact
 * toggling and waypoint gizmos.
 */
using RVP;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level designer's helpers, run through the engine on objects laid out here.</summary>
    public class EditorTests
    {
        /// <summary>
        /// The parent is set before the position, so position is a world position; under a scaled
        /// parent the local one differs, e.g. (1,2,3) under the scale-2 Layout at the origin is
        /// local (0.5,1,1.5).
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, Vector3 position = default)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            go.transform.position = position;
            return go;
        }

        [Fact]
        public void CreateLevelPlacesReadsBackAndClearsCheckpoints()
        {
            Host.Reset();
            GameObject managerObject = Obj("Level Manager");
            managerObject.SetActive(false);
            LevelManager level = managerObject.AddComponent<LevelManager>();
            level.ringPosition = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 5) };
            CreateLevel_ create = Obj("Checkpoints").AddComponent<CreateLevel_>();
            create.levelmanager_ = level;
            // CreateOldPoints makes one child per ring position, so child 1 stands at the second
            // entry, (2,0,5).
            create.CreateOldPoints();
            Transform points = create.transform;
            Assert.Equal(new Vector3(2, 0, 5), points.GetChild(1).position);
            points.GetChild(1).position = new Vector3(7, 0, 7);
            points.GetChild(0).gameObject.AddComponent<Rigidbody>();
            // SetCheckPoints reads the children back, so moving child 1 to (7,0,7) replaces the
            // second ring position; child 0 comes out inactive and is re-enabled before
            // RemoveRigidbody.
            create.SetCheckPoints();
            Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(7, 0, 7) }, level.ringPosition);
            Assert.False(points.GetChild(0).gameObject.activeSelf);

            points.GetChild(0).gameObject.SetActive(true);
            create.RemoveRigidbody();
            Assert.Null(points.GetChild(0).GetComponent<Rigidbody>());
            create.obj_ = Obj("Marker");
            // InitRandomObjs puts a clone of Marker under each checkpoint at its position, and
            // DestroyrandomObj removes those clones again.
            create.InitRandomObjs();
            Assert.Equal("Marker(Clone)", points.GetChild(1).GetChild(0).name);
            Assert.Equal(new Vector3(7, 0, 7), points.GetChild(1).GetChild(0).position);
            create.DestroyrandomObj();
            Assert.Equal(0, points.GetChild(1).childCount);
        }

        [Fact]
        public void CreateLevelNewRecordsGroupsAndRenamesItems()
        {
            Host.Reset();
            GameObject layout = Obj("Layout");
            layout.transform.localScale = new Vector3(2, 2, 2);
            GameObject barrel = Obj("Barrel 1", layout, new Vector3(1, 2, 3));
            barrel.AddComponent<MeshRenderer>();
            // Reparenting under Layout kept the barrel's world size by giving it local scale 0.5;
            // setting 1 makes its world scale 2, which the recorded scale_ expects.
            barrel.transform.localScale = Vector3.one;
            barrel.transform.eulerAngles = new Vector3(0, 90, 0);
            Obj("Barrel Empty", layout).SetActive(true);
            Obj("Lamp", layout).AddComponent<MeshRenderer>();
            CreateLevelNew create = layout.AddComponent<CreateLevelNew>();
            create.parentObj = layout;
            create.item_list = ScriptableObject.CreateInstance<ParkingData>();
            create.SetChildsTransform();
            ScriptableItem first = create.item_list.itemList[0];
            // All three children are recorded, the one without a renderer too, and pos is the
            // world position (1,2,3), not the local (0.5,1,1.5).
            Assert.Equal(3, create.item_list.itemList.Count);
            Assert.True(first.objectName == "Barrel 1" && first.pos == new Vector3(1, 2, 3) && first.scale_ == new Vector3(2, 2, 2));
            Assert.Equal(90, first.rot.y, 3);

            create.itemName = new[] { "Barrel" };
            create.FindItems();
            GameObject group = GameObject.Find("Barrel");
            // The new Barrel object holds one child, though Barrel Empty also begins with Barrel,
            // and carries its own CreateLevelNew sharing item_list.
            Assert.Equal(1, group.transform.childCount);
            CreateLevelNew groupCreate = group.GetComponent<CreateLevelNew>();
            Assert.True(groupCreate.parentObj == group && groupCreate.item == "Barrel" && groupCreate.item_list == create.item_list);

            // With newName unset the child keeps Barrel 1; once newName is Barrel it is renamed to
            // that.
            groupCreate.Renametems();
            Assert.Equal("Barrel 1", group.transform.GetChild(0).name);
            groupCreate.newName = "Barrel";
            groupCreate.Renametems();
            Assert.Equal("Barrel", group.transform.GetChild(0).name);
        }

        [Fact]
        public void RaycastsDropChildrenAndScaleToTheRoof()
        {
            Host.Reset();
            // The ground box spans x and z from -50 to 50, with its top at y 0.
            Obj("Ground", position: new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            ObjectsPosRayCast drop = Obj("Drop").AddComponent<ObjectsPosRayCast>();
            Obj("Tree", drop.gameObject, new Vector3(3, 10, 4));
            Obj("Cloud", drop.gameObject, new Vector3(300, 10, 4));
            // The tree drops onto that top at (3,0,4); the cloud at x 300 lies outside the box,
            // finds nothing and keeps y 10.
            drop.HitRaycast_();
            Assert.Equal(new Vector3(3, 0, 4), drop.transform.GetChild(0).position);
            Assert.Equal(new Vector3(300, 10, 4), drop.transform.GetChild(1).position);

            drop.ChangeScale();
            Assert.Equal(500, drop.transform.localScale.y);
            Obj("Roof", position: new Vector3(0, 12.5f, 0)).AddComponent<BoxCollider>();
            // With nothing overhead the y scale was 500; the roof is a unit box centred at 12.5,
            // so its underside is at 12, the distance up from Drop at the origin.
            drop.ChangeScale();
            Assert.Equal(12, drop.transform.localScale.y, 3);
        }

        [Fact]
        public void SetUpgradeDataStoresEveryPartsPose()
        {
            Host.Reset();
            GameObject car = Obj("Car");
            car.SetActive(false);
            CarUpgradeData data = ScriptableObject.CreateInstance<CarUpgradeData>();
            car.AddComponent<UpgradeLoader>().upgradeData = data;
            SetUpgradeData set = car.AddComponent<SetUpgradeData>();
            set.leftPanelsparent = Obj("Left", car);
            set.rightPanelsparent = Obj("Right", car);
            set.frontBumpersparent = Obj("Front", car, new Vector3(0, 0, 2));
            set.rearBumpersparent = Obj("Rear", car);
            foreach (GameObject parent in new[] { set.leftPanelsparent, set.rightPanelsparent, set.frontBumpersparent })
            {
                Obj("Part A", parent).transform.localPosition = new Vector3(1, 0, 0);
                Obj("Part B", parent).transform.localEulerAngles = new Vector3(0, 90, 0);
            }
            set.GeTUpgradeData();
            Assert.Same(data, set.upgradeData);
            set.SetUpgradesPartsPosition();
            Assert.Equal(2, data.frontBumpers.Length);
            // Poses are stored as local: front part A is kept as (1,0,0), though the Front parent
            // at z 2 puts it at (1,0,2) in the world; Rear has no children, so rearBumbers is
            // empty.
            Assert.Equal(new Vector3(1, 0, 0), data.frontBumpers[0].position);
            Assert.Equal(90, data.rightBumpers[1].rotation.eulerAngles.y, 3);
            Assert.True(data.leftBumpers.Length == 2 && data.rearBumbers.Length == 0);
        }

        [Fact]
        public void VehiclePhysicsPieces()
        {
            Host.Reset();
            GroundSurfaceMaster master = Obj("Surfaces").AddComponent<GroundSurfaceMaster>();
            master.surfaceTypes = new[] { new GroundSurface { name = "Grass" } };
            GroundSurfaceMaster.surfaceTypesStatic = null;
            // After one Host.Frame the static surfaceTypesStatic, cleared just before, holds this
            // master's Grass entry.
            Host.Frame();
            Assert.Equal("Grass", GroundSurfaceMaster.surfaceTypesStatic[0].name);

            var group = new WheelCheckGroup
            {
                wheels = new[] { Obj("Wheel").AddComponent<Wheel>() },
                hoverWheels = new[] { Obj("Hover").AddComponent<HoverWheel>() },
            };
            group.Activate();
            Assert.True(group.wheels[0].getContact && group.hoverWheels[0].getContact);
            group.Deactivate();
            Assert.False(group.wheels[0].getContact || group.hoverWheels[0].getContact);

            VehicleWaypoint a = Obj("A", position: new Vector3(0, 0, 0)).AddComponent<VehicleWaypoint>();
            a.nextPoint = Obj("B", position: new Vector3(0, 0, 20)).AddComponent<VehicleWaypoint>();
            Host.DrawGizmos();
            // Two waypoints give three gizmos in order: a yellow wire sphere of radius 10 for A, a
            // magenta line from A to B, and a wire sphere for B, which has no next point.
            Assert.Equal(3, Gizmos.drawn.Count);
            Assert.Equal((Color.yellow, "WireSphere", 10f), (Gizmos.drawn[0].color, Gizmos.drawn[0].shape, Gizmos.drawn[0].radius));
            Assert.Equal((Color.magenta, "Line"), (Gizmos.drawn[1].color, Gizmos.drawn[1].shape));
            Assert.Equal(new[] { Vector3.zero, new Vector3(0, 0, 20) }, Gizmos.drawn[1].points);
            Assert.Equal("WireSphere", Gizmos.drawn[2].shape);
        }
    }
}
