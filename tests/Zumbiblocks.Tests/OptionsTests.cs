/*
 * Options menu tests at 1024x768. Controls and Sound use clicks at slider points, toggles and
 * Back, and the values must reach both the game and PlayerPrefs. Graphics uses Cycle, which clicks
 * one button repeatedly and records its label after each click. Then Apply has to push quality,
 * resolution and windowed mode, and the mannequin transform must be replaced.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    // the options (9, 10, 11, 16, 20) at 1024x768: sensitivity slider 358..838 at y 359, volume slider 358..838 at y 358, resolution slider 368..828 at y 239
    public class OptionsTests
    {
        [Fact]
        public void ControlsAndSoundSetSensitivityTogglesAndVolumeAndAreSavedOnBack()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Options");
            Play.Click("Controls");
            Assert.Equal(10, gc.gamestate);
            // x 718 is 360 of the slider's 480 pixels, that is 75 percent, and sets sensitivity
            // 2.30.
            Play.ClickAt(718, 359);
            Assert.Equal(2.3f, gc.mousesense, 3);
            Assert.True(Play.Shows("Mouse sensitivity: 2.30"));
            Play.Click("Auto reload");
            Play.Click("Auto aim");
            Assert.True(gc.autoreload && gc.autoaim);
            // Each enabled toggle draws one "enabledsign", so two are expected.
            Assert.Equal(2, GUI.last.Count(d => d.text == "enabledsign"));
            Play.Click("Auto aim");
            Assert.False(gc.autoaim);
            Play.Click("Key list");
            Assert.Equal(11, gc.gamestate);
            Assert.True(Play.Shows("R - reload, E - interact"));
            Play.Click("Back");
            Assert.Equal(10, gc.gamestate);
            Play.Click("Back");
            Assert.Equal(9, gc.gamestate);
            // Leaving the controls screen with Back saves the sensitivity and auto reload.
            Assert.Equal(2.3f, PlayerPrefs.GetFloat("ZB_v001_sense", 0), 3);
            Assert.Equal(1, PlayerPrefs.GetInt("ZB_v001_autoreload", 0));

            Play.Click("Sound");
            Assert.Equal(16, gc.gamestate);
            // x 478 is 120 of 480 pixels, so the volume becomes 0.25 in both the game and
            // AudioListener.
            Play.ClickAt(478, 358);
            Assert.Equal(0.25f, gc.audiovol, 3);
            Assert.Equal(0.25f, AudioListener.volume, 3);
            Assert.True(Play.Shows("Volume = 0.25"));
            Play.Click("Back");
            Play.Click("Back");
            Assert.Equal(0, gc.gamestate);
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("ZB_v001_sound", 0), 3);
        }

        static string[] Cycle(string button, int n)
        {
            string[] seen = new string[n];
            for (int i = 0; i < n; i++)
            {
                Play.Click(button);
                seen[i] = Program.Find(button).Value.text;
            }
            return seen;
        }

        [Fact]
        public void GraphicsCycleTheirValuesAndApplySetsQualityAndResolution()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Options");
            Play.Click("Graphics");
            Assert.Equal(20, gc.gamestate);
            Assert.Equal(1, gc.pretend_resolution);
            Assert.True(Play.Shows("Resolution:  1024x768 60 Hz"));
            // The labels start at V-Sync x1, Anti-Alias Off, High texture quality and lightmaps
            // on. Each one wraps back around, and the last click leaves lightmaps off.
            Assert.Equal(new[] { "V-Sync x2", "V-Sync Off", "V-Sync x1", "V-Sync x2" }, Cycle("V-Sync", 4));
            Assert.Equal(new[] { "Anti-Alias x2", "Anti-Alias x4", "Anti-Alias x8", "Anti-Alias Off", "Anti-Alias x2" }, Cycle("Anti-Alias", 5));
            Assert.Equal(new[] { "Texture quality = Medium", "Texture quality = Low", "Texture quality = High", "Texture quality = Medium" }, Cycle("Texture quality", 4));
            Assert.Equal(new[] { "Lightmaps: off", "Lightmaps: on", "Lightmaps: off" }, Cycle("Lightmaps", 3));
            Assert.True(gc.turnoff_LM);
            // The drag ends past the slider's right end at 828 and selects resolution 3,
            // 1920x1080.
            Play.Drag(400, 239, 1010, 239);
            Assert.Equal(3, gc.pretend_resolution);
            Assert.True(Play.Shows("Resolution:  1920x1080 60 Hz"));

            Transform before = gc.elmanequim;
            Play.Click("Apply");
            // Apply sets anti-aliasing 2, texture limit 1 for Medium and vSync 2, and switches to
            // windowed 1920x1080.
            Assert.Equal(new[] { 2, 1, 2 }, new[] { QualitySettings.antiAliasing, QualitySettings.masterTextureLimit, QualitySettings.vSyncCount });
            Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
            Assert.False(Screen.fullScreen);
            Play.Frames(5);
            Assert.NotSame(before, gc.elmanequim);
            Assert.NotEqual(before.position, gc.elmanequim.position);
            Play.Click("Back");
            Assert.Equal(9, gc.gamestate);
        }
    }
}
