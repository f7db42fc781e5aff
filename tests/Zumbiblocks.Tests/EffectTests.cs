/*
 * Checks visual effects in a hosted match by counting frames: the camera zoom, the muzzle flash,
 * the mounds zombies rise from and the ragdolls they leave.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    public class EffectTests
    {
        [Fact]
        public void AimingZoomsTheCameraAndAShotsMuzzleFlashGoesAway()
        {
            Play.Host(true);
            Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
            Input.Press(KeyCode.Mouse1);
            Play.Frames(5);
            // The zoom eases from 60 to 40: it reaches 54 after 5 frames and 40 after 15.
            Assert.Equal(54, cam.fieldOfView, 0.01);
            Play.Frames(10);
            Assert.Equal(40, cam.fieldOfView);

            Input.Press(KeyCode.Mouse0);
            Play.Frames(1);
            Assert.Equal("player(Clone)", GameObject.Find("muzzle(Clone)").transform.parent.name);
            Play.Frames(3);
            Assert.Null(GameObject.Find("muzzle(Clone)"));

            Input.Press(KeyCode.Mouse1);
            Play.Frames(15);
            Assert.Equal(60, cam.fieldOfView);
        }

        [Fact]
        public void ZombiesRiseFromHiddenVolumesOverAMoundAndLeaveRagdollsCappedAtTenForTenSeconds()
        {
            Play.Host(true);
            Assert.All(GameObject.FindGameObjectsWithTag("zombiespawn"), v => Assert.False(v.renderer.enabled));
            GameObject[] zs = GameObject.FindGameObjectsWithTag("zumbi");
            Play.Frames(1);
            GameObject[] mounds = Object.FindObjectsOfType(typeof(sc_terraanim)).Select(t => ((Component)t).gameObject).ToArray();
            Assert.Equal(15, mounds.Length);
            // Each of the 15 mounds lies within 0.7 of a zombie's position lowered by 1.75.
            Assert.All(mounds, m => Assert.Contains(zs, z => Vector3.Distance(z.transform.position - Vector3.up * 1.75f, m.transform.position) < 0.7f));
            Assert.Equal(0.8f, mounds[0].animation["rise2"].speed);
            Play.Frames(220);
            Assert.NotNull(GameObject.Find("terra(Clone)"));
            // The dirt clone disappears between frame 220 and frame 230.
            Play.Frames(10);
            Assert.Null(GameObject.Find("terra(Clone)"));

            for (int i = 0; i < 11; i++)
            {
                zs[i].GetComponent<sc_life>().quantia = 0;
                Play.Frames(2);
                // Ragdolls tagged bode grow by one per kill but stop at 10, so the eleventh kill
                // adds none.
                Assert.Equal(System.Math.Min(i + 1, 10), GameObject.FindGameObjectsWithTag("bode").Length);
            }
            Play.Frames(470);
            // All ten are still there about 9.8 s after the first kill and are gone by about 10.6
            // s.
            Assert.Equal(10, GameObject.FindGameObjectsWithTag("bode").Length);
            Play.Frames(40);
            Assert.Empty(GameObject.FindGameObjectsWithTag("bode"));
            Assert.Equal(0, Engine.errors);
        }
    }
}
