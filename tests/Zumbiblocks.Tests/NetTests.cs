/*
 * Network tests, each running this process as one player and Peer processes as the others, driven
 * by command scripts. They cover creating listed games, password and join failures, full servers,
 * late joiners receiving the match state and score, and the legacy screens. Legacy reaches the old
 * screens by failing a connection to a local listener that never answers. Tests wait with
 * Play.Until or Peer.Shows time limits, because the peers run at their own pace.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class NetTests
    {
        static sc_gamecontrol Browse()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            Play.Click("Server list");
            return gc;
        }

        [Fact]
        public void AListedGameNeedsANameOfFourLettersLoadsTheMapAndIsListed()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            Play.Click("Create game");
            // A 3-letter name is refused and the form stays at gamestate 25. "Horda" has 5 letters
            // and creates the server (gamestate 3).
            Play.Type(0, "abc");
            Play.Click("Create");
            Assert.True(Play.Shows("The name needs 4 letters or more"));
            Assert.Equal(25, gc.gamestate);
            Play.Type(0, "Horda");
            Play.Type(2, "segredo");
            Play.Click("Create");
            Assert.Equal(3, gc.gamestate);
            Assert.True(Network.isServer);
            Assert.NotNull(GameObject.Find("spawner(Clone)"));
            Assert.NotNull(GameObject.Find("matchcontroller(Clone)"));
            Assert.NotNull(GameObject.Find("matchdata(Clone)"));
            using (Peer other = new Peer("click Play", "click Server list"))
            {
                Assert.True(other.Shows("Horda", 20));
            }
        }

        [Fact]
        public void AClientFindsTheGameAsksThePasswordFailsWithAWrongOneAndJoins()
        {
            using (Peer host = new Peer("click Play", "click Create game", "clickat 700 209", "type Zumbis", "clickat 700 304", "type segredo", "click Create"))
            {
                Assert.True(host.Shows("Press Enter to start the match", 20));
                sc_gamecontrol gc = Browse();
                // The list filter is field 0. "xyz" hides the game, and "zum" shows "Zumbis"
                // again, so the filter ignores case.
                Assert.True(Play.Until(() => Program.Find("Zumbis") != null, 5));
                Play.Type(0, "xyz");
                Assert.Null(Program.Find("Zumbis"));
                Play.Type(0, "zum");
                Play.ClickAt(30, 30);
                Play.Click("Zumbis");
                Play.Click("Join");
                // Join opens the password screen (28). A wrong password ends in gamestate 27 with
                // "Wrong password".
                Assert.Equal(28, gc.gamestate);
                Play.Type(0, "errado");
                Play.Click("Join");
                Assert.True(Play.Until(() => gc.gamestate == 27, 10));
                Assert.Equal("Wrong password", gc.errormsg);
                Play.Type(2, "segredo");
                Play.Click("Join");
                Assert.True(Play.Until(() => gc.gamestate == 6 && GameObject.FindGameObjectsWithTag("Player").Length == 2, 10));
                Assert.Equal(2, GameObject.FindObjectsOfType(typeof(sc_spawner)).Length);
                // The joiner is spawner id 1, after the host's 0.
                Assert.Equal(1, gc.instedspawner.GetComponent<sc_spawner>().myid);
                Assert.True(Play.Until(() => Play.Shows("Waiting for the host to start the match"), 5));

                // When the host quits, the client reaches gamestate 8 and sees "You left the
                // game".
                host.Say("quit");
                Assert.True(Play.Until(() => gc.gamestate == 8, 10));
                Play.Frames(3);
                Assert.True(Play.Shows("You left the game"));
                Play.Click("Back");
                Assert.Equal(0, gc.gamestate);
            }
        }

        [Fact]
        public void JoiningByIpReportsAClosedPortAndAFullServer()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            Play.Click("Connect by IP");
            // Port 50124 has no server and yields "Internal problem". Port 50123 is the quick
            // game, which the host and one joiner already fill.
            Play.Type(1, "50124");
            Play.Click("Join");
            Assert.True(Play.Until(() => gc.gamestate == 27, 10));
            Assert.Equal("Internal problem", gc.errormsg);

            using (Peer host = new Peer("click Play", "click Quick game"))
            using (Peer first = new Peer())
            {
                Assert.True(host.Shows("Press Enter to start the match", 20));
                first.Say(Peer.join);
                Assert.True(first.Shows("Waiting for the host to start the match", 20));
                Play.Type(1, "50123");
                Play.Click("Join");
                Assert.True(Play.Until(() => gc.gamestate == 27, 10));
                Assert.Equal("Server is full", gc.errormsg);
            }
        }

        [Fact]
        public void ALateJoinerGetsTheWaveAndTheDayAndWhenTheMatchEndsTheScoreScreenOnceWithItsMoney()
        {
            sc_gamecontrol gc = Play.Host(true);
            Play.Find<sc_timecontrol>("ciclo").timeconter = 150;
            using (Peer client = new Peer(Peer.join))
            {
                sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
                Assert.True(Play.Until(() => mc.spawners == 2 && GameObject.FindGameObjectsWithTag("Player").Length == 2, 20));
                // Holding Tab shows the wave to the late joiner.
                client.Say("hold Tab");
                Assert.True(client.Shows("Wave 1", 10));
                client.Say("release Tab");
                Assert.True(client.Shows("(85,712 8", 10));
                // 50 money goes to the client's spawner. The host's own player dies locally, and
                // the client's player is hurt by RPC for 1000.
                mc.everybodyspawners[1].networkView.RPC("addmoney", RPCMode.All, 50);
                foreach (GameObject p in GameObject.FindGameObjectsWithTag("Player"))
                {
                    if (p.networkView.isMine) p.GetComponent<sc_life>().quantia = 0;
                    else p.networkView.RPC("hurtme", RPCMode.Others, 1000f);
                }
                Assert.True(Play.Until(() => gc.gamestate == 12, 30));
                Assert.True(client.Shows("GAME OVER", 15));
                Assert.Contains("50$", client.Output);
                client.Say("quit");
                // After quitting, the client's saved money is 150, which includes the 50 added in
                // this match.
                Assert.True(Play.Until(() => client.Output.Length > 0 && System.IO.File.ReadAllText(client.prefs).Contains("ZB_v001_money\t150"), 10));
            }
        }
    
        // the legacy screens are reached by cancelling the connecting screen (5 -> 4 -> 1)
        static sc_gamecontrol Legacy()
        {
            // Port 0 makes the OS pick a free loopback port. The listener never answers, so Join
            // stays at Connecting (5) until Cancel.
            System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            Play.Click("Connect by IP");
            Play.Type(1, ((System.Net.IPEndPoint)silent.LocalEndpoint).Port.ToString());
            Play.Click("Join");
            Play.Frames(10);
            Assert.Equal(5, gc.gamestate);
            Assert.True(Play.Shows("Connecting..."));
            Play.Click("Cancel");
            silent.Stop();
            Assert.Equal(4, gc.gamestate);
            Play.Click("Back");
            Assert.Equal(1, gc.gamestate);
            return gc;
        }

        [Fact]
        public void TheLegacyScreensHostAListedGame()
        {
            sc_gamecontrol gc = Legacy();
            Play.Click("Create game");
            Assert.Equal(2, gc.gamestate);
            Play.Click("Start server");
            Assert.Equal(3, gc.gamestate);
            Assert.True(Network.isServer);
            Assert.True(gc.cannat);
            // The game is listed under "Zumbiblocks " plus the build version, with the default
            // name "player's game".
            MasterServer.RequestHostList("Zumbiblocks " + gc.buildversion);
            Assert.Contains(MasterServer.PollHostList(), h => h.gameName == "player's game");
        }

        [Fact]
        public void TheLegacyServerListJoinsAListedGame()
        {
            using (Peer host = new Peer("click Play", "click Create game", "clickat 700 209", "type Zumbis", "click Create"))
            {
                Assert.True(host.Shows("Press Enter to start the match", 20));
                sc_gamecontrol gc = Legacy();
                Play.Click("Server list");
                Assert.Equal(13, gc.gamestate);
                Assert.True(Play.Until(() => Program.Find("Zumbis") != null, 5));
                // Each listed host gets an unused loopback address first and its real one second.
                // Connecting is then expected to end with trynow 1, the real address.
                foreach (HostData h in MasterServer.PollHostList()) h.ip = new[] { "127.0.0.2", h.ip[0] };
                Play.Click("Zumbis");
                Assert.Equal(14, gc.gamestate);
                Play.Click("Connect");
                Assert.True(Play.Until(() => gc.gamestate == 6, 10));
                Assert.Equal(1, gc.trynow);
                Assert.Equal(1, Application.loadedLevel);
            }
        }
    }
}
