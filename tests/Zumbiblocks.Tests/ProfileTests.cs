/*
 * Plays the character screen and the profile reset inside this process by clicking fixed screen
 * points, then checks the game control's fields, the mannequin's children and materials, and the
 * values saved under the ZB_v001_ keys. Each test starts from a new random profile file, so the
 * starting nick and looks are the defaults.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    // the character screen (22) and the profile reset (29) at 1024x768: "<" at x 423, ">" at x 773; rows skin 305, beard 355, beard colour 405, shirt 455
    public class ProfileTests
    {
        [Fact]
        public void CharacterScreenEditsNickAndLooksRebuildsTheMannequinAndSaves()
        {
            sc_gamecontrol gc = Play.Start();
            sc_player pl = gc.playerprefab.GetComponent<sc_player>();
            Play.Click("Shop and profile");
            Play.Click("Character");
            Assert.Equal(22, gc.gamestate);
            // The click focuses the nick field and one Backspace removes its last letter, so
            // "player" becomes "playe" and typing gives "playeZeca".
            Play.ClickAt(600, 257);
            Input.Press(KeyCode.Backspace);
            GUI.Type("Zeca");
            Play.Frames(2);
            Assert.Equal("playeZeca", gc.playernick);

            Play.ClickAt(423, 405);
            Assert.Equal(2, gc.my_beardcolor);
            Play.ClickAt(423, 355);
            Assert.Equal(1, gc.my_beard);
            // The label reads "Beard #3" while my_beard is 1.
            Assert.True(Play.Shows("Beard #3"));
            Play.ClickAt(773, 355);
            // From 1, ">" gives -1, which leaves no beard object under bearpos; a second ">" gives
            // 0 and attaches a barba0 clone.
            Assert.Equal(-1, gc.my_beard);
            Assert.Equal(0, gc.elmanequim.GetComponent<sc_manequim>().bearpos.childCount);
            Play.ClickAt(773, 355);
            Assert.Equal(0, gc.my_beard);
            Transform beard = gc.elmanequim.GetComponent<sc_manequim>().bearpos.GetChild(0);
            Assert.Equal("barba0(Clone)", beard.name);
            // Assert.Same requires the very same material object as haircolors[2], matching
            // my_beardcolor 2.
            Assert.Same(pl.haircolors[2], beard.GetComponent<sc_reference>().refer.renderer.material);

            Play.ClickAt(423, 305);
            Play.ClickAt(773, 455);
            Assert.Equal(2, gc.my_skincolor);
            Assert.Equal(1, gc.my_shirtcolor);
            sc_manequim m = gc.elmanequim.GetComponent<sc_manequim>();
            Assert.All(m.skinpart, t => Assert.Same(pl.skincolors[2], t.renderer.material));
            Assert.All(m.shirtpart, t => Assert.Same(pl.camisacolors[1], t.renderer.material));
            // Rebuilding the mannequin after each change still leaves a single sc_manequim in the
            // scene.
            Assert.Single(Object.FindObjectsOfType(typeof(sc_manequim)));

            Play.Click("Back");
            Assert.Equal(19, gc.gamestate);
            // Back is what saves; the -5 default makes a missing key fail instead of matching.
            Assert.Equal("playeZeca", PlayerPrefs.GetString("ZB_v001_prefname", ""));
            Assert.Equal(new[] { 0, 2, 2, 1 }, new[] { "my_beard", "my_beardcolor", "my_skincolor", "my_shirtcolor" }.Select(k => PlayerPrefs.GetInt("ZB_v001_" + k, -5)));
        }

        [Fact]
        public void ResetGivesTheStarterInventoryNoMoneyAndDefaultLooks()
        {
            sc_gamecontrol gc = Play.Start();
            // Non-default money, inventory and looks, so each value the reset restores is visible.
            gc.money = 900;
            gc.invent = Enumerable.Repeat(3, 10).ToArray();
            gc.my_beard = 1;
            gc.my_skincolor = gc.my_shirtcolor = gc.my_beardcolor = 1;
            Play.Click("Shop and profile");
            Play.Click("RESET");
            Assert.Equal(29, gc.gamestate);
            // Back from the confirmation returns to 19 without resetting anything.
            Play.Click("Back");
            Assert.Equal(19, gc.gamestate);
            Play.Click("RESET");
            Play.Click("Reset profile");
            Assert.Equal(0, gc.gamestate);
            // The starter inventory: 0 and 8 in the first two slots and -1 in every other slot.
            Assert.Equal(new[] { 0, 8, -1, -1, -1, -1, -1, -1, -1, -1 }, gc.invent);
            Assert.Equal(new[] { 0, -1, 2, 0, 0 }, new[] { gc.money, gc.my_beard, gc.my_beardcolor, gc.my_shirtcolor, gc.my_skincolor });
            Assert.Equal(0, gc.elmanequim.GetComponent<sc_manequim>().bearpos.childCount);
            // The reset is saved at once; each default differs from the expected value, so a
            // missing key fails.
            Assert.Equal(0, PlayerPrefs.GetInt("ZB_v001_money", -1));
            Assert.Equal(-1, PlayerPrefs.GetInt("ZB_v001_invent2", 0));
        }
    }
}
