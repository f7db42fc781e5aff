/*
 * Runs a hosted match frame by frame through the Play helpers and checks zombie behaviour by what
 * can be observed: the numeric state, the playing animation, the target in alvo, life values,
 * spawner payouts and spawned objects. Every test starts from Risen, which sets the clock and
 * waits out the rising animation. Most tests then reposition the zombie with Place before stepping
 * frames. Risen fills the shared static player field, so Place and every player assertion depend
 * on it running first.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class ZombieTests
    {
        /// <summary>
        /// Filled by Risen and shared across tests, so it is only valid once Risen has run in the
        /// current test.
        /// </summary>
        static sc_player player;

        // a hosted match in daylight with the first wave risen far from the player
        static sc_zumbi Risen()
        {
            sc_gamecontrol gc = Play.Host(true);
            player = Play.Avatar(gc);
            Play.Find<sc_timecontrol>("ciclo").timeconter = 150;
            sc_zumbi z = GameObject.FindGameObjectsWithTag("zumbi")[0].GetComponent<sc_zumbi>();
            Play.Frames(1);
            // One frame in, the zombie is in state -1 playing "born"; the 180 frames after that
            // let it finish, and callers then see state 1.
            Assert.Equal(-1, z.state);
            Assert.True(z.animador.animation.IsPlaying("born"));
            Play.Frames(180);
            return z;
        }

        static void Place(sc_zumbi z, float x, float zz, float yaw)
        {
            // Clearing the target and path and forcing state 1 makes the zombie re-acquire the
            // player by sight or noise from its new pose, rather than keep an old chase.
            z.alvo = null;
            z.havepath = false;
            z.state = 1;
            z.transform.position = new Vector3(x, 1.28f, zz);
            z.transform.rotation = Quaternion.Euler(0, yaw, 0);
        }

        [Fact]
        public void AZombieRisesSeesAPlayerChasesBitesTillItBleedsStepsBackAndDiesHeadlessPayingItsKiller()
        {
            sc_zumbi z = Risen();
            Assert.Equal(1, z.state);
            Place(z, 0, 5, 180);
            Play.Frames(3);
            Assert.Equal(player.transform, z.alvo);
            Assert.Equal(2, z.state);
            Assert.True(z.animador.animation.IsPlaying("walkfast"));
            // Steps single frames until the player's life drops below 100, capped at 300 so a
            // zombie that never bites fails the next assertion instead of hanging.
            for (int i = 0; i < 300 && player.GetComponent<sc_life>().quantia == 100; i++) Play.Frames(1);
            Assert.Equal(3, z.state);
            Assert.True(player.GetComponent<sc_life>().quantia < 100);
            Assert.Contains(player.bloodalpha, a => a > 0);
            // Raising life to 10000 keeps repeated bites from killing the player during the wait
            // of up to 8000 frames for bleeding to start.
            player.GetComponent<sc_life>().quantia = 10000;
            for (int i = 0; i < 8000 && player.bleeding <= 0; i++) Play.Frames(1);
            Assert.InRange(Vector3.Distance(z.transform.position, player.transform.position), 0.69f, 1.7f);
            Assert.Equal(20, player.bleedpart.particleSystem.emissionRate);

            // The pushme RPC should switch the zombie to state 4 and "stepback", and 50 frames
            // later it must be over one unit farther away than before.
            z.networkView.RPC("pushme", RPCMode.All);
            Play.Frames(2);
            Assert.Equal(4, z.state);
            Assert.True(z.animador.animation.IsPlaying("stepback"));
            float d = Vector3.Distance(z.transform.position, player.transform.position);
            Play.Frames(50);
            Assert.True(Vector3.Distance(z.transform.position, player.transform.position) > d + 1);

            // Crediting killer slot 0, the hosted player, before a 200-point head hit is what
            // makes the spawner record one kill and 7 money.
            z.setskin(0, 0, true);
            z.setkillerid(0);
            z.hurthead(200);
            Play.Frames(2);
            Assert.True(z == null);
            sc_ragdoll rd = Play.Find<sc_ragdoll>("ragdoll(Clone)");
            Assert.False(rd.headmesh[0].renderer.enabled);
            Assert.Equal(500, rd.bloodfont.emissionRate);
            Assert.NotNull(GameObject.Find("cabecaexplodida(Clone)"));
            sc_spawner sp = player.myspawner.GetComponent<sc_spawner>();
            Assert.Equal(1, sp.kills);
            Assert.Equal(7, sp.money);
            Assert.Equal(1, Play.Find<sc_matchdata>("matchdata(Clone)").zombieskilled);
            GameObject loot = System.Array.Find(GameObject.FindGameObjectsWithTag("grounditem"), g => g.GetComponent<sc_canbetaken>() != null && g.GetComponent<sc_canbetaken>().decay);
            Assert.True(Vector3.Distance(loot.transform.position, rd.transform.position) < 1);
            Play.Frames(100);
            Assert.Null(GameObject.Find("cabecaexplodida(Clone)"));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void SightIsFrontsightOrBacksightTimesExposureWhichCrouchingAndNightLower()
        {
            sc_zumbi z = Risen();
            sc_timecontrol tc = Play.Find<sc_timecontrol>("ciclo");
            (float zpos, float yaw, bool crouch, float time, bool sees)[] cases =
            {
                (5.5f, 180, false, 150, true), (7, 180, false, 150, false), (5.5f, 180, true, 150, false), (1.5f, 180, true, 150, true),
                (5.5f, 180, false, 10, false), (2.5f, 180, false, 10, true), (2.5f, 0, false, 150, true), (3.5f, 0, false, 150, false), (1.5f, 0, true, 150, false),
            };
            // Each case puts the zombie zpos ahead of the player on z. Yaw 180 faces the player
            // and tests frontsight; yaw 0 faces away and tests backsight. Facing, standing, at
            // time 150, 5.5 is seen and 7 is not. Crouching hides 5.5 but 1.5 is still seen, and
            // time 10 hides 5.5 while 2.5 is seen.
            foreach (var c in cases)
            {
                if (c.crouch) Input.Hold(KeyCode.LeftControl); else Input.Release(KeyCode.LeftControl);
                tc.timeconter = c.time;
                Place(z, 0, player.transform.position.z + c.zpos, c.yaw);
                // Both sights stay at zero for 20 frames so the zombie settles without spotting
                // anyone, then 6 and 3 get two frames to decide.
                z.frontsight = 0;
                z.backsight = 0;
                Play.Frames(20);
                z.frontsight = 6;
                z.backsight = 3;
                Play.Frames(2);
                Assert.True(c.sees == (z.alvo != null), c.ToString());
            }
        }

        [Fact]
        public void ThePathIntoTheHouseGoesThroughTheNearerDoor()
        {
            sc_zumbi z = Risen();
            player.transform.position = new Vector3(30, 1.16f, 10);
            // From (33, 30) the shorter route starts at porta_fundos, door number 1; from (22, -6)
            // it starts at porta_entrada.
            Place(z, 33, 30, 0);
            Play.Frames(2);
            z.hearnoise(player.myid);
            Play.Frames(2);
            Assert.Equal("porta_fundos", z.aaa_pf_component.menorcaminho[0].name);
            Assert.Equal(1, z.aaa_pf_component.menordoornum);

            Place(z, 22, -6, 0);
            Play.Frames(2);
            z.hearnoise(player.myid);
            Play.Frames(2);
            Assert.Equal("porta_entrada", z.aaa_pf_component.menorcaminho[0].name);
            Assert.Equal(0, z.path_state);
            // path_state should go from 0 to 1 near the door (x between 28 and 32), then to 2
            // inside area_casa, and the zombie should then reach attack state 3.
            for (int i = 0; i < 300 && z.path_state == 0; i++) Play.Frames(1);
            Assert.Equal(1, z.path_state);
            Assert.InRange(z.transform.position.x, 28, 32);
            for (int i = 0; i < 300 && z.path_state == 1; i++) Play.Frames(1);
            Assert.Equal("area_casa", z.aaa_pf_component.atual.name);
            Assert.Equal(2, z.path_state);
            for (int i = 0; i < 500 && z.state != 3; i++) Play.Frames(1);
            Assert.Equal(3, z.state);
        }

        [Fact]
        public void AnUnawareZombieTakesTwiceTheDamageOnTopOnBodyAndHead()
        {
            sc_zumbi z = Risen();
            sc_life life = z.GetComponent<sc_life>();
            // The first pair of 10-point hits leaves both body and head at 30. Once alvo is set,
            // the same hits remove only 10, taking both to 20.
            life.hurtme(10);
            z.hurthead(10);
            Assert.Equal(30, life.quantia);
            Assert.Equal(30, z.headlife);
            z.alvo = player.transform;
            life.hurtme(10);
            z.hurthead(10);
            Assert.Equal(20, life.quantia);
            Assert.Equal(20, z.headlife);
        }

        [Fact]
        public void AKillPaysItsKillersSlotSevenTimes1_11ToTheWaveAndAnEmptySlotNothing()
        {
            sc_zumbi z = Risen();
            sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
            sc_spawner sp = player.myspawner.GetComponent<sc_spawner>();
            // At wave 10 the expected 19 matches 7 × 1.11^10 ≈ 19.87 truncated.
            mc.wave = 10;
            z.setkillerid(0);
            // The 300-unit push comes just before death, yet 50 frames later the ragdoll must
            // still sit exactly where the zombie died.
            z.forcar(Vector3.forward * 300);
            Vector3 at = z.transform.position;
            z.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            Assert.Equal(1, sp.kills);
            Assert.Equal(19, sp.money);
            Play.Frames(50);
            Assert.Equal(at, GameObject.Find("ragdoll(Clone)").transform.position);

            z = GameObject.FindGameObjectsWithTag("zumbi")[0].GetComponent<sc_zumbi>();
            // Slot 1 has no player, so the zombie still dies but the kill count stays at 1 and no
            // error is logged.
            z.setkillerid(1);
            z.GetComponent<sc_life>().quantia = 0;
            Play.Frames(2);
            Assert.True(z == null);
            Assert.Equal(1, sp.kills);
            Assert.Equal(0, Engine.errors);
        }
    }
}
