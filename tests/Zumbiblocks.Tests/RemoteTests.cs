/*
 * Runs a second copy of the game through Peer as the host of a quick game and joins it from this
 * process as a client, then checks how the host's actions arrive here. Join waits for the host's
 * start prompt, types the port into the second text field, waits until two objects tagged Player
 * exist and only then has the peer press Return. Each test holds the peer in a using block, so it
 * is told to quit, or killed, even when an assertion fails. Waits go through Play.Until, so this
 * process keeps stepping frames while the peer plays in real time.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class RemoteTests
    {
        // the peer hosts a quick game, this process joins it by IP and the peer starts the match
        static sc_gamecontrol Join(Peer host)
        {
            // The peer needs time to start and reach the lobby, hence 20 seconds.
            Assert.True(host.Shows("Press Enter to start the match", 20));
            sc_gamecontrol gc = Play.Start();
            Play.Click("Play");
            Play.Click("Connect by IP");
            // Field 1 is the second text field; Play.Type erases its old text first.
            Play.Type(1, "50123");
            Play.Click("Join");
            Assert.True(Play.Until(() => GameObject.FindGameObjectsWithTag("Player").Length == 2, 10));
            // The match starts only after both players exist here.
            host.Say("press Return");
            return gc;
        }

        [Fact]
        public void TheHostsPlayerMovesTurnsLeansAnimatesAndShowsItsNameLooksAndHandItem()
        {
            using (Peer host = new Peer("click Play", "click Quick game"))
            {
                Join(host);
                // The avatar whose network view this process does not own is the host's.
                sc_player other = System.Array.Find(GameObject.FindGameObjectsWithTag("Player"), p => !p.networkView.isMine).GetComponent<sc_player>();
                Assert.True(Play.Until(() => other.ap_synced && other.legs.animation.IsPlaying("standing"), 5));
                Assert.True(other.chest.animation.IsPlaying("pistol_idle"));
                Assert.Equal("Pistola(Clone)", other.handitem.name);
                // The skin and shirt materials must match the colour indices synced from the host.
                Assert.Equal(other.skincolors[other.myskin], other.skinpos[0].renderer.material);
                Assert.Equal(other.camisacolors[other.shirtcolor], other.camisapos[0].renderer.material);

                host.Say("hold W");
                // Holding W on the peer moves its avatar until it passes z 1 here.
                Assert.True(Play.Until(() => other.transform.position.z > 1, 5));
                Assert.True(other.legs.animation.IsPlaying("walk"));
                Assert.True(Play.Shows("player"));
                // The host's name label "player" is drawn pure green, with g 1 and r 0.
                Assert.Contains(GUI.last, d => d.text == "player" && d.color.g == 1 && d.color.r == 0);
                // A 40 degree turn, holding Z and pressing 2 must show here as a bend over 20, the
                // Faca in hand and the melee hold animation.
                host.Say("release W", "look 40 0", "hold Z", "press 2");
                Assert.True(Play.Until(() => other.bending > 20 && other.chest.animation.IsPlaying("melee_hold"), 5));
                // Precision 0 allows rounding to the nearest degree.
                Assert.Equal(40, other.transform.eulerAngles.y, 0);
                Assert.True(other.legs.animation.IsPlaying("standing"));
                Assert.Equal("Faca(Clone)", other.handitem.name);
                Assert.Equal(0, Engine.errors);
            }
        }

        // effects this peer put in the world itself
        static bool OwnEffects()
        {
            // Counts only sc_timedkillme objects whose network view this process owns, so a true
            // result means an effect was made here rather than by the host.
            return System.Array.Exists(Object.FindObjectsOfType(typeof(sc_timedkillme)), t => ((sc_timedkillme)t).networkView.isMine);
        }

        [Fact]
        public void TrapsTheHostBuiltActOnThisClientsPlayerFromTheHostOnly()
        {
            using (Peer host = new Peer("click Play", "click Quick game"))
            {
                sc_player me = Play.Avatar(Join(host));
                sc_life life = me.GetComponent<sc_life>();
                // The client asks the server through call_for_fort for two builds at z 30, one at
                // x 0 and one at x 10; the test waits for the arame and mina clones to appear.
                me.networkView.RPC("call_for_fort", RPCMode.Server, 3, 1, new Vector3(0, 0.05f, 30), Quaternion.identity);
                me.networkView.RPC("call_for_fort", RPCMode.Server, 1, 1, new Vector3(10, 0.05f, 30), Quaternion.identity);
                Assert.True(Play.Until(() => GameObject.Find("arame(Clone)") != null && GameObject.Find("mina(Clone)") != null, 5));
                me.transform.position = new Vector3(0, 1.16f, 30);
                Assert.True(Play.Until(() => life.quantia < 100, 5));
                // Exactly 90: one hit of 10 from 100.
                Assert.Equal(90, life.quantia);
                Assert.False(OwnEffects());
                // The second spot; its particle effect must also come from the host.
                me.transform.position = new Vector3(10, 1.16f, 30);
                Assert.True(Play.Until(() => GameObject.Find("particula(Clone)") != null, 5));
                Assert.False(OwnEffects());
            }
        }

        [Fact]
        public void TheHostsZombiesChaseBiteAndDieHereAndItsFallingSupplyFollows()
        {
            using (Peer host = new Peer("click Play", "click Quick game"))
            {
                sc_gamecontrol gc = Join(host);
                sc_spawner sp = gc.instedspawner.GetComponent<sc_spawner>();
                sc_player me = sp.playerobj.GetComponent<sc_player>();
                // All 15 zombies tagged zumbi must exist here.
                Assert.True(Play.Until(() => GameObject.FindGameObjectsWithTag("zumbi").Length == 15, 5));
                sc_zumbi z = GameObject.FindGameObjectsWithTag("zumbi")[0].GetComponent<sc_zumbi>();
                // The first zombie counts as risen once its idle animation plays.
                Assert.True(Play.Until(() => z.animador.animation.IsPlaying("idle"), 10));
                Vector3 risen = z.transform.position;
                // Six units further along z from where it rose and slightly lower.
                me.transform.position = risen + new Vector3(0, -0.12f, 6);
                // A condition that never holds only steps frames for half a second; the false
                // result is ignored.
                Play.Until(() => false, 0.5f);
                int frame = 0;
                Assert.True(Play.Until(() =>
                {
                    // A click on frames 0, 15, 30 and so on, until the zombie switches to
                    // walkfast.
                    if (frame++ % 15 == 0) Input.Press(KeyCode.Mouse0);
                    return z.animador.animation.IsPlaying("walkfast");
                }, 5));
                Assert.True(Play.Until(() => Vector3.Distance(z.transform.position, risen) > 2, 5));
                Assert.True(Play.Until(() => me.GetComponent<sc_life>().quantia < 100, 5));
                // Raised so the player outlives the rest of the fight.
                me.GetComponent<sc_life>().quantia = 10000;
                frame = 0;
                Assert.True(Play.Until(() =>
                {
                    if (frame++ % 15 == 0)
                    {
                        Vector3 to = z.transform.position - me.transform.position;
                        // Every 15th frame the view is turned flat toward the zombie, with headang
                        // 0, before clicking, until its ragdoll appears.
                        me.transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
                        me.headang = 0;
                        Input.Press(KeyCode.Mouse0);
                    }
                    return GameObject.Find("ragdoll(Clone)") != null;
                }, 15));
                // One kill pays 7 money to this player's spawner.
                Assert.Equal(1, sp.kills);
                Assert.Equal(7, sp.money);

                // The supply asked of the server must rise above 12, fall below 7 and then leave a
                // bolsa clone.
                sp.networkView.RPC("asksuplly", RPCMode.Server);
                Assert.True(Play.Until(() => GameObject.Find("suprimento(Clone)") != null, 5));
                Transform crate = GameObject.Find("suprimento(Clone)").transform;
                Assert.True(Play.Until(() => crate.position.y > 12, 3));
                Assert.True(Play.Until(() => crate.position.y < 7, 3));
                Assert.True(Play.Until(() => GameObject.Find("bolsa(Clone)") != null, 5));
            }
        }
    }
}
