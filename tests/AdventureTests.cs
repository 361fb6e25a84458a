/*
 * Runs xUnit tests that play two levels of the game through the Game harness and check what a
 * player would see. Each test builds a level with Level, which starts the scene, applies any
 * PlayerPrefs setup, narrows GameController's lanes to the named strips and may stop the deadline.
 * The test then drives play with Game.Run commands (press, wait, tap, key) and checks scene
 * objects, UI text, PlayerPrefs and Time.timeScale. Taps come from world points projected through
 * Camera.main, so they depend on the camera's pose at that moment. The static lanes field shares
 * the unfiltered lane list from the latest Level call with the Lane and Car helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdventureTests
    {
        /// <summary>
        /// A level whose random strips are only those named (plain land by default), so a walk goes
        /// where it is sent; the deadline stays put unless asked for.
        /// </summary>
        static Game Level(string scene, Action setup = null, bool deadLine = false, params string[] strips)
        {
            // The check is on strips.Length, so calling with no strip names falls back to the
            // three land strips, while an explicit null array would throw here.
            if (strips.Length == 0) strips = new[] { "SoilStrip", "BrickStrip", "GrassStrip" };
            Game game = new Game("Example");
            // The setup action comes first and the lane-narrowing action second; the second reads
            // GameController.my, so it can only work once the scene's controller exists.
            game.Start(scene, setup ?? (() => { }), () =>
            {
                // The full list is saved before filtering, so Lane can still fetch prefabs such as
                // CarRoad, PoisonRoad or FragmentStrip that the filter keeps out of random play.
                lanes = GameController.my.lanes;
                // A lane survives only if its laneTrans name is one of strips, because
                // Array.IndexOf gives -1 for unlisted names. With the default three, a CarRoad
                // lane is dropped.
                GameController.my.lanes = lanes.FindAll(l => Array.IndexOf(strips, l.laneTrans.name) >= 0);
                // Passing deadLine as true keeps the level's own speed; the first-death test and
                // the scene-button test rely on that to end a run within a few seconds.
                if (!deadLine) GameController.my.deadLineSpeed = 0;
            });
            return game;
        }

        /// <summary>
        /// Replaced by every Level call, so it always describes the level started most recently. A
        /// level started with game.Start directly does not update it.
        /// </summary>
        static List<Lane> lanes;

        /// <summary>
        /// Read afresh on each use, so after a replay or a level load it follows the newly spawned
        /// role.
        /// </summary>
        static Transform Role { get { return GameController.my.currrentRole.transform; } }

        /// <summary>
        /// Projects a world point to pixels with the main camera, then sends them as a tap command.
        /// InvariantCulture keeps a period as the decimal mark on any locale. With the fixed 1280
        /// by 720 screen, a point straight ahead of the camera maps to 640, 360.
        /// </summary>
        static void TapAt(Game game, Vector3 world)
        {
            Vector3 s = Camera.main.WorldToScreenPoint(world);
            game.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", s.x, s.y));
        }

        /// <summary>
        /// The 3.6-second wait outlasts the start countdown, which the first test still sees
        /// running at 1.6 seconds and finished by 3.6.
        /// </summary>
        static void Begin(Game game) { game.Run("press BeginBtn", "wait 3.6"); }

        /// <summary>
        /// Instantiate returns an Object, hence the cast; the copy gets the given position and no
        /// rotation.
        /// </summary>
        static GameObject Spawn(GameObject prefab, Vector3 at)
        {
            return (GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
        }

        /// <summary>
        /// Searches the unfiltered list saved by Level. A name that is not there makes Find return
        /// null, and reading laneTrans then throws.
        /// </summary>
        static GameObject Lane(string name) { return lanes.Find(l => l.laneTrans.name == name).laneTrans; }

        /// <summary>
        /// Used as a prefab: copies placed 1.2 units from the role are how the tests bring about a
        /// hit.
        /// </summary>
        static GameObject Car { get { return Lane("CarRoad").GetComponent<LaneScript>().movingObjs[0]; } }

        [Fact]
        public void LevelStartSpawnsTheChosenRoleLaysTenStripsAndCountsDown()
        {
            // RoleId 1 is expected to give RoleTwo, while the next level, with no RoleId saved,
            // gives RoleOne. MaxDistance 321 should show with the 米 suffix.
            using (Game game = Level("SenLin", () => { PlayerPrefs.SetInt("RoleId", 1); PlayerPrefs.SetInt("MaxDistance", 321); }))
            {
                Assert.Equal("RoleTwo(Clone)", Role.name);
                Assert.Equal(10, Game.Find("/Lanes").transform.childCount);
                Assert.Equal("321米", Game.Text("/UI Root/MaxDistance"));
                // At 1.6 seconds after the press, digits 3 and 2 are expected to have appeared,
                // but not 1. The begin page and the prop buttons should be hidden by then.
                game.Run("press BeginBtn", "wait 1.6");
                Assert.True(Game.Shown("/UI Root/CountDown/3") && Game.Shown("/UI Root/CountDown/2"));
                Assert.False(Game.Shown("/UI Root/CountDown/1") || Game.Shown("/UI Root/BeginPage") || Game.Shown("/UI Root/DaoJuGroup/HuDun"));
                // Two more seconds, 3.6 in all, and the prop group with the shield button and its
                // empty mask should be showing.
                game.Run("wait 2");
                Assert.True(Game.Shown("/UI Root/DaoJuGroup/HuDun") && Game.Shown("/UI Root/DaoJuGroup/HuDunEmpty"));
                // Output("show") returns a text listing of the scene; once the countdown ends, no
                // line should read CountDown at two spaces of indent.
                Assert.DoesNotContain("  CountDown" + Environment.NewLine, game.Output("show"));
            }
            using (Game game = Level("MeiTanFaDianZhan", () => PlayerPrefs.SetInt("MaxGameScore", 150)))
            {
                Assert.Equal("RoleOne(Clone)", Role.name);
                Assert.Equal("150", Game.Text("/UI Root/MaxGameScore"));
            }
            // A null setup becomes an empty action inside Level; false keeps the deadline still.
            // Narrowing to CoalRoad and WaterStrip must still lay a water strip.
            using (Game game = Level("MeiTanFaDianZhan", null, false, "CoalRoad", "WaterStrip"))
            {
                Assert.NotNull(Game.Find("/Lanes").transform.Find("WaterStrip(Clone)"));
            }
        }

        [Fact]
        public void ATapOnLandWalksTheRoleThereWithItsSoundAndMarker()
        {
            using (Game game = Level("SenLin"))
            {
                Begin(game);
                // The tap aims at ground level (y 0), while the role is expected to end at y 1.
                // Right after the tap the run sound plays, one marker appears and the move speed
                // is 12, compared to three decimals.
                TapAt(game, new Vector3(3, 0, 4));
                Assert.True(Game.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>().isPlaying);
                Assert.Equal(1, Game.Find("/TapMarkers").transform.childCount);
                Assert.Equal(12f, PlayerController.my.moveSpeed, 3);
                game.Run("wait 1.2");
                // After 1.2 seconds the role should be within 2.1 units of the target and stopped.
                // The sound and marker should be gone, and RoleOneRun should be back to -1.
                Assert.True(Vector3.Distance(Role.position, new Vector3(3, 1, 4)) < 2.1f);
                Assert.False(PlayerController.my.isCanMove);
                Assert.False(Game.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>().isPlaying);
                Assert.Equal(0, Game.Find("/TapMarkers").transform.childCount);
                Assert.Equal(-1f, (float)Role.GetChild(0).GetComponent<Animator>().parameters["RoleOneRun"], 1);
            }
        }

        [Fact]
        public void TapsOnWaterOrOnTheRoleAreRefusedAndABlockedWayStopsTheRole()
        {
            using (Game game = Level("SenLin", null, false, "WaterStrip", "GrassStrip", "SoilStrip"))
            {
                Begin(game);
                Transform water = Game.Find("/Lanes").transform.Find("WaterStrip(Clone)");
                // A point 15 units to the left of the water strip's centre should be refused, like
                // a tap on the role itself. Neither should leave a marker.
                TapAt(game, water.position + new Vector3(-15, 0, 0));
                Assert.False(PlayerController.my.isCanMove);
                TapAt(game, Role.position);
                Assert.False(PlayerController.my.isCanMove);
                Assert.Equal(0, Game.Find("/TapMarkers").transform.childCount);

                // The rock's 2-unit box spans z 7 to 9, between the role and the tap at z 2.
                GameObject rock = new GameObject("Rock");
                rock.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                rock.transform.position = new Vector3(0, 1, 8);
                TapAt(game, new Vector3(0, 0, 2));
                game.Run("wait 1");
                // The role is expected to halt between z 10.5 and 11.5, short of the rock's face
                // at 9, with the run sound off. A second tap the same way must not move it past.
                Assert.InRange(Role.position.z, 10.5f, 11.5f);
                Assert.False(Game.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>().isPlaying);
                TapAt(game, new Vector3(0, 0, 2));
                game.Run("wait 1");
                Assert.InRange(Role.position.z, 10.5f, 11.5f);

                // The river is crossed on the land in its middle.
                UnityEngine.Object.Destroy(rock);
                // One marker confirms that a tap on the strip's centre is accepted. The next tap,
                // 10 units further along -z, must carry the role across.
                TapAt(game, water.position);
                Assert.Equal(1, Game.Find("/TapMarkers").transform.childCount);
                TapAt(game, water.position + new Vector3(0, 0, -10));
                game.Run("wait 6");
                // Ending more than 6 units past the strip's centre with y above 0.9, and with no
                // failure page, shows that the role crossed without sinking.
                Assert.True(Role.position.z < water.position.z - 6 && Role.position.y > 0.9f);
                Assert.False(Game.Shown("/UI Root/FirstFailurePage"));
            }
        }

        [Fact]
        public void TheCameraFollowsAWalkingRoleAndStripsStreamAhead()
        {
            using (Game game = Level("SenLin"))
            {
                Begin(game);
                for (int i = 0; i < 12; i++)
                {
                    // Each tap aims 10 units ahead along -z and 1 unit down, to ground level under
                    // the role. Over 12 rounds of 0.8 seconds the walk can pass 60 metres.
                    TapAt(game, Role.position + new Vector3(0, -1, -10));
                    game.Run("wait 0.8");
                }
                // The camera parent should have passed z -50, and the home marker should be hidden
                // once the role is away.
                Assert.True(Game.Find("/CamParent").transform.position.z < -50);
                Assert.False(Game.Shown("/HomePosition"));
                float last = float.MaxValue;
                // Finds the furthest strip, which should lie beyond z -125. There should still be
                // exactly 10 strips, so strips are laid ahead and removed behind.
                foreach (Transform strip in Game.Find("/Lanes").transform) last = Math.Min(last, strip.position.z);
                Assert.True(last < -125);
                Assert.Equal(10, Game.Find("/Lanes").transform.childCount);
                // The label must match the saved MaxDistance, which should exceed 60.
                Assert.Equal(PlayerPrefs.GetInt("MaxDistance") + "米", Game.Text("/UI Root/MaxDistance"));
                Assert.True(PlayerPrefs.GetInt("MaxDistance") > 60);
            }
        }

        [Fact]
        public void TheCoalClockCountsDownTurnsOrangeThenRedAndEndsWithTheTimeOverPage()
        {
            using (Game game = Level("MeiTanFaDianZhan"))
            {
                Begin(game);
                // The clock starts at 180 and shows 178 after 2.1 seconds.
                Assert.Equal("180", Game.Text("/UI Root/TimeRemaining"));
                game.Run("wait 2.1");
                Assert.Equal("178", Game.Text("/UI Root/TimeRemaining"));
                // Setting 32 and waiting 2.1 seconds should show 30 with green at 177/255
                // (orange). Setting 12 should turn the label red and start the ten-second sound.
                GameController.my.timeRemaining = 32;
                game.Run("wait 2.1");
                Assert.Equal("30", Game.Text("/UI Root/TimeRemaining"));
                Assert.Equal(177f / 255f, Game.Find("/UI Root/TimeRemaining").GetComponent<UILabel>().color.g, 3);
                GameController.my.timeRemaining = 12;
                game.Run("wait 2.1");
                Assert.Equal(Color.red.g, Game.Find("/UI Root/TimeRemaining").GetComponent<UILabel>().color.g);
                Assert.True(Game.Find("/MusicAndSound/CountdownTen").GetComponent<AudioSource>().isPlaying);
                int gold = PlayerPrefs.GetInt("GameGold");
                // Twelve more seconds run the clock out. The time-over page should show and time
                // should stop, with no gold paid and no level saved.
                game.Run("wait 12");
                Assert.True(Game.Shown("/UI Root/TimeOverPage"));
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(gold, PlayerPrefs.GetInt("GameGold"));
                Assert.False(PlayerPrefs.HasKey("MeiTanFaDianChangLevel"));
            }
        }

        [Theory]
        [InlineData(110, "3级", 200, 3)]
        [InlineData(109, "2级", 100, 2)]
        [InlineData(49, "1级", 50, 1)]
        public void FinishingTheCoalPlantScoresTimeAndFragmentsIntoTiers(int time, string tier, int gold, int level)
        {
            using (Game game = Level("MeiTanFaDianZhan", () => PlayerPrefs.SetInt("GameGold", 1000)))
            {
                Begin(game);
                // The fragment prefab comes from the RandomShow on the first child of a
                // FragmentStrip.
                GameObject fragment = Lane("FragmentStrip").transform.GetChild(0).GetComponent<RandomShow>().fragmentObj;
                // Two fragments at z 9 and 7 lie on the walk to the tap at z 3, so the counter
                // should read 2 after one second.
                Spawn(fragment, new Vector3(0, 1, 9));
                Spawn(fragment, new Vector3(0, 1, 7));
                TapAt(game, new Vector3(0, 0, 3));
                game.Run("wait 1");
                Assert.Equal("2", Game.Text("/UI Root/ScrollFragments"));

                // Just after a tick of the clock, so that none falls between the time set and the finish.
                string shown = Game.Text("/UI Root/TimeRemaining");
                while (Game.Text("/UI Root/TimeRemaining") == shown) game.Run("wait 0.02");
                // The time is set right after a tick, so the value the finish sees is exactly
                // time.
                GameController.my.timeRemaining = time;
                // A copy of laneObj dropped on the role should finish the level within 0.1
                // seconds.
                Spawn(GameController.my.laneObj, Role.position);
                game.Run("wait 0.1");
                Assert.True(Game.Shown("/UI Root/SuccessPage"));
                // The score should be the remaining time plus 10. For the 110 row, "120" is
                // expected as both the shown score and the new MaxGameScore, and gold goes from
                // 1000 to 1200.
                Assert.Equal((time + 10).ToString(), Game.Text("/UI Root/SuccessPage/Score"));
                Assert.Equal(tier, Game.Text("/UI Root/SuccessPage/Technology"));
                Assert.Equal(gold.ToString(), Game.Text("/UI Root/SuccessPage/Gold"));
                Assert.Equal(1000 + gold, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal(level, PlayerPrefs.GetInt("MeiTanFaDianChangLevel"));
                Assert.Equal(time + 10, PlayerPrefs.GetInt("MaxGameScore"));
                // A successful coal run should also store the SenLinUnlocked key and stop time.
                Assert.True(PlayerPrefs.HasKey("SenLinUnlocked"));
                Assert.Equal(0f, Time.timeScale);
            }
        }

        [Fact]
        public void ObstaclesSpawnFasterWithDistanceAndAreClearedAtTheLaneEnd()
        {
            using (Game game = Level("SenLin"))
            {
                // Copies of a car road and a wood road far behind the play area; 0.1 seconds is
                // enough for each to hold a first car and log.
                GameObject road = Spawn(Lane("CarRoad"), new Vector3(0, 0, -200));
                GameObject woodRoad = Spawn(Lane("WoodRoad"), new Vector3(0, 0, -250));
                game.Run("wait 0.1");
                LaneScript lane = road.GetComponent<LaneScript>();
                GameObject first = road.transform.Find("Car(Clone)").gameObject;
                GameObject wood = woodRoad.transform.Find("Wood(Clone)").gameObject;
                game.Run("wait 12");
                // By 12 seconds both should be gone; the == null check is how a destroyed
                // UnityEngine.Object reads.
                Assert.True(first == null && wood == null);
                // At distance 2500 the spawn gap's x should settle at 5 within 10 seconds. New
                // cars should move between 5 and 13.
                GameController.my.curDistance = 2500;
                game.Run("wait 10");
                Assert.Equal(5f, lane.moveTimeGap.x);
                Assert.InRange(road.transform.Find("Car(Clone)").GetComponent<DynamicObstacleMoving>().moveSpeed, 5f, 13f);

                // Each poison cloud plays its own animation.
                GameObject cloud = Lane("PoisonRoad").GetComponent<LaneScript>().movingObjs[0];
                List<GameObject> clouds = new List<GameObject>();
                // Ten clouds placed 5 units apart from z -400, far from the role.
                for (int i = 0; i < 10; i++)
                {
                    clouds.Add(Spawn(cloud, new Vector3(0, 1, -400 - 5 * i)));
                }
                game.Run("wait 0.1");
                HashSet<object> animations = new HashSet<object>();
                foreach (GameObject each in clouds)
                {
                    // Gathers each cloud's AnimationId value; a set holding more than one distinct
                    // value proves the clouds do not all share one.
                    animations.Add(each.GetComponent<Animator>().parameters["AnimationId"]);
                }
                Assert.True(animations.Count > 1);
            }
        }

        [Theory]
        [InlineData(400, "1级", 70, 1)]
        [InlineData(800, "2级", 140, 2)]
        [InlineData(1500, "3级", 260, 3)]
        public void AForestRunEndingPast400MetresPaysItsTier(int metres, string tier, int gold, int level)
        {
            // FirstFailure is preset, so the death at the end takes the ordinary path and pays
            // out; gold starts at 1000.
            using (Game game = Level("SenLin", () => { PlayerPrefs.SetString("FirstFailure", "YES"); PlayerPrefs.SetInt("GameGold", 1000); }))
            {
                Begin(game);
                // The role far along, on land, walking into a rock that holds it at that distance.
                float z = 12 - metres;
                Role.position = new Vector3(0, 1, z);
                Game.Find("/CamParent").transform.position = new Vector3(0, 0, -metres);
                Spawn(Lane("GrassStrip"), new Vector3(0, 0, z));
                GameObject rock = new GameObject("Rock");
                rock.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                rock.transform.position = new Vector3(0, 1, z - 3.1f);
                TapAt(game, new Vector3(0, 0, z - 5));
                game.Run("wait 0.1");
                // Both the current distance label and the saved MaxDistance should equal metres.
                Assert.Equal(metres + "米", Game.Text("/UI Root/CurDistance"));
                Assert.Equal(metres, PlayerPrefs.GetInt("MaxDistance"));
                // A car 1.2 units away along +z ends the run. Gold should rise by 70, 140 or 260
                // and ForestLevel become 1, 2 or 3 by row.
                Spawn(Car, Role.position + new Vector3(0, 0, 1.2f));
                game.Run("wait 1");
                Assert.Equal(1000 + gold, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal(level, PlayerPrefs.GetInt("ForestLevel"));
                Assert.True(Game.Shown("/UI Root/SuccessPage"));
                Assert.Equal(tier, Game.Text("/UI Root/SuccessPage/Technology"));
            }
        }

        [Fact]
        public void TheFirstDeathEverShowsTheFirstFailurePageAndLaterDeathsTheFailurePage()
        {
            // The deadline is left moving here, so it alone ends the run within the 4-second wait.
            using (Game game = Level("SenLin", null, true))
            {
                Begin(game);
                game.Run("wait 4");
                // The first death ever shows FirstFailurePage, hides the prop group and saves
                // FirstFailure. It also stops time and sets RunToDead on the role's animator.
                Assert.True(Game.Shown("/UI Root/FirstFailurePage"));
                Assert.False(Game.Shown("/UI Root/FailurePage") || Game.Shown("/UI Root/DaoJuGroup"));
                Assert.True(PlayerPrefs.HasKey("FirstFailure"));
                Assert.Equal(0f, Time.timeScale);
                Assert.True((bool)Role.GetChild(0).GetComponent<Animator>().parameters["RunToDead"]);
                // Closing that page should open FailurePage and drop the camera's saturation to 0.
                game.Run("press FirstFailureClose");
                Assert.True(Game.Shown("/UI Root/FailurePage"));
                Assert.Equal(0f, Camera.main.GetComponent<ColorCorrectionCurves>().saturation);

                // A replay should restore timeScale to 1; the second death, from a car, now gives
                // FailurePage only.
                game.Run("press ReplayBtn");
                Assert.Equal(1f, Time.timeScale);
                Begin(game);
                Spawn(Car, Role.position + new Vector3(0, 0, -1.2f));
                game.Run("wait 1");
                Assert.True(Game.Shown("/UI Root/FailurePage"));
                Assert.False(Game.Shown("/UI Root/FirstFailurePage"));
            }
        }

        [Fact]
        public void DeepWaterSinksTheRole()
        {
            // With FirstFailure preset and only the water strip and two land strips in play, a
            // sinking death should go straight to FailurePage.
            using (Game game = Level("MeiTanFaDianZhan", () => PlayerPrefs.SetString("FirstFailure", "YES"), false, "WaterStrip", "SoilStrip", "BrickStrip"))
            {
                Begin(game);
                Transform water = Game.Find("/Lanes").transform.Find("WaterStrip(Clone)");
                // Puts the role one unit above the water, 15 units to the left of the strip's
                // centre, where taps are refused as water. Within a second its local y should drop
                // below 0.
                Role.position = water.position + new Vector3(-15, 1, 0);
                game.Run("wait 1");
                Assert.True(Role.localPosition.y < 0);
                Assert.True(Game.Shown("/UI Root/FailurePage"));
            }
        }

        [Fact]
        public void AShieldAbsorbsOneHitAndInvincibilityEveryHitForAboutFiveSeconds()
        {
            // Two shields (Prop2) and one invincibility (Prop3) are saved before the level starts.
            using (Game game = Level("SenLin", () => { PlayerPrefs.SetInt("Prop2", 2); PlayerPrefs.SetInt("Prop3", 1); }))
            {
                Begin(game);
                // Using the shield should take one Prop2, leaving 1, and add a HuDun line at six
                // spaces of indent to the show listing.
                game.Run("press HuDun");
                Assert.True(StaticPropertyScript.isUseHuDun);
                Assert.Equal(1, PlayerPrefs.GetInt("Prop2"));
                Assert.Contains("      HuDun" + Environment.NewLine, game.Output("show"));
                // A car 1.2 units behind the role along -z should be destroyed by the shield. The
                // shield flag, its listing line and its effect should then clear, with no failure
                // page.
                GameObject car = Spawn(Car, Role.position + new Vector3(0, 0, -1.2f));
                game.Run("wait 1");
                Assert.True(car == null);
                Assert.False(StaticPropertyScript.isUseHuDun);
                Assert.DoesNotContain("      HuDun" + Environment.NewLine, game.Output("show"));
                Assert.Null(Role.Find("HuDunEffect(Clone)"));
                Assert.False(Game.Shown("/UI Root/FirstFailurePage"));

                // The invincibility tip starts at "5". Two cars in the next two seconds should
                // both be destroyed.
                game.Run("press WuDiFangHu");
                Assert.True(StaticPropertyScript.isUseWuDiFangHu);
                Assert.Equal("5", Game.Text("/UI Root/DaoJuGroup/WuDiFangHu/CountDownFill/CountDownTip"));
                for (int i = 0; i < 2; i++)
                {
                    car = Spawn(Car, Role.position + new Vector3(0, 0, -1.2f));
                    game.Run("wait 1");
                    Assert.True(car == null);
                }
                // At about 6.5 seconds after the press, the invincibility flag and effect should
                // be gone.
                game.Run("wait 4.5");
                Assert.False(StaticPropertyScript.isUseWuDiFangHu);
                Assert.Null(Role.Find("WuDiFangHuEffect(Clone)"));

                // A shield left unused when the run ends does not carry into the next one.
                game.Run("press HuDun", "press PauseBtn", "press ReplayBtn");
                Begin(game);
                Spawn(Car, Role.position + new Vector3(0, 0, -1.2f));
                game.Run("wait 1");
                Assert.True(Game.Shown("/UI Root/FirstFailurePage"));
            }
        }

        [Fact]
        public void TheSpeedBoostLastsAboutFiveSecondsAndEachUseTakesOneProp()
        {
            using (Game game = Level("SenLin", () => PlayerPrefs.SetInt("Prop1", 2)))
            {
                Begin(game);
                Assert.Equal("2", Game.Text("/UI Root/DaoJuGroup/FengDeZhuFu/Num"));
                // The boost raises moveSpeed from 12 to 16 and the animator speed to 2, and takes
                // one Prop1, leaving 1.
                game.Run("press FengDeZhuFu");
                Assert.Equal(16f, PlayerController.my.moveSpeed);
                Assert.Equal(2f, Role.GetChild(0).GetComponent<Animator>().speed);
                Assert.Equal("1", Game.Text("/UI Root/DaoJuGroup/FengDeZhuFu/Num"));
                Assert.NotNull(Role.Find("FengDeZhuFuEffect(Clone)"));
                // Still 16 at 5 seconds, back to 12 with the effect removed by 6.5.
                game.Run("wait 5");
                Assert.Equal(16f, PlayerController.my.moveSpeed);
                game.Run("wait 1.5");
                Assert.Equal(12f, PlayerController.my.moveSpeed);
                Assert.Null(Role.Find("FengDeZhuFuEffect(Clone)"));
                // The last use leaves 0 and shows the empty mask. After it wears off the button
                // itself is gone, so a press only reports that no active button exists.
                game.Run("press FengDeZhuFu");
                Assert.Equal(0, PlayerPrefs.GetInt("Prop1"));
                Assert.True(Game.Shown("/UI Root/DaoJuGroup/FengDeZhuFuEmpty"));
                Assert.False(Game.Shown("/UI Root/DaoJuGroup/FengDeZhuFu/Num"));
                game.Run("wait 6.5");
                Assert.Contains("no active button FengDeZhuFu", game.Output("press FengDeZhuFu"));
                Assert.Equal(12f, PlayerController.my.moveSpeed);
            }
        }

        [Theory]
        [InlineData("FengDeZhuFuEmpty", 100)]
        [InlineData("HuDunEmpty", 20)]
        [InlineData("WuDiFangHuEmpty", -60)]
        public void AnEmptyPropShowsTheCannotUseTipBesideItsButton(string mask, float y)
        {
            using (Game game = Level("SenLin"))
            {
                Begin(game);
                // The tip should be showing at 1.1 seconds after the press and hidden by 1.6.
                game.Run("press " + mask, "wait 1.1");
                Assert.True(Game.Shown("/UI Root/PropDontUseTip"));
                Assert.Equal(y + 36, Game.Find("/UI Root/PropDontUseTip").transform.localPosition.y, 2);
                game.Run("wait 0.5");
                Assert.False(Game.Shown("/UI Root/PropDontUseTip"));
            }
        }

        [Fact]
        public void PauseStopsTheClockContinueRunsItAndF1WipesTheProgress()
        {
            using (Game game = Level("MeiTanFaDianZhan"))
            {
                Begin(game);
                // While paused, 3 seconds pass with timeScale 0 and the clock stays at 180. After
                // Continue and 1.1 seconds, it should show 178.
                game.Run("press PauseBtn", "wait 3");
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal("180", Game.Text("/UI Root/TimeRemaining"));
                game.Run("press ContinueBtn", "wait 1.1");
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal("178", Game.Text("/UI Root/TimeRemaining"));
                PlayerPrefs.SetInt("GameGold", 5000);
                // F1 while paused should delete the saved GameGold and return to the begin page. A
                // new start shows 180 again.
                game.Run("press PauseBtn", "key F1");
                Assert.False(PlayerPrefs.HasKey("GameGold"));
                Assert.True(Game.Shown("/UI Root/BeginPage"));
                Begin(game);
                Assert.Equal("180", Game.Text("/UI Root/TimeRemaining"));
            }
        }

        [Fact]
        public void SceneButtonsReplayGoHomeAndSwitchLevelsWithTimeRunning()
        {
            using (Game game = Level("MeiTanFaDianZhan", null, true))
            {
                // Home from the pause menu loads MainScene and must leave timeScale at 1.
                game.Run("press PauseBtn", "press HomeBtn");
                Assert.Equal("MainScene", Application.loadedLevelName);
                Assert.Equal(1f, Time.timeScale);
                // Restarts through game.Start directly, so the lanes are not narrowed and the
                // static lanes list is not updated.
                game.Start("MeiTanFaDianZhan");
                // With the clock at 0, the run ends within 1.1 seconds after Begin. ForestBtn is
                // then pressed to load SenLin.
                GameController.my.timeRemaining = 0;
                Begin(game);
                game.Run("wait 1.1", "press ForestBtn");
                Assert.Equal("SenLin", Application.loadedLevelName);
                Assert.Equal(1f, Time.timeScale);
                game.Run("press PauseBtn", "press ReplayBtn");
                Assert.Equal("SenLin", Application.loadedLevelName);
                Assert.Equal(1f, Time.timeScale);
                Begin(game);
                // In SenLin the deadline keeps its own speed, so 4 seconds end the run. CoalBtn
                // then loads the coal plant.
                game.Run("wait 4", "press FirstFailureClose", "press CoalBtn");
                Assert.Equal("MeiTanFaDianZhan", Application.loadedLevelName);
            }
        }
    }
}
