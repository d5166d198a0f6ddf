/*
 * Checks the audio and text layer against a stepped engine. A sound bank loaded through
 * SoundBankLoader reports its category only after a step, and a delayed looping sound starts once
 * its delay has passed. Scene music fades out when stopped, a menu button plays a one-shot clip
 * from a pooled prefab, and localized strings either resolve or fall back to their key. Each test
 * finds an AudioSource by clip name on the manager, so each clip name must sit on exactly one
 * source.
 */
using System.Linq;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class AudioTests : EngineTest
    {
        /// <summary>
        /// Sources without a clip are skipped first. Single throws if no source, or more than one
        /// source, carries the named clip, so a test fails at once instead of reading the wrong
        /// source.
        /// </summary>
        private static AudioSource Source(string aClip)
        {
            return AudioManager.Instance.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == aClip);
        }

        [Fact]
        public void ASoundOfABankLoadedThroughTheLoaderPlaysAfterItsDelayAndStops()
        {
            const string TIMER = "MiniGame_LaunchSequence_Ambiance_Phase3_Timer";
            SoundBankInfo lLoaded = null;
            SoundBankLoader.LoadSingleBank(SoundBank.MinigameSequence, b => lLoaded = b);
            // The callback has not run yet, so the first load completes only on a later frame.
            Assert.Null(lLoaded);
            Engine.Step();
            Assert.Equal("Minigame", lLoaded.m_Category);

            // The assertions below tie the volume to the second argument (0.5). They also show the
            // sound still silent after 0.5 s but playing and looping by 1.1 s.
            AudioManager.Instance.PlaySound(TIMER, 0.5f, 1f, 0f);
            Engine.Run(0.5f);
            Assert.False(Source(TIMER).isPlaying);
            Engine.Run(0.6f);
            Assert.True(Source(TIMER).isPlaying && Source(TIMER).loop);
            Assert.Equal(0.5f, Source(TIMER).volume);

            AudioManager.Instance.StopSound(TIMER);
            Assert.False(Source(TIMER).isPlaying);
            // Here the callback must run before the call returns: lLoaded was non-null, and only
            // this callback can set it back to null, which happens for a bank already loaded.
            SoundBankLoader.LoadSingleBank(SoundBank.MinigameSequence, b => lLoaded = null);
            Assert.Null(lLoaded);
        }

        [Fact]
        public void AmbienceMusicPlaysItsSceneMusicWhichFadesOutOnStop()
        {
            // Composing the ambience with the Music bank and the solar system track starts that
            // music within 0.1 s at full volume.
            Rigs.Compose<AmbienceMusic>("Ambience", ("m_SoundBank", SoundBank.Music),
                ("m_AmbianceMusic", EMusicAmbiance.General_SolarSystem_Music));
            Engine.Run(0.1f);
            AudioSource lMusic = Source("General_SolarSystem_Music");
            Assert.True(lMusic.isPlaying && lMusic.loop);
            Assert.Equal(1f, lMusic.volume);

            // With a 1 s stop, the volume is roughly halfway down after 0.5 s, and the source has
            // stopped by 1.1 s.
            AudioManager.Instance.StopMusic(1f);
            Engine.Run(0.5f);
            Assert.InRange(lMusic.volume, 0.4f, 0.6f);
            Engine.Run(0.6f);
            Assert.False(lMusic.isPlaying);
        }

        [Fact]
        public void AMenuButtonClickPlaysAConfirmClipThroughTheSoundsPoolPrefab()
        {
            // The pool prefab is registered under the name SoundsPool before the click, so the
            // click path can create it; SoundsPool.instance then gives the pooled sources.
            GameObject lPrefab = Engine.CreatePrefab("SoundsPool");
            lPrefab.AddComponent<SoundsPool>();
            Engine.RegisterResource("SoundsPool", lPrefab);
            Rigs.Compose<MenuButtonClick>("Button").GetComponent<Button>().onClick.Invoke();

            AudioSource lPlaying = SoundsPool.instance.GetComponents<AudioSource>().Single(s => s.isPlaying);
            // StartsWith accepts anything after "_0" in the clip name.
            Assert.StartsWith("confirm - button clicked_0", lPlaying.clip.name);
            Assert.False(lPlaying.loop);
        }

        [Fact]
        public void TextsAreLocalisedAndTheVersionLineIsShown()
        {
            LocalizableString lString = new LocalizableString();
            Engine.SetField(lString, "id", "SEQUENCE_TOOLTIP_PHASE1_SUCCESS");
            GameObject lLabel = Rigs.Compose<Text>("Label").gameObject;
            // The label is kept inactive while LocalizedText is added and given its string, so the
            // component activates only after its field is set.
            lLabel.SetActive(false);
            Engine.SetField(lLabel.AddComponent<LocalizedText>(), "localizableString", lString);
            lLabel.SetActive(true);
            Text lVersion = Rigs.Compose<DisplayAppVersion>("Version").GetComponent<Text>();
            // A single step lets both components write their texts.
            Engine.Step();

            Assert.Equal("Engines started!", lLabel.GetComponent<Text>().text);
            Assert.Equal("Version 1.2.4 (10)", lVersion.text);
        }

        [Fact]
        public void AMissingKeyGivesTheKeyAsTextAndEndsThePages()
        {
            LocalizableString lString = new LocalizableString();
            Engine.SetField(lString, "id", "NO_SUCH_KEY");
            LocalizablePages lPages = new LocalizablePages();
            Engine.SetField(lPages, "id", "PANEL_HELP_CONTENT");
            LocalizablePages lMissing = new LocalizablePages();
            Engine.SetField(lMissing, "id", "NO_SUCH_KEY");

            // An unknown id comes back as the id itself. LocalizablePages for an unknown id
            // instead reports no value, while the help content id splits into two pages.
            Assert.Equal("NO_SUCH_KEY", lString.LocalizedString);
            Assert.Equal(2, lPages.Pages.Count);
            Assert.False(lMissing.HasValue);
        }
    }
}
