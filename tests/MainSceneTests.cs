/*
 * Exercises the map scene through the Game helper. Each test launches MainScene, either after
 * writing prefs in a first run with Game.With or as a plain new player via Game.OnMap, then drives
 * it with typed press, tap, drag and wait commands. Assertions read back PlayerPrefs alongside the
 * live objects under the scene's UI root and its site markers, so stored values and what is drawn
 * are checked together. Each Game here starts on a new temporary folder.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MainSceneTests
    {
        const string Ui = "/SelectScene/UI Root/";

        [Fact]
        public void GoldStartsAt2000AndTheLabelsCountToTheStoredGold()
        {
            using (Game game = new Game("MainScene"))
            {
                // A new player starts with 2000 gold, and the 3-second wait lets the map's opening
                // finish before the label is read.
                game.Run("wait 3");
                Assert.Equal(2000, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal("2000", Game.Text(Ui + "GoldText"));
                // Writing 2050 straight into prefs makes the label count toward it rather than
                // jump: 0.06 s later it reads 2020, part way from 2000.
                PlayerPrefs.SetInt("GameGold", 2050);
                game.Run("press CloseGuide", "press ShopBtn", "press ShopTipOk", "wait 0.06");
                Assert.Equal("2020", Game.Text(Ui + "GoldText"));
                // The buy takes 100 from 2050, leaving 1950, and after a second both the map label
                // and the shop label have caught up.
                game.Run("press BuyFengDeZhuFu", "wait 1");
                Assert.Equal("1950", Game.Text(Ui + "GoldText"));
                Assert.Equal("1950", Game.Text(Ui + "ShopGroup/ShopGoldText"));
                PlayerPrefs.SetInt("GameGold", 1975);
                // From 1975, a finished ad adds 2000, so after 1.2 s the label settles at 3975.
                game.Run("press AdsBtn", "press GuanKanGuangGao", "wait 1.2");
                Assert.Equal("3975", Game.Text(Ui + "GoldText"));
            }
        }

        [Fact]
        public void AirQualityFollowsTheStoredLevels()
        {
            using (Game game = new Game("MainScene"))
            {
                game.Run("wait 3");
                // With no levels stored, the reading is 350.0 and the bar is full.
                Assert.Equal("350.0", Game.Text(Ui + "PMValue"));
                Assert.Equal(1f, Game.Find(Ui + "PMBar").GetComponent<UISprite>().fillAmount, 3);
            }
            // Game.With writes both levels in a first run, then relaunches MainScene on the same
            // folder so the scene reads them at start.
            using (Game game = Game.With("MainScene", () => { PlayerPrefs.SetInt("MeiTanFaDianChangLevel", 3); PlayerPrefs.SetInt("ForestLevel", 3); }))
            {
                game.Run("wait 3");
                Assert.Equal("237.5", Game.Text(Ui + "PMValue"));
                // The fill matches (237.5 - 81.25) / 268.75 ≈ 0.581, the same ratio that puts the
                // default 350 at a full bar. The show command prints it.
                Assert.Contains("PMBar fill 0.581", game.Output("show"));
            }
        }

        /// <summary>
        /// Site(i) is the i-th child of /MainScene. In these tests index 1 follows
        /// MeiTanFaDianChangLevel, index 7 is the forest and index 0 carries a lock.
        /// </summary>
        static GameObject Site(int i) { return GameObject.Find("/MainScene").transform.GetChild(i).gameObject; }
        /// <summary>
        /// LeafOn reads the Leaf under the child named by the number. A site at level n is expected
        /// to have leaves 0 to n-1 on.
        /// </summary>
        static bool LeafOn(int site, int show) { return Site(site).transform.Find(show + "/Leaf").gameObject.activeSelf; }

        [Fact]
        public void MarkersShowUnlockLeavesGroupsAndTints()
        {
            // At coal level 2, the site shows two leaves and GroupLevel2 rather than GroupLevel0.
            // It gets the Colours material with its light, a portal, and a smog particle scale of
            // 2.
            using (Game game = Game.With("MainScene", () => PlayerPrefs.SetInt("MeiTanFaDianChangLevel", 2)))
            {
                game.Run("wait 3");
                // Starting the scene stores the unlock key, although the setup only wrote a level.
                Assert.True(PlayerPrefs.HasKey("MeiTanFaDianZhanUnlocked"));
                Assert.True(LeafOn(1, 0) && LeafOn(1, 1) && !LeafOn(1, 2));
                Assert.True(Site(1).transform.Find("GroupLevel2").gameObject.activeSelf);
                Assert.False(Site(1).transform.Find("GroupLevel0").gameObject.activeSelf);
                Assert.Equal("Colours", Site(1).transform.Find("Model").renderer.material.name);
                Assert.True(Site(1).transform.Find("Model/Light").gameObject.activeSelf);
                Assert.NotNull(Site(1).transform.Find("Portal/ChuanSongMen(Clone)"));
                Assert.Equal(2f, Site(1).transform.Find("Smog/Particles").GetComponent<ParticleScaler>().particleScale);

                // The forest is locked: no leaves, only its first group, yellow groups and grey trees.
                Assert.False(Site(7).transform.Find("0").gameObject.activeSelf);
                Assert.True(Site(7).transform.Find("GroupLevel0").gameObject.activeSelf);
                Assert.False(Site(7).transform.Find("GroupLevel1").gameObject.activeSelf);
                // 84/255 is the red channel expected on the trees of a locked forest.
                Assert.Equal(84f / 255f, Site(7).transform.Find("GroupLevel0/Tree").renderer.material.color.r, 3);
                Assert.Equal("Gray", Site(7).transform.Find("Model").renderer.material.name);
                Assert.False(Site(7).transform.Find("Model/Light").gameObject.activeSelf);
                Assert.NotNull(Site(0).transform.Find("Lock/LockModel(Clone)"));
                // The locked site 0 gets a smog scale of 4, against 2 for the unlocked level-2
                // site above.
                Assert.Equal(4f, Site(0).transform.Find("Smog/Particles").GetComponent<ParticleScaler>().particleScale);
            }
        }

        [Fact]
        public void UnlockedForestTreesTurnYellowBelowLevelTwo()
        {
            // The forest is unlocked at level 1. Its GroupLevel1 trees get a green channel of
            // 216/255, and only leaf 0 is on.
            using (Game game = Game.With("MainScene", () => { PlayerPrefs.SetString("SenLinUnlocked", "SenLin"); PlayerPrefs.SetInt("ForestLevel", 1); }))
            {
                game.Run("wait 3");
                Color tree = Site(7).transform.Find("GroupLevel1/Tree").renderer.material.color;
                Assert.Equal(216f / 255f, tree.g, 3);
                Assert.True(Site(7).transform.Find("GroupLevel1").gameObject.activeSelf);
                Assert.True(LeafOn(7, 0) && !LeafOn(7, 1));
            }
        }

        [Fact]
        public void TappingAnUnlockedSiteRemembersItAndEnteringLoadsIt()
        {
            using (Game game = Game.With("MainScene", () => PlayerPrefs.SetString("SenLinUnlocked", "SenLin")))
            {
                game.Run("wait 3", "press CloseGuide");
                game.TakeBonus();
                // The tap at 1004, 360 lands on the forest (Site 7). After 1.2 s the forest stands
                // at y 220 while Site 1 is at 205, and the forest's SenLin child is active.
                game.Run("tap 1004 360", "wait 1.2");
                Assert.Equal("SenLin", PlayerPrefs.GetString("EnterWhichOneScene"));
                Assert.Equal(220f, Site(7).transform.localPosition.y, 2);
                Assert.Equal(205f, Site(1).transform.localPosition.y, 2);
                Assert.True(Site(7).transform.Find("SenLin").gameObject.activeSelf);
                // EnterBtn loads the remembered scene and logs openforest to umeng_events.txt in
                // the game's folder.
                game.Run("press EnterBtn");
                Assert.Equal("SenLin", Application.loadedLevelName);
                Assert.Contains("event\topenforest", System.IO.File.ReadAllText(game.Folder + "/umeng_events.txt"));
            }
        }

        [Fact]
        public void TappingALockedSiteShowsItsTipAndIsNotRemembered()
        {
            using (Game game = Game.OnMap())
            {
                // An OnMap player's forest is locked, so the same tap shows the unlock tip and no
                // EnterBtn. The remembered scene stays MeiTanFaDianZhan rather than the forest.
                game.Run("tap 1004 360", "wait 0.5");
                Assert.True(Game.Shown(Ui + "UITipUnlockScene"));
                Assert.False(Game.Shown(Ui + "EnterBtn"));
                Assert.Equal("MeiTanFaDianZhan", PlayerPrefs.GetString("EnterWhichOneScene"));
                // Closing fades the tip to alpha 0 within 1.1 s, and the object stays findable.
                // The PreventCollisions blocker is gone.
                game.Run("press CloseUnlockScene", "wait 1.1");
                Assert.Equal(0f, Game.Find(Ui + "UITipUnlockScene").GetComponent<UISprite>().alpha, 3);
                Assert.False(Game.Shown(Ui + "PreventCollisions"));
                // The tap at 276, 360 hits a site that answers with the coming-soon tip.
                game.Run("tap 276 360", "wait 0.5");
                Assert.True(Game.Shown(Ui + "UITipComingSoon"));
            }
        }

        [Fact]
        public void MenuPagesOpenOneAtATimeAndTheBarSlides()
        {
            // Each menu button hides the page opened before it. PreventCollisions stays up while
            // any page is open and goes when RoleClose is pressed.
            using (Game game = Game.OnMap())
            {
                game.Run("press SettingBtn", "wait 0.5");
                Assert.True(Game.Shown(Ui + "SettingGroup") && Game.Shown(Ui + "PreventCollisions"));
                // After 0.5 s the settings page has scaled up to 1.
                Assert.Equal(1f, Game.Find(Ui + "SettingGroup").transform.localScale.x, 3);
                game.Run("press AchievementBtn");
                Assert.False(Game.Shown(Ui + "SettingGroup"));
                Assert.True(Game.Shown(Ui + "AchievementGroup"));
                game.Run("press AdsBtn");
                Assert.True(Game.Shown(Ui + "UnityAdsGroup") && !Game.Shown(Ui + "AchievementGroup"));
                game.Run("press AboutBtn");
                Assert.True(Game.Shown(Ui + "AboutUs") && !Game.Shown(Ui + "UnityAdsGroup"));
                game.Run("press RoleBtn");
                Assert.True(Game.Shown(Ui + "RoleSelectPage") && !Game.Shown(Ui + "AboutUs"));
                game.Run("press RoleClose");
                Assert.False(Game.Shown(Ui + "PreventCollisions"));

                // The shop's first press only shows its tip.
                game.Run("press ShopBtn");
                Assert.True(Game.Shown(Ui + "ShopTip") && Game.Shown(Ui + "GrayBg"));
                Assert.False(Game.Shown(Ui + "ShopGroup"));
                // The second press opens the shop and removes the tip, the grey background and the
                // shop hint, while the blocker is shown.
                game.Run("press ShopBtn");
                Assert.True(Game.Shown(Ui + "ShopGroup") && Game.Shown(Ui + "PreventCollisions"));
                Assert.False(Game.Shown(Ui + "ShopTip") || Game.Shown(Ui + "GrayBg") || Game.Shown(Ui + "ShopGroup/ShopHint"));

                // The first ShrinkBtn press is checked with no wait and the bar is already at
                // -300. Each later press flips the bar between 0 and -300 within 0.5 s.
                game.Run("press ShrinkBtn");
                Assert.Equal(-300f, Game.Find(Ui + "MainMenu/ButtonBar").transform.localPosition.y, 2);
                game.Run("press ShrinkBtn", "wait 0.5");
                Assert.Equal(0f, Game.Find(Ui + "MainMenu/ButtonBar").transform.localPosition.y, 2);
                game.Run("press ShrinkBtn", "wait 0.5");
                Assert.Equal(-300f, Game.Find(Ui + "MainMenu/ButtonBar").transform.localPosition.y, 2);
            }
        }

        /// <summary>
        /// Storing AlreadyEnterShop skips the first-press tip, so the single ShopBtn press below
        /// opens the shop. The optional setup runs in the same first run, after that flag.
        /// </summary>
        static Game InShop(Action setup = null)
        {
            Game game = Game.With("MainScene", () => { PlayerPrefs.SetString("AlreadyEnterShop", "Yes"); if (setup != null) setup(); });
            game.Run("wait 3", "press CloseGuide");
            game.TakeBonus();
            game.Run("press ShopBtn");
            return game;
        }

        [Fact]
        public void ShopSellsEachPropForItsPrice()
        {
            using (Game game = InShop())
            {
                int gold = PlayerPrefs.GetInt("GameGold");
                int[] counts = { PlayerPrefs.GetInt("Prop1"), PlayerPrefs.GetInt("Prop2"), PlayerPrefs.GetInt("Prop3") };
                game.Run("press BuyFengDeZhuFu");
                // Right after a buy, the count label is scaled above 1. A second later it is back
                // at 1.
                Assert.True(Game.Find(Ui + "ShopGroup/FengDeZhuFuItem/Num").transform.localScale.x > 1);
                // Buying all three props costs 900. With FengDeZhuFu at 100, HuDun and WuDiFangHu
                // share the other 800. FengDeZhuFu maps to Prop1, HuDun to Prop2 and WuDiFangHu to
                // Prop3.
                game.Run("press BuyHuDun", "press BuyWuDiFangHu", "wait 1");
                Assert.Equal(gold - 900, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal(new[] { counts[0] + 1, counts[1] + 1, counts[2] + 1 }, new[] { PlayerPrefs.GetInt("Prop1"), PlayerPrefs.GetInt("Prop2"), PlayerPrefs.GetInt("Prop3") });
                Assert.Equal((counts[1] + 1).ToString(), Game.Text(Ui + "ShopGroup/HuDunItem/Num"));
                Assert.Equal(1f, Game.Find(Ui + "ShopGroup/FengDeZhuFuItem/Num").transform.localScale.x, 3);
                Assert.Equal((gold - 900).ToString(), Game.Text(Ui + "ShopGroup/ShopGoldText"));
            }
        }

        [Fact]
        public void BuyingWithTooLittleGoldShowsTheTipAndKeepsTheGold()
        {
            // The setup stores PrimaryGold alongside 150 gold, and the shop opens with that 150,
            // as the checks below expect.
            using (Game game = InShop(() => { PlayerPrefs.SetString("PrimaryGold", "YES"); PlayerPrefs.SetInt("GameGold", 150); }))
            {
                int shields = PlayerPrefs.GetInt("Prop2");
                // HuDun costs more than 150, so neither gold nor Prop2 changes and the tip shows.
                // After 2.1 s the tip is gone.
                game.Run("press BuyHuDun");
                Assert.True(Game.Shown(Ui + "ShopGroup/GoldIsNotEnough"));
                Assert.Equal(150, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal(shields, PlayerPrefs.GetInt("Prop2"));
                game.Run("wait 2.1");
                Assert.False(Game.Shown(Ui + "ShopGroup/GoldIsNotEnough"));
                // FengDeZhuFu at 100 fits the 150, leaving 50.
                game.Run("press BuyFengDeZhuFu");
                Assert.Equal(50, PlayerPrefs.GetInt("GameGold"));
            }
        }
    }
}
