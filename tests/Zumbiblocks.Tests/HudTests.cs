/*
 * Checks the HUD of a hosted match through what GUI drew: life, item name and sprite, the bleeding
 * overlay and spilled blood. It also checks that the noise of walking draws a zombie's attention
 * and that a stun turns the view.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class HudTests
    {
        static bool Draws(string texture)
        {
            foreach (GUI.Drawn d in GUI.last)
                if (d.kind == "Texture" && d.text.StartsWith(texture) && d.color.a > 0) return true;
            return false;
        }

        [Fact]
        public void TheHudShowsLifeBleedingBloodAndTheNoiseZombiesHear()
        {
            sc_gamecontrol gc = Play.Host(true);
            sc_player pl = Play.Avatar(gc);
            Assert.True(Play.Shows("100%"));
            Assert.True(Play.Shows("Pistola"));
            Assert.True(Draws("sprite_Faca"));

            pl.networkView.RPC("addbleed", RPCMode.All);
            Play.Frames(50);
            Assert.True(pl.bleeding > 0);
            Assert.Equal(20, pl.bleedpart.particleSystem.emissionRate);
            Assert.True(pl.GetComponent<sc_life>().quantia < 100);
            Assert.True(Draws("whitecube"));
            pl.spillblood();
            Play.Frames(2);
            Assert.True(Draws("sangue"));

            GameObject z = GameObject.FindGameObjectsWithTag("zumbi")[0];
            Play.Frames(200);
            // A zombie 8 units behind, facing away, has no target until 60 frames of walking give
            // it the player.
            z.transform.position = new Vector3(0, 1.16f, -8);
            z.transform.rotation = Quaternion.Euler(0, 180, 0);
            Assert.Null(z.GetComponent<sc_zumbi>().alvo);
            Input.Hold(KeyCode.W);
            Play.Frames(60);
            Input.Release(KeyCode.W);
            Assert.Equal(pl.transform, z.GetComponent<sc_zumbi>().alvo);

            float yaw = pl.transform.eulerAngles.y;
            pl.stun_me(30);
            Play.Frames(10);
            // A stun turns the avatar's yaw within 10 frames.
            Assert.NotEqual(yaw, pl.transform.eulerAngles.y);
            Assert.Equal(0, Engine.errors);
        }
    }
}
