/*
 * Runs combat checks on the host's own avatar. Each test starts a match through Avatar and fixes
 * what chance or motion would change, such as spread, zombie places and the avatar's aim. It then
 * drives the game with key presses and counted frames of 0.02 s. The tests check slots, arm state,
 * magazines and reserves, zombie life and state, and which textures and boxes the GUI drew. Most
 * end by checking that the engine logged no errors.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class CombatTests
    {
        // the host's avatar once the first wave has risen, with the given items in its slots as the spawner fills them
        public static sc_player Avatar(params int[] items)
        {
            sc_player pl = Play.Avatar(Play.Host(true));
            // Filling starts at index 2. The first two values are not written, so slots 0 and 1
            // keep what the spawner gave them.
            for (int i = 2; i < items.Length; i++)
            {
                sc_gunscript gun = Host.Items.hand[items[i]].GetComponent<sc_gunscript>();
                pl.item[i] = items[i];
                pl.quant[i] = gun != null ? gun.maxammo : 0;
                // As in the spawner, a gun gets a full magazine in both counts; anything else gets
                // quant 0 and ammo 1.
                pl.ammo[i] = gun != null ? gun.maxammo : 1;
            }
            Play.Frames(180);
            return pl;
        }

        public static void Select(int slot)
        {
            // Slot n is the number key n + 1, wrapping so that slot 9 is key 0; the 25 frames give
            // the switch half a second.
            Input.Press(KeyCode.Alpha0 + (slot + 1) % 10);
            Play.Frames(25);
        }

        // one of the wave's zombies, moved to the given place
        public static GameObject Zombie(int n, float x, float z)
        {
            GameObject zb = GameObject.FindGameObjectsWithTag("zumbi")[n];
            zb.transform.position = new Vector3(x, 1.28f, z);
            return zb;
        }

        static float Life(GameObject go) { return go.GetComponent<sc_life>().quantia; }

        static bool Draws(string texture)
        {
            foreach (GUI.Drawn d in GUI.last)
                if (d.kind == "Texture" && d.text == texture && d.color.a > 0) return true;
            return false;
        }

        [Fact]
        public void GunsAreSwitchedAimedThroughTheScopeAndShootZombiesInTheBodyAndTheHead()
        {
            sc_player pl = Avatar(0, 8, 2);
            Select(2);
            Assert.Equal("Fuzil(Clone)", pl.handitem.name);
            // Wheel up from slot 2 brings out the knife, and wheel down returns to slot 2.
            Input.Move("MouseWheel", 1);
            Play.Frames(25);
            Assert.Equal("Faca(Clone)", pl.handitem.name);
            Input.Move("MouseWheel", -1);
            Play.Frames(25);
            Assert.Equal(2, pl.itemselected);

            // One right press zooms to 40 degrees and draws the mira_Fuzil scope; a second one
            // unzooms to 60.
            Input.Press(KeyCode.Mouse1);
            Play.Frames(10);
            Assert.Equal(40, pl.cam.GetComponent<sc_camcript>().to_fov);
            Assert.True(pl.showscope);
            Assert.True(Draws("mira_Fuzil"));
            Input.Press(KeyCode.Mouse1);
            Play.Frames(2);
            Assert.False(pl.zooming);
            Assert.Equal(60, pl.cam.GetComponent<sc_camcript>().to_fov);

            sc_gunscript gun = pl.handitem.GetComponent<sc_gunscript>();
            // With zero spread, each shot goes straight where the barrel points.
            gun.spread = gun.addspread = 0;
            GameObject z = Zombie(0, 0.15f, 3.5f);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(2);
            // A body shot takes 18 of the zombie's 60 life and leaves its head life alone.
            Assert.Equal(60 - 18, Life(z));
            Assert.Equal(60, z.GetComponent<sc_zumbi>().headlife);
            Assert.True(pl.hitM_conter > 0);
            Assert.True(Draws("hitmarker"));
            Play.Frames(6);
            // The aim and the zombie's place are reset before each shot, and headang 8 aims the
            // following shots at the head.
            pl.transform.rotation = Quaternion.identity;
            pl.headang = 8;
            z.transform.position = new Vector3(0.15f, 1.28f, 3.5f);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(2);
            // A head shot takes 18 from both life and head life, and two shots leave 28 in the
            // magazine.
            Assert.Equal(60 - 36, Life(z));
            Assert.Equal(60 - 18, z.GetComponent<sc_zumbi>().headlife);
            Assert.Equal(28, pl.quant[2]);
            for (int i = 0; i < 2; i++)
            {
                Play.Frames(6);
                pl.transform.rotation = Quaternion.identity;
                pl.headang = 8;
                z.transform.position = new Vector3(0.15f, 1.28f, 3.5f);
                Input.Press(KeyCode.Mouse0);
                Play.Frames(2);
            }
            Play.Frames(2);
            // Four hits of 18 exceed 60, so the zombie is destroyed and converts to false. The
            // kill counts 1 and pays 7 money.
            Assert.False(z);
            sc_spawner sp = pl.myspawner.GetComponent<sc_spawner>();
            Assert.Equal(1, sp.kills);
            Assert.Equal(7, sp.money);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AnAutomaticGunFiresAtItsRateAndASemiAutomaticOneOncePerClick()
        {
            sc_player pl = Avatar(0, 8, 2);
            Input.Hold(KeyCode.Mouse0);
            Play.Frames(60);
            Input.Release(KeyCode.Mouse0);
            // After 60 held frames the slot 0 gun has 11 rounds, while the slot 2 gun fires 10
            // rounds in the same 1.2 s.
            Assert.Equal(11, pl.quant[0]);
            Select(2);
            Input.Hold(KeyCode.Mouse0);
            Play.Frames(60);
            Assert.Equal(30 - 10, pl.quant[2]);
        }

        [Fact]
        public void AShotgunSpreadsItsSixPelletsWiderFromTheHipThanAimed()
        {
            sc_player pl = Avatar(0, 8, 1);
            Select(2);
            for (int aimed = 0; aimed < 2; aimed++)
            {
                // Pellets left from the earlier pass are removed, so only this shot's six are
                // counted.
                foreach (sc_shot old in UnityEngine.Object.FindObjectsOfType(typeof(sc_shot))) UnityEngine.Object.Destroy(old.gameObject);
                Play.Frames(45);
                sc_gunscript gun = pl.handitem.GetComponent<sc_gunscript>();
                Vector3 aim = gun.output.right;
                Input.Press(KeyCode.Mouse0);
                Play.Frames(1);
                sc_shot[] pellets = (sc_shot[])UnityEngine.Object.FindObjectsOfType(typeof(sc_shot));
                Assert.Equal(6, pellets.Length);
                // Each pellet must fly within the spread cone, widened by addspread from the hip
                // and by 0.01 degree for rounding. A 5 degree limit, for example, needs a dot
                // product of at least about 0.9962.
                foreach (sc_shot p in pellets) Assert.True(Vector3.Dot(aim, p.transform.right) >= Mathf.Cos((gun.spread + (1 - aimed) * gun.addspread + 0.01f) * Mathf.Deg2Rad));
                // Not all pellets fly the same way.
                Assert.NotEqual(pellets[0].transform.right, pellets[1].transform.right);
                // A right press before the second pass makes it fire aimed.
                Input.Press(KeyCode.Mouse1);
            }
            Assert.Equal(4, pl.quant[2]);
        }

        [Fact]
        public void AReloadMovesRoundsFromTheReserveByHandOrWhenAnEmptyGunIsFired()
        {
            sc_player pl = Avatar(0, 8, 2);
            pl.quant[2] = 21;
            Select(2);
            Input.Press(KeyCode.R);
            Play.Frames(2);
            Assert.Equal(4, pl.armstate);
            Play.Frames(70);
            // The reload tops the magazine up from the reserve: 21 + 9 = 30 in the gun and 30 - 9
            // = 21 left over.
            Assert.Equal(new[] { 30, 21 }, new[] { pl.quant[2], pl.ammo[2] });

            pl.autoreload = true;
            pl.quant[0] = 0;
            pl.ammo[0] = 5;
            Select(0);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(2);
            Assert.Equal(4, pl.armstate);
            Play.Frames(70);
            // With autoreload on, firing an empty gun starts the reload, which moves all 5 reserve
            // rounds into the gun.
            Assert.Equal(new[] { 5, 0 }, new[] { pl.quant[0], pl.ammo[0] });
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AGunAgainstAWallIsHeldBackAndBashesAZombieInTheWay()
        {
            sc_player pl = Avatar(0, 8, 2);
            Select(2);
            // Close to the wall at z 58.8 the gun is held back in arm state 12, and firing spends
            // no round.
            pl.transform.position = new Vector3(0, 1.16f, 58.8f);
            Play.Frames(2);
            Assert.Equal(12, pl.armstate);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(2);
            Assert.Equal(12, pl.armstate);
            Assert.Equal(30, pl.quant[2]);
            pl.transform.position = new Vector3(0, 1.16f, 0);
            Play.Frames(20);
            Assert.Equal(0, pl.armstate);

            // A zombie 1.1 in front holds the gun back the same way; firing then bashes it into
            // state 4.
            GameObject z = Zombie(0, 0, 1.1f);
            Play.Frames(1);
            Assert.Equal(12, pl.armstate);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(1);
            Assert.Equal("gunbash", pl.chest.animation.playing);
            Play.Frames(10);
            Assert.Equal(4, z.GetComponent<sc_zumbi>().state);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void MeleeSwingsHurtZombiesAndBluntSwingsAndPushesKnockThemBack()
        {
            sc_player pl = Avatar(0, 8, 4, 16);
            GameObject z = Zombie(0, 0, 1.5f);
            z.GetComponent<sc_zumbi>().hearnoise(0);
            Select(1);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(1);
            Assert.Equal(8, pl.armstate);
            Play.Frames(20);
            // The swing in slot 1 takes 20 to 29 life and does not knock the zombie back.
            Assert.InRange(Life(z), 60 - 29, 60 - 20);
            Assert.NotEqual(4, z.GetComponent<sc_zumbi>().state);
            Play.Frames(20);

            z.GetComponent<sc_life>().quantia = 60;
            Select(2);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(40);
            // The blunt weapon in slot 2 takes 25 to 34 and knocks the zombie back into state 4.
            Assert.InRange(Life(z), 60 - 34, 60 - 25);
            Assert.Equal(4, z.GetComponent<sc_zumbi>().state);

            Play.Frames(60);
            Select(3);
            z.transform.position = new Vector3(0, 1.28f, 1.5f);
            // A right press with slot 3 pushes (arm state 14), which knocks the zombie into state
            // 4 and moves it past z 1.8.
            Input.Press(KeyCode.Mouse1);
            Play.Frames(12);
            Assert.Equal(14, pl.armstate);
            Assert.Equal(4, z.GetComponent<sc_zumbi>().state);
            Play.Frames(30);
            Assert.True(z.transform.position.z > 1.8f);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AGrenadeIsChargedThrownAndBlowsUpHurtingAndStunningZombiesAndThePlayer()
        {
            sc_player pl = Avatar(0, 8, 9);
            pl.ammo[2] = 2;
            pl.transform.position = new Vector3(0, 1.16f, -20);
            Select(2);
            Input.Hold(KeyCode.Mouse0);
            // Holding the button for 20 frames charges the throw (arm state 15), and the charge
            // bar is a box 90 wide per unit of charge.
            Play.Frames(20);
            Assert.Equal(15, pl.armstate);
            Assert.True(pl.throw_charge > pl.throw_charge_min);
            Assert.Contains(GUI.last, d => d.kind == "Box" && d.rect.width == pl.throw_charge * 90);
            Input.Release(KeyCode.Mouse0);
            Play.Frames(100);
            GameObject g = GameObject.Find("granada(Clone)");
            Assert.Equal(1, pl.ammo[2]);
            Assert.Equal("Granada(Clone)", pl.handitem.name);
            Assert.Equal(Vector3.zero, g.rigidbody.velocity);
            // After 100 frames the grenade lies still on the ground 3 to 5 units ahead of the
            // throw point at z -20, and the second grenade is in hand.
            Assert.InRange(g.transform.position.y, 0.09f, 0.11f);
            Assert.InRange(g.transform.position.z, -17, -15);

            GameObject z = Zombie(0, g.transform.position.x, g.transform.position.z + 1);
            // Frames run until the grenade destroys itself, at most 350 frames (7 s).
            for (int i = 0; i < 350 && g; i++) Play.Frames(1);
            Assert.True(z == null);
            Assert.True(pl.GetComponent<sc_life>().quantia < 100);
            Assert.True(pl.stuntef > 5);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void ExplosionDamageFallsOffWithDistanceAndAWallCoversFromIt()
        {
            Avatar(0, 8);
            GameObject[] z = { Zombie(0, 18, 11), Zombie(1, 18, 13.5f), Zombie(2, 22, 10) };
            foreach (GameObject zb in z) zb.GetComponent<sc_life>().quantia = 1000;
            Transform g = (Transform)Network.Instantiate(Host.Match.grenade, new Vector3(18, 0.1f, 10), Quaternion.identity, 3);
            sc_granada gr = g.GetComponent<sc_granada>();
            // Setting the counter to the fuse time makes the grenade blow up on the next frame.
            gr.conter = gr.time;
            Play.Frames(1);
            for (int i = 0; i < 2; i++)
                Assert.Equal(1000 - gr.dano * (gr.exp_range - Vector3.Distance(z[i].transform.position, g.position)) / gr.exp_range, Life(z[i]), 1);
            // The third zombie, behind the wall, takes nothing.
            Assert.Equal(1000, Life(z[2]));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AFlareWornOnTheBeltLightsThePlayerUpUntilItBurnsOut()
        {
            sc_player pl = Avatar(0, 8, 10);
            pl.ammo[2] = 2;
            Play.Find<sc_timecontrol>("ciclo").timeconter = 10;
            Select(2);
            Assert.True(pl.exposi < 1);
            // A decayend of 2 shortens the burn so it ends within the test.
            pl.handitem.GetComponent<sc_throwable>().decayend = 2;
            Input.Press(KeyCode.Mouse2);
            Play.Frames(2);
            // Mouse2 puts the flare on the belt: it hangs from cintopos with its light on, the
            // player's luminassao light goes off and exposi becomes 1.
            Assert.Equal(pl.cintopos, pl.cintoitem.parent);
            Assert.True(pl.cintoitem.light.enabled);
            Assert.False(pl.luminassao.light.enabled);
            Assert.Equal(1, pl.exposi);
            Assert.Equal(1, pl.ammo[2]);
            Play.Frames(110);
            // After 110 frames the flare has burned out, and the usual light and exposure are
            // back.
            Assert.True(pl.cintoitem == null);
            Assert.True(pl.luminassao.light.enabled);
            Assert.True(pl.exposi < 1);
            Assert.Equal(0, Engine.errors);
        }
    }
}
