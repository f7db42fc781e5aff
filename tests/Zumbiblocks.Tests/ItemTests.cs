/*
 * Tests for the item system. They put an avatar into a hosted match, select slots, press keys and
 * advance frames. Then they read the player, life and pickup components to check healing,
 * building, traps, pickups, drops and decay. Near and Decaying count the scene's sc_canbetaken
 * objects, and Interact wraps the E key, so the tests can follow pickups once their objects are
 * spawned or destroyed. Each test ends by asserting that Engine.errors is still 0, so an exception
 * during the simulated frames fails the test even when the gameplay checks pass.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class ItemTests
    {
        /// <summary>
        /// Counts pickups whose distance from the point is strictly less than range. A pickup
        /// exactly at range is not counted.
        /// </summary>
        static int Near(Vector3 at, float range)
        {
            int n = 0;
            foreach (sc_canbetaken c in Object.FindObjectsOfType(typeof(sc_canbetaken)))
                if (Vector3.Distance(c.transform.position, at) < range) n++;
            return n;
        }

        /// <summary>
        /// Presses E and then gives the interaction 40 frames to finish before the caller reads the
        /// result.
        /// </summary>
        static void Interact()
        {
            Input.Press(KeyCode.E);
            Play.Frames(40);
        }

        [Fact]
        public void ConsumablesHealAndStopBleedingAndTheRadioCallsASupplyBagThatOpensIntoItems()
        {
            // The avatar holds items 0, 8, 6, 7 and 11 in slots 0 to 4, so Select(2), Select(3)
            // and Select(4) below use items 6, 7 and 11.
            sc_player pl = CombatTests.Avatar(0, 8, 6, 7, 11);
            sc_life life = pl.GetComponent<sc_life>();
            life.quantia = 40;
            // Bleeding is started first, so the next use must clear both the counter and the
            // particle emission.
            pl.addbleed();
            CombatTests.Select(2);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(80);
            Assert.Equal(0, pl.bleeding);
            Assert.Equal(0, pl.bleedpart.particleSystem.emissionRate);
            // Life starts at 40 and the test expects it to end between 41 and 45, with "+5" on
            // screen. The range tolerates a later bleed tick.
            Assert.InRange(life.quantia, 41, 45);
            Assert.True(Play.Shows("+5"));
            // A single-use item leaves its slot empty (-1) once used.
            Assert.Equal(-1, pl.item[2]);

            life.quantia = 80;
            CombatTests.Select(3);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(80);
            // Life goes from 80 to exactly 100, so this heal is expected to stop at 100.
            Assert.Equal(100, life.quantia);

            CombatTests.Select(4);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(80);
            Assert.True(Play.Shows("S.O.S"));
            // The supply object starts above y 10 and needs the following 200 frames to come down
            // and leave a "bolsa(Clone)".
            Assert.True(GameObject.Find("suprimento(Clone)").transform.position.y > 10);
            Play.Frames(200);
            Transform bag = GameObject.Find("bolsa(Clone)").transform;
            // The offset and the head angle of -45 aim the view at the bag, and interacttype 3
            // shows the aim registered before E is pressed.
            pl.transform.position = bag.position + new Vector3(0, 1.26f, -1.5f);
            pl.headang = -45;
            Play.Frames(2);
            Assert.Equal(3, pl.interacttype);
            Interact();
            // Opening the bag is expected to leave 7 pickups within 1.5 units of it.
            Assert.Equal(7, Near(bag.position, 1.5f));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AFortificationGhostShowsWhereItFitsAndTheServerBuildsIt()
        {
            sc_player pl = CombatTests.Avatar(0, 8, 12);
            // Two fortifications are in stock. One build should bring this down to 1.
            pl.ammo[2] = 2;
            CombatTests.Select(2);
            pl.headang = -30;
            Play.Frames(60);
            // The placement preview reports that it fits, and its material is named "pode".
            Assert.True(pl.placer.GetComponent<sc_canplace>().can);
            Assert.Equal("pode", pl.placer.renderer.material.name);
            Vector3 at = pl.placer.position;
            Input.Press(KeyCode.Mouse0);
            Play.Frames(10);
            GameObject built = GameObject.Find("barricada(Clone)");
            // The built barricade sits exactly where the preview was and is owned by player id 0.
            Assert.Equal(at, built.transform.position);
            Assert.Equal(0, built.GetComponent<sc_haveowner>().id);
            Assert.Equal(1, pl.ammo[2]);

            Play.Frames(60);
            // The preview now overlaps the first barricade, so it shows "naopode". The second
            // click must build nothing and keep ammo at 1.
            Assert.Equal("naopode", pl.placer.renderer.material.name);
            Input.Press(KeyCode.Mouse0);
            Play.Frames(10);
            Assert.Single(Object.FindObjectsOfType(typeof(sc_punchme)));
            Assert.Equal(1, pl.ammo[2]);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void TrapsAndBarricadesActOnZombiesAndPlayers()
        {
            sc_player pl = CombatTests.Avatar(0, 8);
            sc_matchcontroller mc = Play.Find<sc_matchcontroller>("matchcontroller(Clone)");
            // Building k is placed at x = -10k: 1 at -10, 2 at -20, 3 at -30. Each zombie below
            // stands on one of them.
            for (int k = 1; k <= 3; k++) mc.generate_bulding(k, 0, new Vector3(-10 * k, 0.05f, -20), Quaternion.identity);
            GameObject mined = CombatTests.Zombie(0, -10, -20), trapped = CombatTests.Zombie(1, -20, -20), cut = CombatTests.Zombie(2, -30, -20);
            // A life of 1000 keeps this zombie alive, so the damage can be measured: 1000 - 25 =
            // 975.
            cut.GetComponent<sc_life>().quantia = 1000;
            // hearnoise makes the zombie react, and state 4 is asserted after it steps on building
            // 3.
            cut.GetComponent<sc_zumbi>().hearnoise(0);
            Play.Frames(2);
            Assert.True(mined == null && GameObject.Find("mina(Clone)") == null);
            Assert.True(trapped == null);
            Assert.Equal("chop", GameObject.Find("armadilha(Clone)").animation.playing);
            Assert.Equal(1000 - 25, cut.GetComponent<sc_life>().quantia);
            Assert.Equal(4, cut.GetComponent<sc_zumbi>().state);

            sc_life life = pl.GetComponent<sc_life>();
            // The surviving zombie is moved far away first, so it cannot hurt the player during
            // the next check.
            cut.transform.position = new Vector3(0, 1.28f, 40);
            Play.Frames(20);
            pl.transform.position = new Vector3(-30, 1.16f, -20);
            Play.Frames(20);
            // Stepping onto building 3 costs the player 10 life (100 to 90) and adds one to
            // bloods.
            Assert.Equal(90, life.quantia);
            Assert.Equal(1, pl.bloods);

            pl.transform.position = new Vector3(0, 1.16f, 0);
            mc.generate_bulding(0, 0, new Vector3(0, 1, 4), Quaternion.identity);
            sc_life barricade = Play.Find<sc_life>("barricada(Clone)");
            barricade.quantia = 20;
            GameObject z = CombatTests.Zombie(3, 0, 8);
            z.GetComponent<sc_zumbi>().hearnoise(0);
            // The loop runs up to 600 frames. In every frame where the barricade (z = 4) still
            // stands, the zombie must stay beyond z 4.4.
            for (int i = 0; i < 600 && barricade != null; i++)
            {
                Play.Frames(1);
                Assert.True(barricade == null || z.transform.position.z > 4.4f);
            }
            Assert.True(barricade == null);
            Play.Frames(100);
            // Once the barricade is gone, the zombie has to get past it to z < 2 and leave debris
            // behind.
            Assert.True(z.transform.position.z < 2);
            Assert.NotNull(GameObject.Find("destrosso(Clone)"));

            // A second building 2 (the one whose trap killed a zombie above) is placed at -40.
            // Stepping on it is expected to produce a "corpo(Clone)".
            mc.generate_bulding(2, 0, new Vector3(-40, 0.05f, -20), Quaternion.identity);
            pl.transform.position = new Vector3(-40, 1.16f, -20);
            Play.Frames(2);
            Assert.NotNull(GameObject.Find("corpo(Clone)"));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void ItemsAmmoAndAmmoCratesArePickedUpWithInteractAndDropped()
        {
            sc_player pl = CombatTests.Avatar(0, 8);
            // G drops the selected slot 0. The pistol is expected to land at y 0.15, between 0.4
            // and 0.8 in front of the player.
            Input.Press(KeyCode.G);
            Play.Frames(40);
            Assert.Equal(-1, pl.item[0]);
            Transform pistol = GameObject.Find("chao_Pistola(Clone)").transform;
            Assert.Equal(0.15f, pistol.position.y, 3);
            Assert.InRange(pistol.position.z, 0.4f, 0.8f);
            // Looking down at -75 targets the dropped pistol (interacttype 0).
            pl.headang = -75;
            Play.Frames(2);
            Assert.Equal(0, pl.interacttype);
            Interact();
            // The pistol goes back into slot 0 with 12 in quant and 12 in ammo, and a "Pistola"
            // message is shown.
            Assert.Equal(new[] { 0, 12, 12 }, new[] { pl.item[0], pl.quant[0], pl.ammo[0] });
            Assert.True(pistol == null);
            Assert.True(Play.Shows("Pistola"));

            // An ammo pickup for item 0 adds 12 (12 to 24). The ammo box that follows adds 24 more
            // (24 to 48) and is then removed.
            Network.Instantiate(Host.Items.ammo[0], new Vector3(0, 0.15f, 0.4f), Quaternion.identity, 5);
            Play.Frames(2);
            Interact();
            Assert.Equal(24, pl.ammo[0]);
            Network.Instantiate(Host.Match.ammobox, new Vector3(0, 0.25f, 0.4f), Quaternion.identity, 5);
            Play.Frames(2);
            Assert.Equal(2, pl.interacttype);
            Interact();
            Assert.Equal(48, pl.ammo[0]);
            Assert.Null(GameObject.Find("caixademunicao(Clone)"));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void APickupFillsTheFirstFreeSlotAndLeftAltDropsOneOfAStack()
        {
            sc_player pl = CombatTests.Avatar(0, 8);
            // Slot 3 holds item 6 with a stack of 3. Slot 4 is filled, so slot 2 is the first free
            // slot for the later pickup.
            pl.item[3] = 6;
            pl.ammo[3] = 3;
            pl.item[4] = 16;
            CombatTests.Select(3);
            // While LeftAlt is held, G drops one from the stack (3 to 2) and keeps the item.
            Input.Hold(KeyCode.LeftAlt);
            Input.Press(KeyCode.G);
            Play.Frames(1);
            Input.Release(KeyCode.LeftAlt);
            Assert.Equal(new[] { 6, 2 }, new[] { pl.item[3], pl.ammo[3] });
            Play.Frames(40);
            Transform one = GameObject.Find("chao_Bandagem(Clone)").transform;
            // The dropped pickup carries a stack of 1. It is moved aside so that it stays apart
            // from the next drop.
            Assert.Equal(1, one.GetComponent<sc_canbetaken>().ammo);
            one.position = new Vector3(0, 0.15f, 2);
            // A plain G drops the rest of the stack (2) and empties slot 3. The two pickups are
            // then counted near their two spots.
            Input.Press(KeyCode.G);
            Play.Frames(40);
            Assert.Equal(-1, pl.item[3]);
            Assert.Equal(2, Near(new Vector3(0, 0.15f, 0.4f), 0.1f) + Near(one.position, 0.1f));

            pl.headang = -40;
            Play.Frames(2);
            Interact();
            Assert.True(one == null);
            // The stack of 1 goes into slot 2, the first empty slot, and not back into slot 3.
            Assert.Equal(new[] { 0, 8, 6, -1, 16 }, new[] { pl.item[0], pl.item[1], pl.item[2], pl.item[3], pl.item[4] });
            Assert.Equal(1, pl.ammo[2]);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void ALootContainerBreaksIntoItsItemAndDroppedItemsDecay()
        {
            sc_player pl = CombatTests.Avatar(0, 8);
            Input.Press(KeyCode.G);
            Play.Frames(2);
            CombatTests.Select(1);
            // The avatar is placed and aimed at the "caixote" crate. Three hits with item 8 break
            // it.
            pl.transform.position = new Vector3(-5, 1.16f, 3.8f);
            pl.headang = -35;
            for (int i = 0; i < 3; i++)
            {
                Input.Press(KeyCode.Mouse0);
                Play.Frames(40);
            }
            Assert.Null(GameObject.Find("caixote"));
            Assert.NotNull(GameObject.Find("destrosso(Clone)"));
            // Two pickups are decaying: the dropped pistol and the one from the crate, which
            // carries itemid 7.
            Assert.Equal(2, Decaying());
            Assert.Equal(7, GameObject.Find("chao_Kit medico(Clone)").GetComponent<sc_canbetaken>().itemid);
            // After 1550 more frames both decaying pickups are gone.
            Play.Frames(1550);
            Assert.Equal(0, Decaying());
            Assert.Equal(0, Engine.errors);
        }

        /// <summary>
        /// Counts the pickups that have their decay flag set.
        /// </summary>
        static int Decaying()
        {
            int n = 0;
            foreach (sc_canbetaken c in Object.FindObjectsOfType(typeof(sc_canbetaken)))
                if (c.decay) n++;
            return n;
        }
    }
}
