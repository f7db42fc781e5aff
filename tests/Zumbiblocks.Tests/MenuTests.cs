/*
 * Tests for the main menu and the profile. They cover first-run defaults kept in PlayerPrefs, a
 * changed option surviving a restart from the same prefs path, the menu buttons and their
 * gamestates, and a scripted start that skips malformed commands.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class MenuTests
    {
        [Fact]
        public void FirstRunSavesTheDefaultsAndAChangedProfileSurvivesARestart()
        {
            sc_gamecontrol gc = Play.Start();
            // The prefs path is kept so that the second Start reads the same saved profile.
            string prefs = PlayerPrefs.path;
            Assert.Equal(1, PlayerPrefs.GetInt("ZB_v001_start", 0));
            Assert.Equal(100, PlayerPrefs.GetInt("ZB_v001_money", 0));
            Assert.Equal(8, PlayerPrefs.GetInt("ZB_v001_invent1", -1));
            Assert.True(Play.Shows("100 $"));

            Play.Click("Options");
            Play.Click("Controls");
            Play.Click("Auto reload");
            Play.Click("Back");
            Assert.True(gc.autoreload);

            gc = Play.Start(prefs);
            Assert.True(gc.autoreload);
            Assert.Equal(100, gc.money);
            Assert.Equal("player", gc.playernick);
        }

        [Fact]
        public void MainMenuButtonsLeadWhereTheCodeSaysAndBackReturns()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            // The menu buttons lead to Play 24, Shop 19 and Options 9, and Back returns to 0.
            Assert.Equal(24, gc.gamestate);
            Assert.True(Play.Shows("Quick game"));
            Play.Click("Back");
            Assert.Equal(0, gc.gamestate);
            Play.Click("Shop and profile");
            Assert.Equal(19, gc.gamestate);
            Play.Click("Back");
            Play.Click("Options");
            Assert.Equal(9, gc.gamestate);
            Play.Click("Back");
            Assert.Equal(0, gc.gamestate);
            Assert.False(Engine.quit);

            // A click near the bottom-left corner relabels the Play button as "Jogar". A click at
            // x 170 switches to fullscreen.
            GUI.Click(20, Screen.height - 30);
            Play.Frames(3);
            Assert.True(Play.Shows("Jogar"));
            Assert.False(Play.Shows("Play"));

            GUI.Click(170, Screen.height - 30);
            Play.Frames(3);
            Assert.True(Screen.fullScreen);

            Play.Click("Sair");
            Assert.True(Engine.quit);
        }

        [Fact]
        public void TheStartReportsACommandWithTooFewOrWrongNumbersAndGoesOn()
        {
            // The script has two bad commands: "clickat 5" has too few numbers and "look 1 x" has
            // a non-number. Both are reported, and "click Play" still runs.
            using (Peer p = new Peer("clickat 5", "look 1 x", "click Play", "show"))
            {
                Assert.True(System.Threading.SpinWait.SpinUntil(() => p.Output.Contains("Quick game"), 20000));
                Assert.Contains("bad arguments: clickat 5", p.Output);
                Assert.Contains("bad arguments: look 1 x", p.Output);
            }
        }
    }
}
