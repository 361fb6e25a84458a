/*
 * Covers the other map pages and the features around them: settings, achievements, the daily
 * bonus, roles, ads and their cooldown, the sky and clouds, credits, sharing, analytics, and a
 * standalone smoothing helper. Tests reach the map through Game.OnMap, Game.With or a new Game,
 * then drive it with typed commands and waits. Several tests relaunch with Game.Start on the same
 * folder to check what the stored prefs do in a later run. The analytics test reads
 * umeng_events.txt from the game's folder, and Output captures what commands print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PagesTests
    {
        const string Ui = "/SelectScene/UI Root/";

        [Fact]
        public void SoundAndMusicTogglesStoreTheSettingAndTheSourcesFollow()
        {
            using (Game game = Game.OnMap())
            {
                game.Run("press SettingBtn");
                // The toggle is looked up while the page is open because GameObject.Find returns
                // only active objects. The same reference is reused after the page is reopened.
                GameObject sound = Game.Find(Ui + "SettingGroup/SoundToggle");
                // Pressing both toggles turns them off and stores 0 for each. The toggle's
                // startsActive stays true, and the map's music source is disabled.
                game.Run("press SoundToggle", "press MusicToggle");
                Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
                Assert.Equal(0, PlayerPrefs.GetInt("Music"));
                Assert.True(sound.GetComponent<UIToggle>().startsActive);
                Assert.False(Game.Find("/SelectScene/MainMusic").GetComponent<AudioSource>().enabled);
                // After reopening, the sound toggle's UIPlaySound is off, following the stored
                // Sound value of 0.
                game.Run("press SettingClose", "press SettingBtn");
                Assert.False(sound.GetComponent<UIPlaySound>().enabled);

                // Turning music back on stores 1 and plays the map music again.
                game.Run("press MusicToggle");
                Assert.Equal(1, PlayerPrefs.GetInt("Music"));
                Assert.True(Game.Find("/SelectScene/MainMusic").GetComponent<AudioSource>().isPlaying);

                // In SenLin the stored settings carry over: with sound off RoleRun is disabled,
                // and with music on BackgroundMusic is enabled.
                game.Start("SenLin");
                Assert.False(Game.Find("/MusicAndSound/RoleRun").GetComponent<AudioSource>().enabled);
                Assert.True(Game.Find("/MusicAndSound/BackgroundMusic").GetComponent<AudioSource>().enabled);
            }
        }

        [Fact]
        public void TheAchievementForTheCurrentBandPaysOnceAndHidesPassedTitles()
        {
            // These levels put the player in the HuanBaoXiaoZi band. Within 0.5 s its reward adds
            // 200 to the starting 2000, and its tip shows.
            Action levels = () => { PlayerPrefs.SetString("EnvironmentSystem", "YES"); PlayerPrefs.SetInt("MeiTanFaDianChangLevel", 3); PlayerPrefs.SetInt("ForestLevel", 1); };
            using (Game game = Game.With("MainScene", levels))
            {
                game.Run("wait 0.5");
                Assert.Equal(2200, PlayerPrefs.GetInt("GameGold"));
                Assert.True(Game.Shown(Ui + "HuanBaoXiaoZiTip"));
                // About 2 s later the tip is gone and the title key is stored. The achievements
                // page then hides HuanBaoXiaoZi and still lists HuanBaoZhiYuanZhe.
                game.Run("wait 2");
                Assert.False(Game.Shown(Ui + "HuanBaoXiaoZiTip"));
                Assert.True(PlayerPrefs.HasKey("HuanBaoXiaoZiTitle"));
                game.Run("wait 1", "press CloseGuide");
                game.TakeBonus();
                game.Run("press AchievementBtn");
                Assert.False(Game.Shown(Ui + "AchievementGroup/HuanBaoXiaoZi"));
                Assert.True(Game.Shown(Ui + "AchievementGroup/HuanBaoZhiYuanZhe"));

                // A second run leaves gold at 2200, so the reward is paid once.
                game.Start("MainScene");
                game.Run("wait 3");
                Assert.Equal(2200, PlayerPrefs.GetInt("GameGold"));
            }
            // This run restarts 0.5 s in, while the tip is still up. Gold staying at 2200 shows
            // the payment is kept without waiting for the tip to close.
            using (Game game = Game.With("MainScene", levels))
            {
                game.Run("wait 0.5");
                game.Start("MainScene");
                game.Run("wait 3");
                Assert.Equal(2200, PlayerPrefs.GetInt("GameGold"));
            }
        }

        [Fact]
        public void DailyBonusFollowsTheGuideAndGivesOnePropADay()
        {
            using (Game game = new Game("MainScene"))
            {
                game.Run("wait 3");
                // For a new player the guide comes first, and the bonus panel appears only after
                // CloseGuide.
                Assert.True(Game.Shown("/SelectScene/DailyBonus/NewGuide"));
                Assert.False(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel"));
                game.Run("press CloseGuide");
                Assert.True(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel"));
                int total = PlayerPrefs.GetInt("Prop1") + PlayerPrefs.GetInt("Prop2") + PlayerPrefs.GetInt("Prop3");
                // Pressing all three reward buttons raises the prop total by one, so a single prop
                // is given. The reward tip shows, and 1.5 s later panel and tip are gone and the
                // coal hint appears.
                game.Run("press FengDeZhuFuReward", "press WuDiFangHuReward", "press HuDunReward");
                Assert.Equal(total + 1, PlayerPrefs.GetInt("Prop1") + PlayerPrefs.GetInt("Prop2") + PlayerPrefs.GetInt("Prop3"));
                Assert.True(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel/RewardTip"));
                game.Run("wait 1.5");
                Assert.False(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel"));
                Assert.DoesNotContain("RewardTip", game.Output("show"));
                Assert.False(Game.Shown(Ui + "PreventCollisions"));
                Assert.True(Game.Shown("/SelectScene/DailyBonus/CoalHint"));

                // The same day again: no guide, no bonus, no hint.
                game.Start("MainScene");
                game.Run("wait 1");
                Assert.False(Game.Shown("/SelectScene/DailyBonus/NewGuide"));
                Assert.False(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel"));

                // A new day: one prop is offered again.
                game.Start("MainScene", () => PlayerPrefs.SetInt("BackDataDay", DateTime.UtcNow.Day == 1 ? 2 : 1));
                game.Run("wait 1");
                Assert.True(Game.Shown("/SelectScene/DailyBonus/DailyBonusPanel"));
                game.TakeBonus();
                // After a later day's bonus the coal hint is not shown.
                Assert.False(Game.Shown("/SelectScene/DailyBonus/CoalHint"));
            }
        }

        [Fact]
        public void EachDailyRewardAddsToItsOwnProp()
        {
            using (Game game = new Game("MainScene"))
            {
                game.Run("wait 3");
                string[] rewards = { "FengDeZhuFuReward", "WuDiFangHuReward", "HuDunReward" };
                // Rewards and prop keys are paired by index: FengDeZhuFu adds to Prop1, WuDiFangHu
                // to Prop3 and HuDun to Prop2.
                string[] keys = { "Prop1", "Prop3", "Prop2" };
                for (int child = 0; child < 3; child++)
                {
                    // The loop finds the smallest seed whose System.Random returns child from its
                    // first Next(0, 3). Installed as UnityEngine.Random's generator, that seed
                    // makes the bonus offer reward number child, which the test relies on.
                    int seed = 0;
                    while (new System.Random(seed).Next(0, 3) != child) seed++;
                    Action offer = () => UnityEngine.Random.generator = new System.Random(seed);
                    // For later children, offer runs as the arrangement, after the scene is built
                    // and before its first frame, replacing the seed 7 each launch installs. The
                    // day change makes a bonus due again. For child 0 the first frame has already
                    // run, and the draw is expected when the guide closes.
                    if (child > 0) game.Start("MainScene", () => PlayerPrefs.SetInt("BackDataDay", DateTime.UtcNow.Day == 1 ? 2 : 1), offer);
                    else offer();
                    int before = PlayerPrefs.GetInt(keys[child]);
                    // Later runs have no guide, so a 0.1 s wait lets the panel appear before the
                    // press.
                    game.Run(child == 0 ? "press CloseGuide" : "wait 0.1", "press " + rewards[child]);
                    Assert.Equal(before + 1, PlayerPrefs.GetInt(keys[child]));
                }
            }
        }

        [Fact]
        public void SwipingSwapsTheRolesAndRoleTwoIsBoughtChosenAndSpawned()
        {
            // The player starts with 12000 gold, and the free role is marked InUse when the page
            // opens.
            using (Game game = Game.With("MainScene", () => { PlayerPrefs.SetString("PrimaryGold", "YES"); PlayerPrefs.SetInt("GameGold", 12000); }))
            {
                game.Run("wait 3", "press CloseGuide");
                game.TakeBonus();
                game.Run("press RoleBtn");
                Assert.True(Game.Shown(Ui + "RoleSelectPage/FreeBtn/InUse"));
                // Dragging from x 900 to 300 brings RoleTwo to a fixed position within 1.2 s and
                // hides FreeBtn.
                game.Run("drag 900 100 300 100", "wait 1.2");
                Assert.Equal(new Vector3(46.1f, 24.6f, -16.8f), Game.Find(Ui + "RoleSelectPage/RoleTwo").transform.localPosition);
                Assert.False(Game.Shown(Ui + "RoleSelectPage/FreeBtn"));
                // Paying takes 10000, from 12000 down to 2000, and shows BuySuccess without
                // selecting the role. After 6.1 s the map label reads 2000.
                game.Run("press PayBtn");
                Assert.Equal(2000, PlayerPrefs.GetInt("GameGold"));
                Assert.True(Game.Shown(Ui + "RoleSelectPage/BuySuccess"));
                Assert.False(Game.Shown(Ui + "RoleSelectPage/UseBtn/InUse"));
                game.Run("wait 6.1");
                Assert.Equal("2000", Game.Text(Ui + "GoldText"));
                // UseBtn stores RoleId 1 and marks role two InUse. Dragging back shows FreeBtn
                // with Use rather than InUse.
                game.Run("press UseBtn");
                Assert.Equal(1, PlayerPrefs.GetInt("RoleId"));
                Assert.True(Game.Shown(Ui + "RoleSelectPage/UseBtn/InUse"));
                game.Run("drag 300 100 900 100", "wait 1.2");
                Assert.True(Game.Shown(Ui + "RoleSelectPage/FreeBtn/Use"));

                game.Start("MeiTanFaDianZhan");
                // A level launched afterwards spawns RoleTwo as its current role.
                Assert.Equal("RoleTwo(Clone)", GameController.my.currrentRole.name);
            }
        }

        [Fact]
        public void BuyingRoleTwoWithTooLittleGoldShowsTheTip()
        {
            using (Game game = Game.OnMap())
            {
                // An OnMap player has 2000 gold, short of the 10000 paid above. The tip shows,
                // PayMoney is never stored and the gold is unchanged.
                game.Run("press RoleBtn", "drag 900 100 300 100", "wait 1.2", "press PayBtn");
                Assert.True(Game.Shown(Ui + "RoleSelectPage/RoleGoldNotEnough"));
                Assert.False(PlayerPrefs.HasKey("PayMoney"));
                Assert.Equal(2000, PlayerPrefs.GetInt("GameGold"));
            }
        }

        [Fact]
        public void AFinishedAdPaysAndStartsACooldownKeptAcrossRuns()
        {
            using (Game game = Game.OnMap())
            {
                // A finished ad stores 4000 at once while the label is still counting up (2300
                // after 0.1 s). The watch button hides and the countdown label takes its place.
                game.Run("press AdsBtn", "press GuanKanGuangGao", "wait 0.1");
                Assert.Equal(4000, PlayerPrefs.GetInt("GameGold"));
                Assert.Equal("2300", Game.Text(Ui + "GoldText"));
                Assert.False(Game.Shown(Ui + "UnityAdsGroup/GuanKanGuangGao"));
                Assert.Equal("14分59秒", Game.Text(Ui + "UnityAdsGroup/CountDown"));
                // The countdown falls by two seconds over the 2.1 s wait, and the gold label has
                // reached 4000.
                game.Run("wait 2.1");
                Assert.Equal("14分57秒", Game.Text(Ui + "UnityAdsGroup/CountDown"));
                Assert.Equal("4000", Game.Text(Ui + "GoldText"));
                // Pressing the watch button during the cooldown pays nothing.
                game.Run("press GuanKanGuangGao");
                Assert.Equal(4000, PlayerPrefs.GetInt("GameGold"));
                // After quit and a relaunch, the remaining cooldown is read back from
                // CountDownTime. The 895 to 897 range allows for the seconds spent waiting and
                // relaunching.
                game.Run("quit");

                game.Start("MainScene");
                game.Run("press AdsBtn");
                Assert.False(Game.Shown(Ui + "UnityAdsGroup/GuanKanGuangGao"));
                Assert.InRange(PlayerPrefs.GetInt("CountDownTime"), 895, 897);
            }
        }

        /// <summary>
        /// Case 1: 600 s left and 300 s away leaves about 300, less the 3 s wait. Case 2: 3600 s
        /// away clears a 600 s cooldown. Case 3: 2 s with no away time runs out during the wait.
        /// Case 4: 86100 s is 23 h 55 min, so the stored clock reads five minutes after now, and
        /// the cooldown is still expected to be gone.
        /// </summary>
        [Theory]
        [InlineData(600, 300, 296)]
        [InlineData(600, 3600, 0)]
        [InlineData(2, 0, 0)]
        [InlineData(600, 86100, 0)]
        public void TheCooldownIsRestoredLessTheTimeAwayAndEndsWithTheAdOffered(int countDown, int secondsAway, int left)
        {
            DateTime away = DateTime.UtcNow.AddSeconds(-secondsAway);
            using (Game game = Game.With("MainScene", () =>
            {
                PlayerPrefs.SetString("EnvironmentSystem", "YES");
                PlayerPrefs.SetInt("CountDownTime", countDown);
                if (secondsAway > 0)
                {
                    // Only the hour, minute and second of the UTC time are stored, with no date,
                    // and without zero padding.
                    PlayerPrefs.SetString("systemBackTimeStr", away.Hour + ":" + away.Minute + ":" + away.Second);
                }
            }))
            {
                game.Run("wait 3", "press AdsBtn");
                // The range allows up to 5 s of slack. The watch button shows exactly when nothing
                // is left, and the countdown label shows otherwise.
                Assert.InRange(PlayerPrefs.GetInt("CountDownTime"), left, left + 5);
                Assert.Equal(left == 0, Game.Shown(Ui + "UnityAdsGroup/GuanKanGuangGao"));
                Assert.Equal(left > 0, Game.Shown(Ui + "UnityAdsGroup/CountDown"));
            }
        }

        [Fact]
        public void FirstRunClearsTheSkyThenLaterRunsSetItFromThePollution()
        {
            using (Game game = new Game("MainScene"))
            {
                // On a first run the UI is hidden and the sky's red is 170/255, which the formula
                // below gives at percent 0.
                Assert.False(Game.Shown("/SelectScene/UI Root"));
                Assert.Equal(170f / 255f, Game.Find("/Environment/Sky").renderer.material.color.r, 3);
                game.Run("wait 3");
                // After 3 s the clouds reach 0.22, the formula's value at percent 1, and the UI
                // shows at full alpha.
                Assert.Equal(0.22f, Game.Find("/Environment/Clouds").GetComponent<CS_Cloud>().Fading, 2);
                Assert.True(Game.Shown("/SelectScene/UI Root"));
                Assert.Equal(1f, Game.Find("/SelectScene/UI Root").GetComponent<UIPanel>().alpha, 2);

                PlayerPrefs.SetInt("MeiTanFaDianChangLevel", 3);
                PlayerPrefs.SetInt("ForestLevel", 3);
                game.Start("MainScene");
                Assert.True(Game.Shown("/SelectScene/UI Root"));
                // With the 237.5 reading from these levels, percent = 156.25 / 268.75 ≈ 0.581. Red
                // is then (0.419 × 130 + 40) / 255 ≈ 0.370, and cloud fading is ≈ 0.128.
                float percent = (237.5f - 81.25f) / 268.75f;
                Assert.Equal(((1 - percent) * 130 + 40) / 255f, Game.Find("/Environment/Sky").renderer.material.color.r, 3);
                Assert.Equal(percent * 0.22f, Game.Find("/Environment/Clouds").GetComponent<CS_Cloud>().Fading, 3);
            }
        }

        [Fact]
        public void CreditsScrollAfterASecondAndStopAtTheEnd()
        {
            using (Game game = Game.OnMap())
            {
                game.Run("press AboutBtn", "wait 0.5");
                Transform credits = Game.Find(Ui + "AboutUs/Panel/Credits").transform;
                // After opening and 0.5 s the credits still sit at -409. One more second has moved
                // them up, and after 40 s they rest at 481.56.
                Assert.Equal(-409f, credits.localPosition.y);
                game.Run("wait 1");
                Assert.True(credits.localPosition.y > -409f);
                game.Run("wait 40");
                Assert.Equal(481.56f, credits.localPosition.y);
            }
        }

        [Fact]
        public void ShareSavesTheScreenshotAsAJpegAndPrintsTheResult()
        {
            using (Game game = Game.OnMap())
            {
                // Output collects what the press writes to the console, which includes the share
                // result and a file name ending in 01.jpg.
                string output = game.Output("press ShareBtn");
                Assert.Contains("share result :", output);
                Assert.Contains("01.jpg", output);
            }
        }

        [Fact]
        public void AnalyticsCallsReachTheEventsFile()
        {
            using (Game game = new Game())
            {
                // The 3.5 s wait covers the half second before MainScene loads plus the 3 s
                // opening waited for in the map tests.
                game.Run("press CloseStory", "wait 3.5", "press CloseGuide");
                game.TakeBonus();
                // The first ShopBtn press shows the tip and the second opens the shop. The tap at
                // 380, 360 picks the coal site, which is logged as opencoal before EnterBtn and
                // quit.
                game.Run("press ShopBtn", "press ShopBtn", "press BuyFengDeZhuFu", "pause", "pause", "press ShopClose", "tap 380 360", "wait 1.2", "press EnterBtn", "quit");
                string events = File.ReadAllText(Path.Combine(game.Folder, "umeng_events.txt"));
                // Each call is written as a tab-separated line, and each is checked here as a
                // substring of the file.
                foreach (string call in new[] { "resume\t", "start\tYOUR_UMENG_APP_KEY", "startLevel\tMainScene", "buy\tbuywindblessing\t1\t100", "pause", "event\topencoal", "kill\t" })
                    Assert.Contains(call, events);
                Assert.True(events.IndexOf("\tpause") > events.IndexOf("\tbuy\t"));
                string[] lines = events.Split(Environment.NewLine);
                // The line after the first pause line is a resume with the app key and a further
                // field, so the second pause command resumes.
                int pause = Array.FindIndex(lines, line => line.Contains("\tpause\t"));
                Assert.EndsWith("\tresume\tYOUR_UMENG_APP_KEY\t应用宝", lines[pause + 1]);

                game.Start("Example");
                // In the Example scene the two taps start and finish a level, and the 2 s between
                // them is printed as 2.0.
                string output = game.Output("tap 400 570", "wait 2", "tap 400 370");
                Assert.Contains("Umeng: startLevel your level name", output);
                Assert.Contains("Umeng: finishLevel your level name 2.0", output);
            }
        }

        [Fact]
        public void SmoothFollowerResetsOntoTheTargetAndSettlesOnIt()
        {
            // Time.timeScale is static engine state shared by the tests, so it is set here before
            // the follower runs.
            Time.timeScale = 1;
            SmoothFollowerObj follower = new SmoothFollowerObj(0.1f);
            // An update with reset true returns the target itself and zeroes the velocity.
            Assert.Equal(new Vector3(3, 0, 0), follower.Update(new Vector3(3, 0, 0), 0.02f, true));
            Assert.Equal(Vector3.zero, follower.GetVelocity());
            Vector3 position = Vector3.zero;
            // 300 steps of 0.02 s, 6 s in all, with 0.1 smoothing, bring the position to 5 within
            // two decimals, and GetPosition matches the last result.
            for (int i = 0; i < 300; i++) position = follower.Update(new Vector3(5, 0, 0), 0.02f, false);
            Assert.Equal(5f, position.x, 2);
            Assert.Equal(position, follower.GetPosition());
        }
    }
}
