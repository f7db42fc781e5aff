/*
 * Movement tests on a hosted avatar. Keys are held for fixed frame counts, and then position, leg
 * state, stamina, lean and life are checked. Hold releases the key and adds one frame, so the
 * release is processed before the caller reads positions.
 */
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class MoveTests
    {
        static void Hold(KeyCode key, int frames)
        {
            Input.Hold(key);
            Play.Frames(frames);
            Input.Release(key);
            Play.Frames(1);
        }

        [Fact]
        public void WalkStrafeCrouchSprintAndLean()
        {
            sc_player pl = Play.Avatar(Play.Host(true));
            Hold(KeyCode.W, 50);
            // Holding W for 50 frames covers about 3.5 units. The same 3.5 serves as the base
            // below.
            Assert.Equal(3.5f, pl.transform.position.z, 1);
            Hold(KeyCode.D, 50);
            Assert.Equal(3.5f, pl.transform.position.x, 1);
            float exposed = pl.exposi;
            Input.Hold(KeyCode.LeftControl);
            Hold(KeyCode.S, 50);
            Assert.True(pl.crouching);
            Assert.True(pl.exposi < exposed);
            // Crouch-walking back for the same 50 frames must cover 24 to 36 percent of 3.5, that
            // is 0.84 to 1.26, so z ends between 2.24 and 2.66.
            Assert.InRange(pl.transform.position.z, 3.5f - 3.5f * 0.6f * 0.6f, 3.5f - 3.5f * 0.6f * 0.4f);
            Input.Release(KeyCode.LeftControl);
            Play.Frames(20);

            Input.Hold(KeyCode.LeftShift);
            Input.Hold(KeyCode.W);
            Play.Frames(10);
            // legstate 6 marks sprinting. After 300 frames the sprint bar drops below mintosrpint
            // and sprinting ends. It refills once the keys are released.
            Assert.Equal(6, pl.legstate);
            Play.Frames(300);
            Assert.True(pl.sprintbar < pl.mintosrpint);
            Assert.NotEqual(6, pl.legstate);
            Input.Release(KeyCode.W);
            Input.Release(KeyCode.LeftShift);
            Play.Frames(50);
            Assert.True(pl.sprintbar > 0);

            Input.Hold(KeyCode.Z);
            Play.Frames(100);
            // Holding Z for 100 frames leans the avatar to a bending of 24 to 25.
            Assert.InRange(pl.bending, 24, 25);
            Input.Release(KeyCode.Z);

            pl.transform.position = new Vector3(18, 1.16f, 10);
            Hold(KeyCode.D, 50);
            // Moving right from x 18 stops at 20 - 0.25 - 0.35 = 19.4, and z stays at 10.
            Assert.Equal(20 - 0.25f - 0.35f, pl.transform.position.x, 2);
            Assert.Equal(10, pl.transform.position.z, 2);
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void AJumpLandsUnhurt()
        {
            sc_player pl = Play.Avatar(Play.Host(true));
            Input.Press(KeyCode.Space);
            Play.Frames(5);
            Assert.Equal(0, pl.legstate);
            // legstate 0 while airborne, above the 1.16 start height. legstate 1 after landing,
            // with no damage.
            Assert.True(pl.transform.position.y > 1.2f);
            Play.Frames(60);
            Assert.Equal(1, pl.legstate);
            Assert.Equal(100, pl.GetComponent<sc_life>().quantia);
        }

        [Fact]
        public void ALadderIsClimbedAndLeftAtTheTopAndAFallFromItsPlatformHurts()
        {
            sc_player pl = Play.Avatar(Play.Host(true));
            pl.transform.position = new Vector3(10, 1.16f, 18.8f);
            Play.Frames(2);
            Input.Press(KeyCode.E);
            Play.Frames(30);
            // E at the ladder's foot sets legstate 8, and W climbs above y 6.
            Assert.Equal(8, pl.legstate);
            Input.Hold(KeyCode.W);
            Play.Frames(140);
            Input.Release(KeyCode.W);
            Play.Frames(100);
            Assert.True(pl.transform.position.y > 6, pl.transform.position.ToString());
            Assert.Equal(1, pl.legstate);
            Assert.Equal(100, pl.GetComponent<sc_life>().quantia);

            // Walking off the platform lands near the ground and costs 5 to 15 life.
            Hold(KeyCode.W, 150);
            Assert.InRange(pl.transform.position.y, 1.1f, 1.3f);
            Assert.Equal(1, pl.legstate);
            Assert.InRange(pl.GetComponent<sc_life>().quantia, 85, 95);
        }
    }
}
