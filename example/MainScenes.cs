/*
 * Builds the first scene, the analytics sample scene and the main map scene in code. MainScene
 * creates the environment and a camera that carries UILogic, GameAchievement and the ray-cast
 * scripts. Under one UI root it builds the pages, each closed by a button that hides it and calls
 * ClosePreventCollisionsObj, then the daily bonus and the eight-site map. A site index must agree
 * across siteNames, levelKeys, AddLevel and the font array; only sites 1 and 7 are playable.
 * RoleBtn and ShareBtn are made empty and wired later with Wire, once their targets exist.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>The first scene, MainScene and the analytics sample scene, as their scripts look them up.</summary>
    static class MainScenes
    {
        public const string First = "BeginScene";

        public static void Begin()
        {
            // The start scene: a hidden story page whose close button calls the story control.
            Obj("UmengManager").Add<UmengManager>();
            GameObject ui = Obj("UI Root");
            ui.Add<UIPanel>();
            GameObject beginPage = Obj("BeginPage", ui);
            Label("Text", beginPage, "Loading");
            GameObject storyPage = Hidden(Obj("StoryPage", ui));
            Label("Text", storyPage, "Story");
            BeginStoryControl story = Obj("BeginStoryControl").Add<BeginStoryControl>();
            story.BeginPageObj = beginPage;
            story.storyPageObj = storyPage;
            Button("CloseStory", storyPage, story.CloseNewGuide);
        }

        public static void Example()
        {
            Obj("Example").Add<Example>();
        }

        /// <summary>
        /// Same index order as levelKeys, AddLevel and rayCast.mainSceneFonts.
        /// </summary>
        static readonly string[] siteNames =
        {
            "MeiTanJiaGongChang", "MeiTanFaDianZhan", "LianYouChang", "HuaGongChang",
            "HeDianZhan", "TaiYangNengZhan", "ShengWuNengChang", "SenLin",
        };

        /// <summary>
        /// Used as the tag of each site object.
        /// </summary>
        static readonly string[] levelKeys =
        {
            "MeiTanJiaGongChangLevel", "MeiTanFaDianChangLevel", "LianYouChangLevel", "HuaGongChangLevel",
            "HeDianZhanLevel", "TaiYangNengZhanLevel", "ShengWuNengChangLevel", "ForestLevel",
        };

        static Level AddLevel(GameObject site, int index)
        {
            switch (index)
            {
                case 0: return site.Add<LevelDataMeiTanJiaGongChang>();
                case 1: return site.Add<LevelDataMeiTanFaDianChang>();
                case 2: return site.Add<LevelDataLianYouChang>();
                case 3: return site.Add<LevelDataHuaGongChang>();
                case 4: return site.Add<LevelDataHeDianZhan>();
                case 5: return site.Add<LevelDataTaiYangNengZhan>();
                case 6: return site.Add<LevelDataShengWuNengChang>();
                // Index 7, and any index past 6, gets LevelDataSenLin. The casts at the end of
                // MainScene depend on this.
                default: return site.Add<LevelDataSenLin>();
            }
        }

        public static void MainScene()
        {
            // Prefabs the scripts instantiate.
            GameObject lockModel = Engine.Prefab(Obj("LockModel"));
            GameObject portal = Engine.Prefab(Obj("ChuanSongMen"));
            GameObject achievementEffect = Effect("AchievementEffect");

            GameObject environment = Obj("Environment");
            EnvironmentSystemControl environmentControl = environment.Add<EnvironmentSystemControl>();
            Obj("Clouds", environment).Add<CS_Cloud>();
            GameObject sky = Obj("Sky", environment);
            sky.Add<Renderer>();

            GameObject select = Obj("SelectScene");
            // The camera is at (0, 205, -600) and the sites at y 205, z 0. PreventCollisions, 4000
            // by 4000, sits between them at z -500.
            GameObject camObj = Obj("Main Camera", select, 0, 205, -600);
            camObj.tag = "MainCamera";
            Camera cam = camObj.Add<Camera>();
            UILogic ui = camObj.Add<UILogic>();
            GameAchievement achievement = camObj.Add<GameAchievement>();
            RayCastControl rayCast = camObj.Add<RayCastControl>();
            camObj.Add<RayCastJudge>().cam = cam;

            AudioSource music = Music("MainMusic", select);
            GameObject clickSound = Obj("ClickSound", select);
            clickSound.Add<AudioSource>();
            clickSound.Add<UIPlaySound>();
            clickSound.Add<SoundControl>().soundType = SourceType.音效;

            GameObject root = Obj("UI Root", select);
            root.Add<UIPanel>();
            // It starts hidden, and the shop, settings, achievements, ads, roles and about pages
            // all close it.
            GameObject prevent = Hidden(Obj("PreventCollisions", root, 0, 205, -500));
            prevent.tag = "PreventCollisions";
            prevent.Box(4000, 4000, 1);
            GameObject grayBg = Hidden(Obj("GrayBg", root));
            grayBg.Add<UISprite>();

            ui.PreventCollisionsObj = prevent;
            ui.grayBgObj = grayBg;
            ui.goldTextMainScene = Label("GoldText", root, "0");
            ui.mainSceneGoldIcon = Obj("GoldIcon", root).Tween<TweenScale>();
            ui.PMValue = Label("PMValue", root);
            ui.barValue = Obj("PMBar", root).Add<UISprite>();

            // The menu: its buttons slide out of the bar.
            GameObject menu = Obj("MainMenu", root);
            GameObject bar = Obj("ButtonBar", menu);
            // The bar slides from y -300 to 0 in 0.3 s.
            TweenPosition barTween = bar.Tween<TweenPosition>();
            barTween.from = new Vector3(0, -300, 0);
            barTween.to = new Vector3(0, 0, 0);
            barTween.duration = 0.3f;
            ui.tweenPosBtn = bar;
            Button("ShrinkBtn", menu, ui.BtnShrink);
            // Buttons in the bar land at x 0, 100, 200 and so on by sibling count, from ShopBtn at
            // 0 to ShareBtn at 600.
            Button("ShopBtn", bar, ui.EnterShopPage);
            Button("SettingBtn", bar, ui.EnterSettingPage);
            Button("AchievementBtn", bar, ui.EnterAchievementPage);
            Button("AdsBtn", bar, ui.EnterAdsPage);
            // Made without actions; Wire gives it its handlers once the role page exists.
            GameObject roleBtn = Button("RoleBtn", bar);
            Button("AboutBtn", bar, ui.EnterAboutUsPage);
            GameObject shareBtn = Button("ShareBtn", bar);
            GameObject enterBtn = Hidden(Button("EnterBtn", root, ui.EnterAdventureScene));
            rayCast.enterSceneObj = enterBtn;

            // Shop.
            GameObject shop = Page("ShopGroup", root);
            ui.shopGroupObj = shop;
            Label("ShopHint", shop, "Props help in the adventure");
            ui.goldText = Label("ShopGoldText", shop, "0");
            ui.shopGoldIcon = Obj("ShopGoldIcon", shop).Tween<TweenScale>();
            PropShop propShop = shop.Add<PropShop>();
            string[] propNames = { "FengDeZhuFu", "HuDun", "WuDiFangHu" };
            // Prices 100, 200 and 600 go with propIds 1 to 3, the same ids as the adventure props.
            int[] prices = { 100, 200, 600 };
            propShop.props = new Prop[3];
            propShop.numText = new UILabel[3];
            propShop.numTweenScale = new TweenScale[3];
            for (int i = 0; i < 3; i++)
            {
                // Items stack down by 60: y 0, -60 and -120.
                GameObject item = Obj(propNames[i] + "Item", shop, 0, -60 * i, 0);
                Prop prop = item.Add<Prop>();
                prop.propId = i + 1;
                prop.propPrice = prices[i];
                propShop.props[i] = prop;
                propShop.numText[i] = Label("Num", item, "0");
                TweenScale pulse = propShop.numText[i].gameObject.Tween<TweenScale>();
                pulse.from = Vector3.one * 1.5f;
                pulse.duration = 0.3f;
                propShop.numTweenScale[i] = pulse;
            }
            // Each buy button is a child of its item and runs, in order: buy, refresh counts,
            // pulse the count, SetDynamicNumTen, and refresh the gold.
            Button("BuyFengDeZhuFu", propShop.props[0].gameObject, propShop.BuyPropFengDeZhuFu, propShop.UpdatePropNum, propShop.FengDeZhuFuNumTween, ui.SetDynamicNumTen, ui.UpdateGameGold);
            Button("BuyHuDun", propShop.props[1].gameObject, propShop.BuyPropHuDun, propShop.UpdatePropNum, propShop.HuDunNumTween, ui.SetDynamicNumTen, ui.UpdateGameGold);
            Button("BuyWuDiFangHu", propShop.props[2].gameObject, propShop.BuyPropTianDiFangHu, propShop.UpdatePropNum, propShop.WuDiFangHuNumTween, ui.SetDynamicNumTen, ui.UpdateGameGold);
            propShop.GoldIsNotEnoughObj = Tip("GoldIsNotEnough", shop, "Not enough gold");
            // The close pattern every page uses: hide the page, then hide PreventCollisions.
            Button("ShopClose", shop, () => shop.SetActive(false), ui.ClosePreventCollisionsObj);
            GameObject shopTip = Hidden(Obj("ShopTip", root));
            ui.shopTipObj = shopTip;
            Label("Text", shopTip, "Buy props with gold here");
            Button("ShopTipOk", shopTip, ui.EnterShopPage);

            // Settings.
            GameObject settings = Page("SettingGroup", root);
            ui.settingGroupObj = settings;
            Setting setting = settings.Add<Setting>();
            setting.soundObj = Button("SoundToggle", settings, setting.SetSound);
            setting.soundObj.Add<UIToggle>();
            setting.soundObj.Add<UIPlaySound>();
            setting.soundObj.Add<SoundControl>().soundType = SourceType.音效;
            setting.musicObj = Button("MusicToggle", settings, setting.SetMusic);
            setting.musicObj.Add<UIToggle>();
            setting.mainSceneBgMusicObj = music.gameObject;
            Button("SettingClose", settings, () => settings.SetActive(false), ui.ClosePreventCollisionsObj);

            // Achievements: the titles on the page, the tips that pay.
            GameObject achievements = Page("AchievementGroup", root);
            ui.achievementGroupObj = achievements;
            string[] titles = { "HuanBaoXiaoZi", "HuanBaoZhiYuanZhe", "HuanBaoDaRen", "HuanBaoWeiShi", "HuanBaoYingXiong", "HuanBaoDaShi" };
            achievement.achievementUIObjs = new GameObject[6];
            achievement.achievementObjs = new GameObject[6];
            // Each title appears twice: as a label on the page, and as a hidden tip under the
            // root.
            for (int i = 0; i < 6; i++)
            {
                achievement.achievementUIObjs[i] = Label(titles[i], achievements, titles[i]).gameObject;
                achievement.achievementObjs[i] = Hidden(Label(titles[i] + "Tip", root, titles[i]).gameObject);
            }
            achievement.achievementEffect = achievementEffect;
            Button("AchievementClose", achievements, () => achievements.SetActive(false), ui.ClosePreventCollisionsObj);

            // Rewarded ads: the cooldown runs on an object that stays active.
            UnityAdsFunc adsFunc = Obj("UnityAds", root).Add<UnityAdsFunc>();
            GameObject ads = Page("UnityAdsGroup", root);
            ui.unityAdsGroup = ads;
            ads.Add<UnityAdsControl>();
            adsFunc.kanGuangGaoBtnObj = Button("GuanKanGuangGao", ads, adsFunc.ShowAds);
            adsFunc.countDownObj = Label("CountDown", ads).gameObject;
            Button("AdsClose", ads, () => ads.SetActive(false), ui.ClosePreventCollisionsObj);

            // Role select.
            GameObject rolePage = Hidden(Obj("RoleSelectPage", root));
            RoleSelectControl roles = rolePage.Add<RoleSelectControl>();
            roles.cam = cam;
            // The out parameter writes the model's Animator straight into the role control.
            roles.roleOne = RoleModel("RoleOne", rolePage, new Vector3(46.1f, 24.6f, -16.8f), out roles.roleOneAnim);
            roles.roleTwo = RoleModel("RoleTwo", rolePage, new Vector3(-0.05f, 0, 0), out roles.roleTwoAnim);
            // The free button selects role one, shows success and rechecks the button states; the
            // use button below does the same for role two.
            roles.freeBtn = Button("FreeBtn", rolePage, roles.SetRoleOne, roles.SetSuccess, roles.BtnSetStateJudge);
            Label("Use", roles.freeBtn, "Use");
            Hidden(Label("InUse", roles.freeBtn, "In use").gameObject);
            // Pay and use start hidden, so only the free button is shown at first.
            roles.payMoneyBtn = Hidden(Button("PayBtn", rolePage, roles.BuyRole, ui.SetDynamicNumOneHundred, ui.UpdateGameGold));
            roles.useBtn = Hidden(Button("UseBtn", rolePage, roles.SetRoleTwo, roles.SetSuccess, roles.BtnSetStateJudge));
            Label("Use", roles.useBtn, "Use");
            Hidden(Label("InUse", roles.useBtn, "In use").gameObject);
            roles.goldNotEnoughTip = Tip("RoleGoldNotEnough", rolePage, "Not enough gold");
            roles.buySuccessTip = Tip("BuySuccess", rolePage, "Bought");
            roles.setSuccessTip = Tip("SetSuccess", rolePage, "Chosen");
            roles.gameGoldNumText = Label("RoleGoldText", rolePage, "0");
            roles.goldIcon = Obj("RoleGoldIcon", rolePage).Tween<TweenScale>();
            // Wire adds the handlers to RoleBtn, which was made earlier with none.
            Wire(roleBtn, () => rolePage.SetActive(true), ui.EnterRoleSelectPage);
            Button("RoleClose", rolePage, () => rolePage.SetActive(false), ui.ClosePreventCollisionsObj);

            // About us: the credits scroll inside a clipped panel.
            GameObject about = Hidden(Obj("AboutUs", root));
            ui.aboutUsObj = about;
            GameObject panel = Obj("Panel", about);
            panel.Add<UIPanel>();
            // The credits start at y -409 inside their own panel.
            GameObject credits = Obj("Credits", panel, 0, -409, 0);
            credits.Add<UILabel>().text = "Credits";
            credits.Add<AboutUsControl>();
            Button("AboutClose", about, () => about.SetActive(false), ui.ClosePreventCollisionsObj);

            // The locked-site tips.
            ui.UITipComingSoon = Tip("UITipComingSoon", root, "Coming soon");
            Button("CloseComingSoon", ui.UITipComingSoon, ui.CloseUITipComingSoon);
            ui.UITipUnlockScene = Tip("UITipUnlockScene", root, "Finish the coal plant first");
            Button("CloseUnlockScene", ui.UITipUnlockScene, ui.CloseUITipUnlockScene);

            // Daily bonus, with the first-run guide.
            GameObject bonusRoot = Obj("DailyBonus", select);
            DailyBonus bonus = bonusRoot.Add<DailyBonus>();
            GameObject bonusPanel = Hidden(Obj("DailyBonusPanel", bonusRoot));
            bonusPanel.Add<UISprite>();
            bonusPanel.Tween<TweenScale>();
            bonusPanel.Tween<TweenAlpha>();
            bonus.dailyBonusObj = Obj("Rewards", bonusPanel);
            // Each reward button grants its prop and then shows the success tip; all three start
            // hidden.
            Hidden(Button("FengDeZhuFuReward", bonus.dailyBonusObj, bonus.FengDeZhuFuGetReward, bonus.GetRewardSuccessTip));
            Hidden(Button("WuDiFangHuReward", bonus.dailyBonusObj, bonus.WuDiFangHuGetReward, bonus.GetRewardSuccessTip));
            Hidden(Button("HuDunReward", bonus.dailyBonusObj, bonus.HuDunGetReward, bonus.GetRewardSuccessTip));
            bonus.getRewardSuccessTip = Hidden(Label("RewardTip", bonusPanel, "Got it").gameObject);
            bonus.newGuideObj = Hidden(Obj("NewGuide", bonusRoot));
            bonus.newGuideObj.Add<UISprite>();
            bonus.newGuideObj.Tween<TweenScale>();
            TweenAlpha guideAlpha = bonus.newGuideObj.Tween<TweenAlpha>();
            guideAlpha.from = 1;
            guideAlpha.to = 0;
            guideAlpha.duration = 0.5f;
            Label("Text", bonus.newGuideObj, "Tap a site, then enter it");
            Button("CloseGuide", bonus.newGuideObj, bonus.CloseNewGuide);
            bonus.meiTanFaDianZhanObj = Hidden(Label("CoalHint", bonusRoot, "Start at the coal plant").gameObject);
            bonus.PreventCollisionsObj = prevent;

            environmentControl.UIRootObj = root;
            environmentControl.dailyBonusObj = bonusRoot;
            environmentControl.skyBoxObj = sky;
            environmentControl.uILogic = ui;

            ShareSDKScript share = Obj("ShareSDK", select).Add<ShareSDKScript>();
            Wire(shareBtn, share.ShareWeiXin);
            Obj("UmengTJ", select).Add<UmengTJ>();

            // The map: one child per site, in the order of RayCastControl's fonts.
            GameObject map = Obj("MainScene");
            WorldMapScript world = map.Add<WorldMapScript>();
            world.levels = new Level[8];
            rayCast.mainSceneFonts = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                // Only the coal plant (index 1) and the forest (index 7) are playable.
                bool playable = i == 1 || i == 7;
                // x = -350 + 100 × i puts site 0 at -350 and site 7 at 350.
                GameObject site = Obj(siteNames[i], map, -350 + 100 * i, 205, 0);
                site.tag = levelKeys[i];
                site.Box(60, 60, 60);
                site.Tween<TweenPosition>();
                Level level = AddLevel(site, i);
                // Playable sites show the unlock tip; the rest show the coming-soon tip.
                level.UITipObj = playable ? ui.UITipUnlockScene : ui.UITipComingSoon;
                level.PreventCollisionsObj = prevent;
                level.levelShows = new GameObject[3];
                for (int j = 0; j < 3; j++)
                {
                    level.levelShows[j] = Obj(j.ToString(), site);
                    Obj("Leaf", level.levelShows[j]);
                }
                // A playable site's label object takes the site's name, the others are named
                // "Font"; all show the site name.
                GameObject font = Hidden(Label(playable ? siteNames[i] : "Font", site, siteNames[i]).gameObject);
                font.Add<LookAtCamera>();
                rayCast.mainSceneFonts[i] = font;

                GameObject model = Obj("Model", site);
                model.Add<Renderer>();
                MainSceneColorChange colour = model.Add<MainSceneColorChange>();
                colour.coloursMat = new Material("Colours");
                colour.grayMat = new Material("Gray");
                colour.light = Obj("Light", model).Add<Light>();

                GameObject smog = Obj("Smog", site);
                smog.Add<ParticlesPMControl>();
                Obj("Particles", smog).Add<ParticleScaler>();

                // Playable sites get a portal spawner with the portal prefab; the rest get a lock
                // with the lock prefab.
                if (playable) Obj("Portal", site).Add<InstantiateCSM>().chuanSongMenObj = portal;
                else Obj("Lock", site).Add<LockControl>().lockObj = lockModel;
                world.levels[i] = level;
            }
            GameObject[] groups = new GameObject[4];
            for (int g = 0; g < 4; g++)
            {
                // The sites are the map's only children, added in index order, so child 7 is
                // SenLin. Each of its four groups holds a tree tagged Trees.
                groups[g] = Obj("GroupLevel" + g, map.transform.GetChild(7).gameObject);
                GameObject tree = Obj("Tree", groups[g]);
                tree.tag = "Trees";
                tree.Add<Renderer>();
                tree.Add<SenLinColorChange>();
            }
            ((LevelDataSenLin)world.levels[7]).groupLevels = groups;
            GameObject[] coalGroups = new GameObject[4];
            // Child 1 is the coal site; its four groups are empty objects.
            for (int g = 0; g < 4; g++) coalGroups[g] = Obj("GroupLevel" + g, map.transform.GetChild(1).gameObject);
            ((LevelDataMeiTanFaDianChang)world.levels[1]).groupLevels = coalGroups;
        }

        /// <summary>A role on the select page: its slot tween, the spinning Role child and the animated model.</summary>
        static TweenPosition RoleModel(string name, GameObject page, Vector3 slot, out Animator animator)
        {
            // The holder starts at its slot with a disabled position tween, which is returned. Its
            // Role child loops a full turn once its rotation tween is played.
            GameObject holder = Obj(name, page, slot.x, slot.y, slot.z);
            TweenPosition move = holder.Tween<TweenPosition>();
            GameObject role = Obj("Role", holder);
            role.tag = "Role";
            TweenRotation spin = role.Tween<TweenRotation>();
            spin.to = new Vector3(0, 360, 0);
            spin.style = UITweener.Style.Loop;
            animator = Obj("Model", role).Add<Animator>();
            return move;
        }
    }
}
