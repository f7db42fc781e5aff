/*
 * Tests for match flow on a hosted game: starting with Return, wave scaling, item spawning, the
 * player's slot, chat commands, the match ending and the day cycle. Each test gets its controllers
 * by name and drives them through input and frame steps. The chat helper opens chat with T, types,
 * sends with Return and waits two frames, so each message is handled before the next one.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class MatchTests
    {
        [Fact]
        public void ReturnStartsTheMatchTheClockRunsAndWavesComeScaled()
        {
            sc_gamecontrol gc = Play.Host(false);
            sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
            Assert.True(Play.Shows("Press Enter to start the match"));
            // Frames and a chat message alone must not start the match. Only Return does.
            Play.Frames(100);
            Chat("hi");
            Assert.False(mc.gamestarted);
            Assert.Empty(GameObject.FindGameObjectsWithTag("zumbi"));
            Input.Press(KeyCode.Return);
            Play.Frames(2);
            Assert.True(mc.gamestarted);
            GameObject[] zs = GameObject.FindGameObjectsWithTag("zumbi");
            // Wave 1 brings 15 zombies at once.
            Assert.Equal(15, zs.Length);
            Assert.Equal(1, Play.Find<sc_matchdata>("matchdata(Clone)").wave);
            Play.Frames(110);
            Assert.True(Play.Shows("0:02"));

            // Killing 12 of the 15 leaves 3 alive, and the next wave adds 16 more, which gives 3 +
            // 16 = 19.
            for (int i = 0; i < 12; i++) zs[i].GetComponent<sc_life>().quantia = 0;
            Play.Frames(5);
            Assert.Equal(2, mc.wave);
            zs = GameObject.FindGameObjectsWithTag("zumbi");
            Assert.Equal(3 + 16, zs.Length);
            // At least one wave-2 zombie has headlife 64 and walkspeed 2.06.
            Assert.Contains(zs, z => z.GetComponent<sc_zumbi>().headlife == 64 && z.GetComponent<sc_zumbi>().walkspeed == 2.06f);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void ItemsSpawnUpToTheCap()
        {
            Play.Host(true);
            sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
            mc.itemspawnrate = 5;
            Play.Frames(400);
            // After 400 frames at spawn rate 5, the ground item count equals mc.ismax exactly, so
            // spawning stops at the cap.
            Assert.Equal(mc.ismax, GameObject.FindGameObjectsWithTag("grounditem").Length);
        }

        [Fact]
        public void TheSlotSpawnsTheProfilesAvatarAndServesChatAdminDropAndSupply()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
            sc_player pl = sp.playerobj.GetComponent<sc_player>();
            Assert.Equal(0, sp.myid);
            // The default profile fills slot 0 with item 0 (12 in quant) and slot 1 with item 8,
            // and the other eight slots stay empty.
            Assert.Equal(new[] { 0, 8, -1, -1, -1, -1, -1, -1, -1, -1 }, pl.item);
            Assert.Equal(12, pl.quant[0]);
            Assert.Equal("player", pl.playername);
            Assert.True(pl.controled);
            Assert.Equal("player", Play.Find<sc_matchdata>("matchdata(Clone)").playernames[0]);

            Input.Press(KeyCode.T);
            Play.Frames(1);
            // "hellp" loses its last letter to Backspace, and Chat("o") completes it, so the
            // message reads "player: hello".
            Input.Type("hellp");
            Input.Press(KeyCode.Backspace);
            Play.Frames(1);
            Chat("o");
            Assert.Contains("player: hello", Play.Find<sc_matchdata>("matchdata(Clone)").themessage);
            Assert.True(pl.controled);
            Chat("/say Run");
            Assert.True(Play.Shows("Run"));
            // The host is slot 0, so kicking or banning id 0 targets itself and is refused.
            // Unbanning 3 names an IP id that does not exist.
            Chat("/kick 0");
            Chat("/ban 0");
            Chat("/unban 3");
            string[] said = Play.Find<sc_matchdata>("matchdata(Clone)").themessage;
            Assert.Contains("Cant kick yourself!", said);
            Assert.Contains("Cant ban yourself!", said);
            Assert.Contains("Invalid IP Id!", said);

            Input.Press(KeyCode.G);
            Play.Frames(2);
            Assert.NotNull(GameObject.Find("chao_Pistola(Clone)"));
            Assert.Equal(-1, pl.item[0]);
            sp.asksuplly();
            Play.Frames(2);
            Assert.NotNull(GameObject.Find("suprimento(Clone)"));
        }

        static void Chat(string text)
        {
            Input.Press(KeyCode.T);
            Play.Frames(1);
            Input.Type(text);
            Play.Frames(1);
            Input.Press(KeyCode.Return);
            Play.Frames(2);
        }

        [Fact]
        public void WhenNoPlayerLivesTheMatchEndsOnceAndTheScoreIsSaved()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
            // With timeconter set to 150, the death after 160 frames is expected to count as 3
            // survived seconds.
            Play.Find<sc_timecontrol>("ciclo").timeconter = 150;
            Play.Frames(160);
            sp.playerobj.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
            Assert.NotNull(GameObject.Find("corpo(Clone)"));
            Play.Frames(260);
            // The match ends in gamestate 12 on level 2, with money saved as 100 and the server
            // closed.
            Assert.Equal(12, gc.gamestate);
            Assert.Equal(2, Application.loadedLevel);
            Assert.Equal(3, gc.timesurvivedsecs);
            Assert.Equal(100, PlayerPrefs.GetInt("ZB_v001_money", 0));
            Play.Frames(5);
            Assert.True(Play.Shows("GAME OVER"));
            Assert.Equal(0, gc.skymaterial.GetFloat("_Blend"));
            Assert.False(Network.isServer);
        }

        [Fact]
        public void DayAndNightDriveTheSunAndThePlayersLightAndExposure()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_timecontrol tc = Play.Find<sc_timecontrol>("ciclo");
            sc_player pl = Play.Avatar(gc);
            // A timeconter of 150 gives timecoef 1 (sky blend 1, sun 0.35, player light 0.3). A
            // timeconter of 10 gives timecoef 0 (light 0.2, no red ambient, lower exposure).
            tc.timeconter = 150;
            Play.Frames(2);
            Assert.Equal(1, tc.timecoef);
            Assert.Equal(1, gc.skymaterial.GetFloat("_Blend"));
            Assert.Equal(0.35f, tc.sol45.intensity, 3);
            Assert.Equal(0.3f, pl.luminassao.light.intensity, 3);
            tc.timeconter = 10;
            Play.Frames(2);
            Assert.Equal(0, tc.timecoef);
            Assert.Equal(0.2f, pl.luminassao.light.intensity, 3);
            Assert.Equal(0, RenderSettings.ambientLight.r);
            Assert.True(pl.exposi < 1);
        }
    }
}
