/*
 * Builds the coal and forest adventure scenes in code, picking between them with one flag.
 * Adventure first creates the sounds, the camera, the GameController rig, the two role prefabs,
 * the home ground and the dead line. It then calls BuildStrips, which makes the strip prefabs and
 * lists them with their chances in game.lanes, and BuildUi, which makes the NGUI pages, labels and
 * buttons. Those pages and buttons are wired to GameController and SceneSwitch methods. Both later
 * steps write into the GameController that Adventure creates, so it must exist before they run.
 * Sound children are found again by name with transform.Find, so the names in the sound list must
 * match every later Find.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>The two playable levels, MeiTanFaDianZhan (timed) and SenLin (endless), as GameController and the scripts it reaches look them up.</summary>
    static class AdventureScenes
    {
        /// <summary>
        /// The z depth of every strip collider built here: plain strips, both water pieces, the
        /// boundary strip and its finish.
        /// </summary>
        const float StripWidth = 12.62f;

        /// <summary>
        /// The coal flag decides the level type, the scene, the home tag, the strip set, the HUD
        /// and which level the end pages offer next.
        /// </summary>
        public static void Coal() { Adventure(true); }
        public static void Forest() { Adventure(false); }

        /// <summary>
        /// Shared objects come first and level-specific ones last, because the strips and the UI
        /// both read fields set on the GameController here.
        /// </summary>
        static void Adventure(bool coal)
        {
            // Sounds: the root MusicAndSound with the children the scripts find by path.
            GameObject sounds = Obj("MusicAndSound");
            // Each name becomes an AudioSource child of MusicAndSound with a SoundControl set to
            // 音效. A name missing from this list makes its later Find return null, and reading
            // .gameObject from that null throws.
            foreach (string name in new[] { "CountdownTen", "RoleRun", "RoleFalldown", "EatPieces", "WoodSound", "CoalSound", "PoisonCloudSound", "CarSound" })
                Sound(name, sounds).gameObject.Add<SoundControl>().soundType = SourceType.音效;
            // Only this source goes through Music, which tags it for background music and starts
            // it playing at once.
            Music("BackgroundMusic", sounds);

            GameObject camParent = Obj("CamParent");
            // CamParent sits at the origin, so the local (0, 14, 22) is also the world position,
            // and LookAt toward (0, 0, -6) tilts the camera down across the field.
            GameObject camObj = Obj("Main Camera", camParent, 0, 14, 22);
            camObj.tag = "MainCamera";
            camObj.transform.LookAt(new Vector3(0, 0, -6));
            camObj.Add<Camera>();
            // The four sound objects are looked up from the children made above, so this must run
            // after the sound loop.
            MusicAndSound musicAndSound = camObj.Add<MusicAndSound>();
            musicAndSound.woodSound = sounds.transform.Find("WoodSound").gameObject;
            musicAndSound.coalSound = sounds.transform.Find("CoalSound").gameObject;
            musicAndSound.poisonCloudSound = sounds.transform.Find("PoisonCloudSound").gameObject;
            musicAndSound.carSound = sounds.transform.Find("CarSound").gameObject;
            EffectPrefabs effects = camObj.Add<EffectPrefabs>();
            effects.woodPrefabDisappearObj = Effect("WoodDisappear");
            effects.coalPrefabDisappearObj = Effect("CoalDisappear");
            effects.EffectParentObj = Obj("EffectParent");
            camObj.Add<ColorCorrectionCurves>();
            camObj.Add<RayCastControl>();
            Obj("EatPiecesTargetPoint", camParent, 0, 10, 10);

            GameObject rig = Obj("GameRig");
            GameController game = rig.Add<GameController>();
            // Both enum fields come from the same flag: coal gives 煤炭发电厂 for each, forest gives
            // 无尽模式 and 森林.
            game.adventureLevelType = coal ? AdventureLevelType.煤炭发电厂 : AdventureLevelType.无尽模式;
            game.adventureScene = coal ? AdventureScene.煤炭发电厂 : AdventureScene.森林;
            // Set for both levels, and it matches the "180" the coal HUD label starts with.
            game.timeRemaining = 180;
            game.camTran = camObj.transform;
            game.roleRunAudio = sounds.transform.Find("RoleRun").GetComponent<AudioSource>();
            // Index 0 gets id 0, so RolePrefab gives it PlayerDataRoleOne; index 1 gets a plain
            // Role.
            game.roles = new Role[] { RolePrefab("RoleOne", 0), RolePrefab("RoleTwo", 1) };
            game.roleParent = Obj("RoleParent");
            game.landParcleParentTrans = Obj("Lanes").transform;
            // Start is at z 12 and home at z 13. The home collider is 80 by 1 by 12, centred at y
            // -0.5, so its top face lies at y 0 like every strip.
            game.startPositionObj = Obj("StartPosition", null, 0, 0, 12);
            GameObject home = Obj("HomePosition", null, 0, 0, 13);
            // Each level's tag matches that of its first listed strip: SoilStrip is tagged
            // SoilLand for coal, GrassStrip is tagged GrassLand for forest.
            home.tag = coal ? "SoilLand" : "GrassLand";
            home.Box(80, 1, 12, -0.5f);
            game.homePositionObj = home;
            game.mouseClickEffectObj = Engine.Prefab(Obj("TapMarker"));
            game.mouseClickEffectParent = Obj("TapMarkers");

            GameObject deadLine = Obj("DeadLine");
            deadLine.Add<AudioSource>();
            deadLine.Add<DeadLineJudge>().particleEffectHitObj = Effect("DeadLineEffect");
            // Box sets the centre to (0, 1, 0), and the next line moves it to z 16. The result is
            // a 200-wide, 4-tall trigger slab.
            BoxCollider line = deadLine.Box(200, 4, 1, 1);
            line.center = new Vector3(0, 1, 16);
            line.isTrigger = true;
            game.deadLineObj = deadLine;
            game.deadLineSpeed = 1;

            // Strips come before the UI; both only need the fields already set on game.
            BuildStrips(game, coal);
            BuildUi(game, coal);
        }

        /// <summary>A role prefab: tagged Role, a collider, PlayerController, the Animator on child 0 and a CrashLandJudge trigger at its feet.</summary>
        static Role RolePrefab(string name, int id)
        {
            GameObject go = Obj(name);
            go.tag = "Role";
            go.Box(1, 1, 1);
            go.Add<Rigidbody>();
            // Id 0 gets PlayerDataRoleOne and any other id a plain Role, so PlayerDataRoleOne has
            // to convert to Role for this assignment.
            Role role = id == 0 ? go.Add<PlayerDataRoleOne>() : go.Add<Role>();
            role.roleId = id;
            // Same z as StartPosition (12), raised to y 1.
            role.roleInitPos = new Vector3(0, 1, 12);
            role.roleInitScale = Vector3.one;
            go.Add<PlayerController>().moveSpeed = 12;
            Obj("Model", go).Add<Animator>();
            // The sphere is centred 0.8 below the role and has radius 0.3, so it spans y -1.1 to
            // -0.5. It sits just under the 1-tall box, whose bottom is at -0.5.
            GameObject feet = Obj("CrashJudge", go, 0, -0.8f, 0);
            feet.Add<AudioSource>();
            SphereCollider sphere = feet.Add<SphereCollider>();
            sphere.radius = 0.3f;
            sphere.isTrigger = true;
            feet.Add<CrashLandJudge>().particleEffectHitObj = Effect("SplashEffect");
            // The role is built as a scene object, and the Role component is read from whatever
            // Engine.Prefab returns.
            return (Role)Engine.Prefab(go).GetComponent<Role>();
        }

        /// <summary>
        /// A ground strip 80 wide with its 1-tall box centred at y -0.5, so the walking surface is
        /// at y 0.
        /// </summary>
        static GameObject Strip(string name, string tag)
        {
            GameObject go = Obj(name);
            go.tag = tag;
            go.Box(80, 1, StripWidth, -0.5f);
            return Engine.Prefab(go);
        }

        /// <summary>A river: deep WaterArea at the sides, a walkable WaterLand piece 10 wide across it in the middle.</summary>
        static GameObject Water()
        {
            GameObject go = Obj("WaterStrip");
            // The deep pieces are 35 wide at x ±22.5, so they cover -40 to -5 and 5 to 40. The
            // 10-wide ford covers -5 to 5, giving the same 80 width as a plain strip.
            foreach (float x in new[] { -22.5f, 22.5f })
            {
                GameObject deep = Obj("Deep", go, x, 0, 0);
                deep.tag = "WaterArea";
                // The deep pieces are triggers, while the ford keeps a solid collider.
                deep.Box(35, 1, StripWidth, -0.5f).isTrigger = true;
            }
            GameObject ford = Obj("Ford", go);
            ford.tag = "WaterLand";
            ford.Box(10, 1, StripWidth, -0.5f);
            return Engine.Prefab(go);
        }

        /// <summary>A moving obstacle: BlockScript, DynamicObstacleMoving, the tweens it is given, tinted children and a whistle.</summary>
        static GameObject Obstacle(string name, string tag, bool sphere)
        {
            GameObject go = Obj(name);
            go.tag = tag;
            // Spheres get a radius-1 collider; everything else gets a 2 by 1 by 2 box.
            if (sphere) go.Add<SphereCollider>().radius = 1;
            else go.Box(2, 1, 2);
            go.Add<Rigidbody>();
            go.Add<AudioSource>();
            BlockScript block = go.Add<BlockScript>();
            // Effect names are built from the obstacle name, so "Car" asks for "CarHit" and
            // "CarFragments".
            block.particleEffectHitObj = Effect(name + "Hit");
            block.fragmentEffectObj = Effect(name + "Fragments");
            go.Add<DynamicObstacleMoving>();
            // Tween disables these until a script plays them.
            go.Tween<TweenScale>();
            go.Tween<TweenRotation>();
            Obj("Body", go).Add<Renderer>();
            GameObject whistle = Obj("Whistle", go);
            whistle.Add<Renderer>();
            whistle.Add<DistanceJudge>();
            return Engine.Prefab(go);
        }

        /// <summary>A strip with a lane: obstacles start at one end and are cleared at the other.</summary>
        static GameObject Road(string name, string tag, GameObject obstacle, DynamicObstaclesType? cleared)
        {
            GameObject go = Strip(name, tag);
            LaneScript lane = go.Add<LaneScript>();
            // Start and end sit at x -40 and 40, the two ends of the 80-wide strip, one unit above
            // the surface.
            lane.laneStart = Obj("LaneStart", go, -40, 1, 0);
            lane.laneEnd = Obj("LaneEnd", go, 40, 1, 0);
            lane.parentObj = go;
            lane.movingObjs = new[] { obstacle };
            // Every road gets the same pair values for speed and gap.
            lane.moveSpeed = new Vector2(5, 7);
            lane.moveTimeGap = new Vector2(7, 10);
            // The exit trigger sits at x 42, just past LaneEnd, and is 2 by 4 by 4.
            GameObject exit = Obj("Exit", go, 42, 1, 0);
            exit.Box(2, 4, 4).isTrigger = true;
            // With a type, the exit gets DestroySelectObj for that type; the car road passes null
            // and gets a plain DestroyObj.
            if (cleared.HasValue) exit.Add<DestroySelectObj>().dynamicObstaclesType = cleared.Value;
            else exit.Add<DestroyObj>();
            return go;
        }

        /// <summary>A strip with spots where RandomShow may place a fragment.</summary>
        static GameObject FragmentStrip(string name, string tag, GameObject fragment)
        {
            GameObject go = Strip(name, tag);
            // Three spots at x -6, 0 and 6, one unit above the surface.
            for (int i = 0; i < 3; i++) Obj("Spot", go, -6 + 6 * i, 1, 0).Add<RandomShow>().fragmentObj = fragment;
            return go;
        }

        static void BuildStrips(GameController game, bool coal)
        {
            // The car and its road are built once here and listed in both levels' lanes.
            GameObject car = Obstacle("Car", "Car", false);
            GameObject carRoad = Road("CarRoad", "HighwayLand", car, null);
            // A new list, which AddLanes then fills in argument order.
            game.lanes = new List<Lane>();
            if (coal)
            {
                GameObject fragment = Obj("Fragment");
                fragment.tag = "Fragment";
                fragment.Box(1, 1, 1);
                fragment.Add<BlockScript>();
                fragment.Tween<TweenRotation>();
                fragment.Tween<TweenPosition>();
                Engine.Prefab(fragment);
                GameObject coalPile = Obstacle("Coal", "Coal", true);
                // The three coal-only strips are kept here and also listed by index in the
                // AddLanes call below.
                game.coalObjs = new[]
                {
                    Road("CoalRoad", "SoilLand", coalPile, DynamicObstaclesType.煤炭),
                    FragmentStrip("FragmentStrip", "BrickLand", fragment),
                    FragmentStrip("CoalYard", "StoneLand", fragment),
                };
                // Each strip is followed by its laneChance. In order: soil 2, brick 2, water 1,
                // car road 2, coal road 1, fragment strip 2, coal yard 1, for a total of 11.
                AddLanes(game, Strip("SoilStrip", "SoilLand"), 2, Strip("BrickStrip", "BrickLand"), 2, Water(), 1, carRoad, 2,
                    game.coalObjs[0], 1, game.coalObjs[1], 2, game.coalObjs[2], 1);
                // The boundary strip past the last random one carries the finish.
                GameObject boundary = Obj("BoundaryStrip");
                // The boundary is built like Strip, but it stays a scene object until it gets its
                // finish child.
                boundary.tag = "BrickLand";
                boundary.Box(80, 1, StripWidth, -0.5f);
                GameObject finish = Obj("Success", boundary);
                finish.tag = "Success";
                // The finish is 1.2 tall and centred at 0, so it spans y -0.6 to 0.6 and rises 0.6
                // above the ground top.
                finish.Box(80, 1.2f, StripWidth);
                finish.Add<BlockScript>();
                game.laneObj = Engine.Prefab(boundary);
            }
            else
            {
                GameObject wood = Obstacle("Wood", "Wood", false);
                GameObject cloud = Obstacle("PoisonCloud", "PoisonCloud", false);
                // Only the poison cloud also gets an Animator and PoisonCloudAnimationControl.
                cloud.Add<Animator>();
                cloud.Add<PoisonCloudAnimationControl>();
                game.forestObjs = new[]
                {
                    Road("WoodRoad", "GrassLand", wood, DynamicObstaclesType.木材),
                    Road("PoisonRoad", "GrassLand", cloud, DynamicObstaclesType.雾霾气团),
                    Strip("TreeStrip", "GrassLand"),
                };
                // Forest chances in order: grass 2, soil 2, water 1, car road 2, wood road 1,
                // poison road 1, tree strip 1, for a total of 10.
                AddLanes(game, Strip("GrassStrip", "GrassLand"), 2, Strip("SoilStrip", "SoilLand"), 2, Water(), 1, carRoad, 2,
                    game.forestObjs[0], 1, game.forestObjs[1], 1, game.forestObjs[2], 1);
            }
        }

        /// <summary>
        /// Arguments are read in pairs: a GameObject, then its int chance. An odd count indexes
        /// past the end on the last pair, and a wrong type throws InvalidCastException.
        /// </summary>
        static void AddLanes(GameController game, params object[] stripsAndChances)
        {
            for (int i = 0; i < stripsAndChances.Length; i += 2)
                game.lanes.Add(new Lane { laneTrans = (GameObject)stripsAndChances[i], laneChance = (int)stripsAndChances[i + 1] });
        }

        static void BuildUi(GameController game, bool coal)
        {
            // The end pages and the pause page call this SceneSwitch.
            SceneSwitch scenes = Obj("SceneSwitch").Add<SceneSwitch>();
            GameObject root = Obj("UI Root");
            root.Add<UIPanel>();

            GameObject begin = Obj("BeginPage", root);
            begin.Add<UISprite>();
            // Scale from 0.2 to 1, and alpha from 1 to 0 over 0.5 s; Tween leaves both disabled
            // until played.
            TweenScale beginScale = begin.Tween<TweenScale>();
            beginScale.from = Vector3.one * 0.2f;
            beginScale.to = Vector3.one;
            TweenAlpha beginAlpha = begin.Tween<TweenAlpha>();
            beginAlpha.from = 1;
            beginAlpha.to = 0;
            beginAlpha.duration = 0.5f;
            Label("Text", begin, coal ? "Reach the end before the time runs out" : "Go as far as you can");
            // Button places a child at x = 100 × the earlier child count. Text is already under
            // begin, so BeginBtn lands at x 100.
            Button("BeginBtn", begin, game.BeginCountDown);
            game.beginAdventurePage = begin;

            game.countDownObjs = Obj("CountDown", root);
            foreach (string n in new[] { "3", "2", "1" })
            {
                // Each number fades out over the second after the game turns it on.
                Hidden(Label(n, game.countDownObjs, n).gameObject).Add<TweenAlpha>().to = 0;
            }

            if (coal)
            {
                // Coal HUD: the time label starts at "180". The fragment and score labels get
                // pulse tweens, and the progress bar at x -187.2 gets ping-pong scale and rotation
                // tweens.
                game.timeRemainingText = Label("TimeRemaining", root, "180");
                game.timeRemainingText.gameObject.Tween<TweenScale>().from = Vector3.one * 1.3f;
                game.scrollFragmentsText = Label("ScrollFragments", root, "0");
                game.scrollFragmentsText.gameObject.Tween<TweenScale>().from = Vector3.one * 1.3f;
                game.scrollFragmentsText.gameObject.Tween<TweenColor>().from = Color.red;
                game.maxGameScoreText = Label("MaxGameScore", root, "0");
                GameObject progress = Obj("ProgressBar", root, -187.2f, 0, 0);
                game.ProgressBarSprite = progress.Add<UISprite>();
                progress.Tween<TweenScale>().style = UITweener.Style.PingPong;
                progress.Tween<TweenRotation>().style = UITweener.Style.PingPong;
            }
            else
            {
                // Forest HUD: both distance labels start at 0 with the same unit suffix.
                game.curDistanceText = Label("CurDistance", root, "0米");
                game.maxDistanceText = Label("MaxDistance", root, "0米");
                game.maxDistanceText.gameObject.Tween<TweenColor>().from = Color.red;
                game.maxDistanceText.gameObject.Tween<TweenScale>().from = Vector3.one * 1.3f;
                GameObject distanceBar = Obj("DistanceBar", root);
                // Fill starts at 0, so Commands.Show prints it with its fill value.
                distanceBar.Add<UISprite>().fillAmount = 0;
                distanceBar.Add<BarFilledControl>();
            }

            BuildProps(game, root);

            // All popups start hidden; the game turns them on.
            game.grayBgObj = Hidden(Obj("GrayBg", root));
            game.grayBgObj.Add<UISprite>();
            game.firstFailurePageObj = Hidden(Obj("FirstFailurePage", root));
            Label("Text", game.firstFailurePageObj, "Watch out!");
            Button("FirstFailureClose", game.firstFailurePageObj, game.CloseOnFirstFailurePage);
            // The three end pages differ only in name and text.
            game.gameFailurePageObj = EndPage("FailurePage", root, scenes, coal, "Failed");
            game.timeOverPage = EndPage("TimeOverPage", root, scenes, coal, "Time is over");
            game.sucessPageObj = EndPage("SuccessPage", root, scenes, coal, "Well done");
            // The score, technology and gold labels on the success page are stored in different
            // GameController fields for each level.
            if (coal)
            {
                game.ABoardGameGameScore = Label("Score", game.sucessPageObj);
                game.technologyCoalText = Label("Technology", game.sucessPageObj);
                game.ABoardGameGoldText = Label("Gold", game.sucessPageObj);
            }
            else
            {
                game.ABoardGameCurDistance = Label("Distance", game.sucessPageObj);
                game.technologyForestText = Label("Technology", game.sucessPageObj);
                game.awardGoldText = Label("Gold", game.sucessPageObj);
            }

            GameObject pausePage = Hidden(Obj("PausePage", root));
            // Actions run in the order given: the game pauses and then the page shows. ContinueBtn
            // resumes and then hides.
            Button("PauseBtn", root, game.GamePause, () => pausePage.SetActive(true));
            Button("ContinueBtn", pausePage, game.GameContinue, () => pausePage.SetActive(false));
            Button("ReplayBtn", pausePage, scenes.EnterSelfScene);
            Button("HomeBtn", pausePage, scenes.EnterMainScene);
        }

        /// <summary>
        /// Text is child 0, so Replay, Home and the next-level button land at x 100, 200 and 300. A
        /// coal page offers the forest, and a forest page offers coal.
        /// </summary>
        static GameObject EndPage(string name, GameObject root, SceneSwitch scenes, bool coal, string text)
        {
            GameObject page = Hidden(Obj(name, root));
            Label("Text", page, text);
            Button("ReplayBtn", page, scenes.EnterSelfScene);
            Button("HomeBtn", page, scenes.EnterMainScene);
            if (coal) Button("ForestBtn", page, scenes.EnterAdventureSceneForest);
            else Button("CoalBtn", page, scenes.EnterAdventureSceneCoal);
            return page;
        }

        /// <summary>DaoJuGroup: the three prop buttons, their counts, masks and effects.</summary>
        static void BuildProps(GameController game, GameObject root)
        {
            GameObject group = Obj("DaoJuGroup", root);
            game.propGroupObj = group;
            game.propDontUseTip = Tip("PropDontUseTip", root, "No props left");
            game.propNum = new UILabel[3];
            game.propMaskBtn = new GameObject[3];
            // Index order here is the order of the prop data below, whose propIds are 1 to 3.
            string[] names = { "FengDeZhuFu", "HuDun", "WuDiFangHu" };
            System.Action[] tips = { game.DontUsePropTipFengDeZhuFu, game.DontUsePropTipHuDun, game.DontUsePropTipWuDiFangHu };
            GameObject[] buttons = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Copying i gives each lambda its own value. The loop variable is shared across
                // iterations, so capturing i would make every button call UseProp(3).
                int kind = i;
                // A click uses the prop and then refreshes the counts.
                buttons[i] = Button(names[i], group, () => game.UseProp(kind), game.UpdatePropNum);
                // Buttons stack down the left side at y 100, 20 and -60.
                buttons[i].transform.localPosition = new Vector3(-559, 100 - 80 * i, 0);
                game.propNum[i] = Label("Num", buttons[i], "0");
                // Each empty button is a later sibling at the same spot as its prop button. When
                // shown, Commands.Covered lets it take the press instead of the prop button.
                game.propMaskBtn[i] = Hidden(Button(names[i] + "Empty", group, tips[i]));
                game.propMaskBtn[i].transform.localPosition = buttons[i].transform.localPosition;
            }

            PropDataFengDeZhuFu wind = buttons[0].Add<PropDataFengDeZhuFu>();
            wind.propId = 1;
            wind.countDownTip = CountDown(buttons[0]);
            // Two of the three prop scripts get masks named after both shield props, each kept on
            // its own button.
            wind.FengDeZhuFuMaskObj = Mask("FengDeZhuFu", buttons[0]);
            wind.effect = Effect("FengDeZhuFuEffect");
            wind.litterSphereObj = Mask("LitterSphere", buttons[0]);

            PropDataHuDun shield = buttons[1].Add<PropDataHuDun>();
            shield.propId = 2;
            shield.HuDunMaskObj = Mask("HuDun", buttons[1]);
            shield.WuDiFangHuMaskObj = Mask("WuDiFangHu", buttons[1]);
            shield.effect = Effect("HuDunEffect");

            PropDataWuDiFangHu invincible = buttons[2].Add<PropDataWuDiFangHu>();
            invincible.propId = 3;
            invincible.countDownTip = CountDown(buttons[2]);
            invincible.WuDiFangHuMaskObj = Mask("WuDiFangHu", buttons[2]);
            invincible.HuDunMaskObj = Mask("HuDun", buttons[2]);
            invincible.effect = Effect("WuDiFangHuEffect");
            invincible.litterSphereObj = Mask("LitterSphere", buttons[2]);
        }

        /// <summary>A sprite over a prop button that its prop turns on while it runs.</summary>
        static GameObject Mask(string name, GameObject button)
        {
            // A hidden child sprite that the prop shows.
            GameObject go = Hidden(Obj(name, button));
            go.Add<UISprite>();
            return go;
        }

        /// <summary>A count-down label under a radial sprite.</summary>
        static UILabel CountDown(GameObject button)
        {
            // The fill sprite is disabled and the label under it is hidden; the label is returned.
            GameObject fill = Obj("CountDownFill", button);
            fill.Add<UISprite>().enabled = false;
            return Hidden(Label("CountDownTip", fill).gameObject).GetComponent<UILabel>();
        }
    }
}
