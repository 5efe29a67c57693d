/*
 * Plays the level scenes through the Play helpers and checks timed levels, pursuing police cars,
 * area item pools, moving platforms and walls, force zones and the gift box. Level starts each
 * scene in career mode for a returning player and plays one frame, and FreeRoam loads scene 4 the
 * same way but switches to Free mode. Clones finds spawned copies among the host's root objects by
 * their (Clone) suffix. The car is moved with drive commands to given coordinates, and wait
 * commands advance game time, so the positions and timings in the assertions follow from those
 * steps.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class OpenLevelTests
    {
        /// <summary>
        /// Mode Free is written inside Level's callback, which runs after Level has set Career, so
        /// Free is the value the scene reads.
        /// </summary>
        static Player FreeRoam() => Level(4, () => PlayerPrefs.SetString("Mode", "Free"));

        static GameObject[] Clones(string name) => Host.Roots.Where(go => go.name == name + "(Clone)").ToArray();

        [Fact]
        public void TimeLevelWaitsForTheStartThenCountsDownAndPaysOnce()
        {
            var player = Level(3);
            Assert.Equal(new Vector3(10, 0, 20), Car.transform.position);
            Assert.Equal(new Vector3(1, 0, 0), Car.transform.forward);
            // After two seconds the welcome popup has paused time, and the level clock still reads
            // its full 60.
            player.Do("wait 2");
            Assert.True(Time.timeScale == 0 && Active("Welcome PopUp") && Get<timeLevel>("Time Level").levelTime == 60);
            player.Do("click isLevelStarted True");
            Assert.True(Time.timeScale == 1 && !Active("Welcome PopUp") && Active("Time Counter"));
            // 51 seconds after starting, 9 remain. Below ten the text is two digits and red, and
            // the level's audio source plays.
            player.Do("wait 51");
            Assert.Equal("09", Get<Text>("Time Text").text);
            Assert.Equal(Color.red, Get<Text>("Time Text").color);
            Assert.True(Get<AudioSource>("Time Level").isPlaying);
            // At zero the home popup shows and the sound stops. One second later 5000 coins have
            // been paid.
            player.Do("wait 9");
            Assert.True(Active("Home PopUp") && !Get<AudioSource>("Time Level").isPlaying);
            player.Do("wait 1");
            Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
        }

        [Fact]
        public void PursuitCarsChaseThePlayersCar()
        {
            var player = Level(10);
            var police = GameObject.Find("Police Car(Clone)");
            float start = Vector3.Distance(police.transform.position, Car.transform.position);
            // Within a second of the car moving, the police close in by more than 10 units, and by
            // four seconds they sit exactly on the car's position.
            player.Do("drive 0 0 10");
            player.Do("wait 1");
            Assert.True(Vector3.Distance(police.transform.position, Car.transform.position) < start - 10);
            player.Do("wait 3");
            Assert.Equal(Car.transform.position, police.transform.position);
        }

        [Fact]
        public void AreasSpawnTheirItemsWithinTheirRadiusAndFreeThemOutside()
        {
            var player = FreeRoam();
            // After 0.3 s, Area Far holds one sphere clone frozen in x, z and rotation, while Area
            // Road has spawned nothing because the car is out of its radius.
            player.Do("wait 0.3");
            Assert.Equal(1, GameObject.Find("Area Far").transform.childCount);
            Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation,
                Clones("Sphere")[0].GetComponent<Rigidbody>().constraints);
            Assert.Equal(0, GameObject.Find("Area Road").transform.childCount);

            // At z 60 the road area loads six items. The first is a barrel at z 140, held
            // kinematic.
            player.Do("drive 0 0 60");
            player.Do("wait 0.3");
            var road = Get<CreateInstance>("Area Road");
            Assert.Equal(6, road.items_loaded.Count);
            GameObject barrel = road.items_loaded[0];
            Assert.Equal(new Vector3(0, 0, 140), barrel.transform.position);
            Assert.True(barrel.GetComponent<Rigidbody>().isKinematic);
            // MoveItemsToFloor with 1 lifts the barrel to a y of 6.5992, and with -1 returns it to
            // 0.
            player.Do("click MoveItemsToFloor 1");
            Assert.Equal(6.5992f, barrel.transform.position.y, 3);
            player.Do("click MoveItemsToFloor -1");
            Assert.Equal(0, barrel.transform.position.y, 3);

            // Back at the origin, out of range, the area frees its items: the list is empty, the
            // barrel is inactive and no longer kinematic, and the area has no children.
            player.Do("drive 0 0 0");
            player.Do("wait 0.3");
            Assert.Empty(road.items_loaded);
            Assert.False(barrel.activeSelf || barrel.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(0, GameObject.Find("Area Road").transform.childCount);

            // Switched off in range, the area frees what it holds all the same.
            player.Do("drive 0 0 60");
            player.Do("wait 0.3");
            road.gameObject.SetActive(false);
            player.Do("wait 0.3");
            Assert.True(road.items_loaded.Count == 0 && road.transform.childCount == 0);
        }

        [Fact]
        public void FourWallHitsReleaseTheAreaAndWallsAreRebuiltWhenReused()
        {
            var player = FreeRoam();
            player.Do("drive 0 0 60");
            player.Do("wait 0.3");
            var road = Get<CreateInstance>("Area Road");
            // Item 2 of the road area is the wall. Its first brick's local position is recorded so
            // the rebuild can be checked later.
            GameObject wall = road.items_loaded[2];
            Vector3 brickPose = wall.transform.GetChild(0).localPosition;
            // Driving into the wall at z 112 counts one hit and makes its bricks non-kinematic,
            // solid colliders. The barrel at index 0 stays kinematic until the car reaches z 130.
            player.Do("drive 0 0 112");
            Assert.Equal(1, Get<PoolPrefabHandler>("Area Road").crackerCollisionCount_);
            Rigidbody brick = wall.GetComponent<BrickBreak>().breakableRB[0];
            Assert.False(brick.isKinematic || brick.GetComponent<BoxCollider>().isTrigger);
            Assert.True(road.items_loaded[0].GetComponent<Rigidbody>().isKinematic);
            player.Do("drive 0 0 130");
            Assert.False(road.items_loaded[0].GetComponent<Rigidbody>().isKinematic);
            // At z 130 the barrel is released and item 1 loses all its constraints.
            Assert.Equal(RigidbodyConstraints.None, road.items_loaded[1].GetComponent<Rigidbody>().constraints);

            // A brick is pushed out of place, then the area is left and re-entered. The same
            // pooled wall must come back with the brick kinematic, a trigger and at its recorded
            // position, and the next crash counts one hit again.
            brick.transform.localPosition = new Vector3(9, 9, 9);
            player.Do("drive 0 0 0");
            player.Do("wait 0.3");
            player.Do("drive 0 0 60");
            player.Do("wait 0.3");
            Assert.Same(wall, road.items_loaded[2]);
            Assert.True(brick.isKinematic && brick.GetComponent<BoxCollider>().isTrigger);
            Assert.Equal(brickPose, brick.transform.localPosition);
            player.Do("drive 0 0 112");
            Assert.Equal(1, Get<PoolPrefabHandler>("Area Road").crackerCollisionCount_);
            Assert.False(brick.isKinematic);
        }

        [Fact]
        public void PlatformsWallsAndBoxesMove()
        {
            var player = FreeRoam();
            // At 0.9 s the horizontal platform is still at its base x of -30.
            player.Do("wait 0.9");
            Assert.Equal(-30, GameObject.Find("Platform Horizontal").transform.position.x);
            player.Do("wait 0.6");
            // From then on each platform follows 1.5·sin(2t) along its axis; the inverse one flips
            // the sign around its base of -40.
            float wave = 1.5f * Mathf.Sin(Time.time * 2);
            Assert.Equal(-30 + wave, GameObject.Find("Platform Horizontal").transform.position.x, 3);
            Assert.Equal(-40 - wave, GameObject.Find("Platform Inverse").transform.position.x, 3);
            Assert.Equal(wave, GameObject.Find("Platform Vertical").transform.position.y, 3);
            Assert.Equal(wave, GameObject.Find("Platform BackForth").transform.position.z, 3);

            Transform wall = GameObject.Find("Moving Wall").transform;
            // The wall's z follows 2·(t − 1). After two more seconds it is near 4, and one second
            // later it has moved back by more than 0.5.
            Assert.Equal(2 * (Time.time - 1), wall.position.z, 1);
            player.Do("wait 2");
            float turn = wall.position.z;
            Assert.Equal(4, turn, 0);
            player.Do("wait 1");
            Assert.True(wall.position.z < turn - 0.5f);

            // Two falling boxes have been spawned by now, and the second is active within x
            // -105..-95 and y 20..25.
            GameObject[] dropped = Clones("Falling Box");
            Assert.Equal(2, dropped.Length);
            Vector3 p = dropped[1].transform.position;
            Assert.True(dropped[1].activeSelf && p.x >= -105 && p.x <= -95 && p.y >= 20 && p.y <= 25, p.ToString());

            // There are between 12 and 17 random boxes, each carrying DelayedMoveBox. With the car
            // stopped 2 units short of the first box, that box has no Rigidbody at 2.9 s and has
            // one by 3.1 s.
            Collider[] boxes = GameObject.Find("Random Boxes").GetComponentsInChildren<Collider>();
            Assert.InRange(boxes.Length, 12, 17);
            Assert.All(boxes, b => Assert.NotNull(b.GetComponent<DelayedMoveBox>()));
            Transform first = boxes[0].transform;
            player.Do("drive " + first.position.x + " 0.5 " + (first.position.z - 2));
            Car.GetComponent<Rigidbody>().velocity = Vector3.zero;
            player.Do("wait 2.9");
            Assert.Null(first.GetComponent<Rigidbody>());
            player.Do("wait 0.2");
            Assert.NotNull(first.GetComponent<Rigidbody>());
        }

        [Fact]
        public void ForceZonesPushACarThatStaysEntersOrLeaves()
        {
            var player = FreeRoam();
            // At z -40 the zone pushes the car upward within 0.1 s, while a barrel placed beside
            // it keeps zero velocity.
            player.Do("drive 0 0 -40");
            var barrel = Object.Instantiate((GameObject)Resources.Load("Barrel"), new Vector3(3, 0, -40), Quaternion.identity);
            player.Do("wait 0.1");
            Assert.True(Car.GetComponent<Rigidbody>().velocity.y > 0);
            Assert.Equal(Vector3.zero, barrel.GetComponent<Rigidbody>().velocity);

            // Resetpos lifts the car into the onEnter zone, then out of the OnExit zone.
            foreach (string zone in new[] { "-80", "-120" })
            {
                player.Do("drive 0 0 " + zone);
                player.Do("click Resetpos");
                player.Do("wait 0.1");
                Assert.True(Car.GetComponent<Rigidbody>().velocity.y > 0, zone);
            }
        }

        [Fact]
        public void GiftBoxSpinsAndPaysOnceIntoAHudWithNoSkipOrTimer()
        {
            var player = FreeRoam();
            // Free roam hides the skip popup and the level timer.
            Assert.False(Active("SkipPopUp") || Active("Level Timer"));
            Transform box = GameObject.Find("Gift Box").transform;
            player.Do("wait 1");
            // The gift box spins 90 degrees per second about z.
            Assert.Equal(90 * Time.time, box.eulerAngles.z, 0);
            // Driving through the gift spot pays 5 gems once, stores the collected flag under the
            // spot's name, updates the HUD gem text and removes the box.
            player.Do("drive 30 0 0");
            player.Do("drive 30 0 5");
            Assert.Equal(5, PlayerPrefs.GetInt("Gems"));
            Assert.Equal(1, PlayerPrefs.GetInt("IsGiftCollectedGift Spot"));
            Assert.Equal("5", Get<CanvasManager_>("Canvas").gemText.text);
            Assert.Null(GameObject.Find("Gift Box"));
        }
    }
}
