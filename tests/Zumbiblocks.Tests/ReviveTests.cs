/*
 * Checks downing and reviving in a match hosted by this process. The first two tests let a Peer
 * join by IP with Peer.join; HostDies waits for two spawners and two players, presses Return, sets
 * the host avatar's life to 0 and returns the body that replaces it. The other tests host alone
 * with the match already started and drive the body and the avatar directly through RPCs, fields
 * and key presses here.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class ReviveTests
    {
        // this process hosts the quick game, the peer joins, the match starts and the host's player dies where both spawned
        static sc_deadplayer HostDies(sc_gamecontrol gc)
        {
            sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
            // Twenty seconds cover the peer's start and join.
            Assert.True(Play.Until(() => mc.spawners == 2 && GameObject.FindGameObjectsWithTag("Player").Length == 2, 20));
            Input.Press(KeyCode.Return);
            Play.Frames(2);
            // Life 0 on the host's avatar makes it fall; two frames later the 15 second countdown
            // must show.
            gc.instedspawner.GetComponent<sc_spawner>().playerobj.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            Assert.True(Play.Shows("You will die in 15"));
            return Play.Find<sc_deadplayer>("corpo(Clone)");
        }

        [Fact]
        public void ATeammatesCprRevivesTheDownedHostWithALifeLessAndPaysTheReviverFifty()
        {
            sc_gamecontrol gc = Play.Host(false);
            using (Peer client = new Peer(Peer.join))
            {
                sc_deadplayer dp = HostDies(gc);
                // A fresh player goes down with 2 lives on the body.
                Assert.Equal(2, dp.lifes);
                // The peer looks 45 degrees down toward the body, which lies where both spawned,
                // and presses E.
                client.Say("look 0 -45", "press E");
                Assert.True(Play.Until(() => dp.reviving, 10));
                Play.Frames(1);
                Assert.True(Play.Shows("Being revived..."));
                // All 16 taps are sent at once; the peer handles them over its own frames.
                for (int i = 0; i < 16; i++) client.Say("press Mouse0");
                sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
                // The revive replaces the spawner's player object, so the wait lasts until it has
                // an sc_player again.
                Assert.True(Play.Until(() => sp.playerobj != null && sp.playerobj.GetComponent<sc_player>() != null, 10));
                sc_player pl = sp.playerobj.GetComponent<sc_player>();
                Assert.Equal(2, pl.lifes);
                Assert.True(pl.controled);
                // The camera is back under the revived avatar's campos.
                Assert.Equal(pl.campos, gc.cam.parent);
                // Unity's == treats a destroyed object as null, so this checks the body was
                // destroyed.
                Assert.True(dp == null);
                // The second entry of everybodyspawners is the one expected to receive the 50.
                Assert.True(Play.Until(() => Play.Find<sc_matchcontroller>("matchcontroller(Clone)").everybodyspawners[1].GetComponent<sc_spawner>().money == 50, 5));
                Assert.Equal(0, Engine.errors);
            }
        }

        [Fact]
        public void BleedingOutDropsTheItemsTurnsTheViewToTheObserverAndTheBodyGoesForEveryone()
        {
            sc_gamecontrol gc = Play.Host(false);
            using (Peer client = new Peer(Peer.join))
            {
                sc_deadplayer dp = HostDies(gc);
                // Half a second for the body to reach the peer before asking it to list the world.
                Play.Until(() => false, 0.5f);
                client.Say("world");
                Assert.True(Play.Until(() => client.Output.Contains("corpo(Clone)"), 5));
                // After these two fields are set to 100 the body must be dead within 3 seconds.
                dp.lifetime = 100;
                dp.dietime = 100;
                Assert.True(Play.Until(() => dp.died, 3));
                Play.Frames(1);
                // Both carried items lie on the ground as chao_ clones.
                Assert.NotNull(GameObject.Find("chao_Pistola(Clone)"));
                Assert.NotNull(GameObject.Find("chao_Faca(Clone)"));
                Assert.Equal("observador", gc.cam.parent.name);
                Assert.Null(gc.instedspawner.GetComponent<sc_spawner>().playerobj);
                Assert.False(Play.Shows("You will die in 1"));
                Assert.True(Play.Until(() => dp == null, 3));
                Play.Until(() => false, 0.5f);
                client.Say("world");
                // Two listings are now in the output: "gamecontroler" appearing twice splits the
                // text into 3 parts, and the trailing "--" shows the second listing is complete.
                Assert.True(Play.Until(() => client.Output.Split("gamecontroler").Length == 3 && client.Output.TrimEnd().EndsWith("--"), 5));
                // Only the newest listing is checked, so the body seen in the first one does not
                // count.
                string seen = client.Output.Substring(client.Output.LastIndexOf("gamecontroler"));
                Assert.DoesNotContain("corpo(Clone)", seen);
                Assert.Contains("chao_Pistola(Clone)", seen);
                Assert.Equal(3, gc.gamestate);
            }
        }

        [Fact]
        public void TheReviveBarFillsOnlyWithFastTaps()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
            sc_player pl = sp.playerobj.GetComponent<sc_player>();
            // A body spawned at the player's own place, with gamecontrol set by hand, gives the
            // avatar something to revive.
            Transform body = (Transform)Network.Instantiate(Host.Match.deadbody, pl.transform.position, pl.transform.rotation, 0);
            body.GetComponent<sc_deadplayer>().gamecontrol = gc.transform;
            // Looking down at the body sets interacttype 1.
            Input.Move("Mouse Y", -100);
            Play.Frames(5);
            Assert.Equal(1, pl.interacttype);
            Input.Press(KeyCode.E);
            Play.Frames(20);
            Assert.Equal(10, pl.armstate);
            // Ten taps 20 frames apart leave rpcbar at 0: slow taps do not fill it.
            for (int i = 0; i < 10; i++)
            {
                Input.Press(KeyCode.Mouse0);
                Play.Frames(20);
            }
            Assert.Equal(0, pl.rpcbar);
            // Twelve taps 2 frames apart are not yet enough; the thirteenth fills rpcbar to 500,
            // pays the spawner 50 and moves armstate from 10 to 11.
            for (int i = 0; i < 12; i++)
            {
                Input.Press(KeyCode.Mouse0);
                Play.Frames(2);
            }
            Assert.Equal(10, pl.armstate);
            Assert.Equal(0, sp.money);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(2);
            Assert.Equal(500, pl.rpcbar);
            Assert.Equal(50, sp.money);
            Assert.Equal(11, pl.armstate);
        }

        [Fact]
        public void EachDeathCostsALifeAndTheLastLeavesNoCountdown()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
            sp.playerobj.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            sc_deadplayer dp = Play.Find<sc_deadplayer>("corpo(Clone)");
            Assert.Equal(2, dp.lifes);
            // The revive RPC goes to all; the new avatar keeps 2 lives.
            dp.networkView.RPC("revive", RPCMode.All);
            Play.Frames(2);
            sc_player pl = sp.playerobj.GetComponent<sc_player>();
            Assert.Equal(2, pl.lifes);
            // With no lives left, the next fall gives a body that is already dead, with no
            // countdown, dropped items and the observer camera.
            pl.lifes = 0;
            pl.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            dp = Play.Find<sc_deadplayer>("corpo(Clone)");
            Assert.True(dp.died);
            Assert.Equal(1, dp.state);
            Assert.False(Play.Shows("You will die in 15"));
            Assert.NotNull(GameObject.Find("chao_Pistola(Clone)"));
            Assert.Equal("observador", gc.cam.parent.name);
        }
    }
}
