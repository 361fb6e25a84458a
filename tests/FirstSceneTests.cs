/*
 * Checks the first-run flow. The first launch shows the story page and records BeginStory. A
 * second launch on the same data folder shows the begin page instead, and both launches reach
 * MainScene half a second later.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FirstSceneTests
    {
        [Fact]
        public void StoryShowsOnceThenTheBeginPageLeadsToTheMap()
        {
            using (Game game = new Game())
            {
                Assert.True(Game.Shown("/UI Root/StoryPage"));
                Assert.False(Game.Shown("/UI Root/BeginPage"));
                Assert.Equal("YES", PlayerPrefs.GetString("BeginStory"));
                game.Run("press CloseStory", "wait 0.5");
                Assert.Equal("MainScene", Application.loadedLevelName);

                // Restarting keeps the folder's prefs, so the stored BeginStory now leads to the
                // begin page and MainScene loads without a press.
                game.Start();
                Assert.True(Game.Shown("/UI Root/BeginPage"));
                Assert.False(Game.Shown("/UI Root/StoryPage"));
                game.Run("wait 0.5");
                Assert.Equal("MainScene", Application.loadedLevelName);
            }
        }
    }
}
