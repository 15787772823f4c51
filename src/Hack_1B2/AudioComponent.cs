/*
 * Plays and stops the game's XACT sounds through one object. The constructor loads the engine
 * settings, wave bank and sound bank from content files, then fetches one cue per sound and keeps
 * each in a field. Callers pass a GameSounds value to PlaySound, which either restarts the
 * matching cue or only stops it. A stopped XNA cue cannot be played again, so PlaySound replaces
 * it with a fresh cue from the sound bank. Update must be called regularly so the engine advances
 * playback, and EndAudio releases the cues, banks and engine once audio is finished.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;



namespace Hack_1B2
{
    public class AudioComponent
    {
        #region SoundComponent Variables
        /// <summary>
        /// Both banks are created against this engine, and every cue comes from the sound bank, so
        /// all the audio objects here depend on it.
        /// </summary>
        AudioEngine m_AudioEngine;
        WaveBank m_WaveBank;
        SoundBank m_SoundBank;

        /// <summary>
        /// There is one cue per sound. PlaySound may swap a field for a new cue of the same name,
        /// so the object held here changes over the component's life.
        /// </summary>
        Cue m_Start;
        Cue m_MenuSelect;
        Cue m_GameMusic;
        Cue m_Tense;
        Cue m_GameWin;
        Cue m_GameFail;
        Cue m_click;
        Cue m_explosion;
        Cue m_connect;
        
        Cue m_live;
        Cue m_safe;
        
        Cue m_testerswitch;
        #endregion

        public AudioComponent()
        {
            // None of this loading is guarded, so a failure to read any of the three files, or to
            // find a cue name below, propagates out of the constructor.
            m_AudioEngine = new AudioEngine(@"Content\Audio\GameAudio.xgs");
            m_WaveBank = new WaveBank(m_AudioEngine, @"Content\Audio\Wave Bank.xwb");
            m_SoundBank = new SoundBank(m_AudioEngine, @"Content\Audio\Sound Bank.xsb");

            // Each name must match a cue in the sound bank. PlaySound uses the same name again
            // when it renews the cue, so renaming a sound means changing both places.
            m_Start = m_SoundBank.GetCue("MenuStart");
            m_MenuSelect = m_SoundBank.GetCue("MenuSelect");
            m_GameMusic = m_SoundBank.GetCue("GameMusic");
            m_Tense = m_SoundBank.GetCue("GettingClose");
            m_GameWin = m_SoundBank.GetCue("GameWin");
            m_GameFail = m_SoundBank.GetCue("GameFail");
            m_click = m_SoundBank.GetCue("Click");
            m_explosion = m_SoundBank.GetCue("Explosion");
            m_connect = m_SoundBank.GetCue("Connect");
            m_live = m_SoundBank.GetCue("Live");
            m_safe = m_SoundBank.GetCue("Safe");
            m_testerswitch = m_SoundBank.GetCue("TesterSwitch");
        }

        /// <summary>
        /// Advances the engine's playback and cue state. XNA expects this to be called regularly,
        /// typically once per frame.
        /// </summary>
        public void Update()
        {
            m_AudioEngine.Update();
        }

        /// <summary>
        /// Shorthand that always starts the sound rather than only stopping it.
        /// </summary>
        public void PlaySound(GameSounds Sound)
        {
            PlaySound(Sound, false);
        }

        /// <summary>
        /// With Stop false the sound restarts from the beginning; with Stop true a playing instance
        /// is cut off and nothing new starts. For example, PlaySound(GameSounds.GameMusic, true)
        /// halts the music. A later PlaySound(GameSounds.GameMusic) then finds the old cue stopped,
        /// fetches a new GameMusic cue and plays it.
        /// </summary>
        public void PlaySound(GameSounds Sound, bool Stop)
        {
            // Any exception from stopping, fetching or playing a cue is caught and dropped, so a
            // failed call just leaves that sound silent.
            try
            {
                // Every case runs the same three steps on its own cue field and name. A GameSounds
                // value not listed here does nothing.
                switch (Sound)
                {
                    case GameSounds.Start:
                        // Cutting a playing cue off immediately makes repeated calls restart the
                        // sound from its start.
                        if (m_Start.IsPlaying)
                            m_Start.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            // A stopped cue cannot be played again, so it is swapped for a new one
                            // from the sound bank. A cue fetched in the constructor that has never
                            // played is not stopped, so it is played as it is.
                            if (m_Start.IsStopped)
                                m_Start = m_SoundBank.GetCue("MenuStart");
                            m_Start.Play(); 
                        }
                        break;
                    case GameSounds.MenuSelect:
                        if (m_MenuSelect.IsPlaying)
                            m_MenuSelect.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_MenuSelect.IsStopped)
                                m_MenuSelect = m_SoundBank.GetCue("MenuSelect");
                            m_MenuSelect.Play();
                        }
                        break;
                    case GameSounds.GameMusic:
                        if (m_GameMusic.IsPlaying)
                            m_GameMusic.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_GameMusic.IsStopped)
                                m_GameMusic = m_SoundBank.GetCue("GameMusic");
                            m_GameMusic.Play();
                        }
                        break;
                    case GameSounds.Tense:
                        if (m_Tense.IsPlaying)
                            m_Tense.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_Tense.IsStopped)
                                m_Tense = m_SoundBank.GetCue("GettingClose");
                            m_Tense.Play();
                        }
                        break;
                    case GameSounds.GameWin:
                        if (m_GameWin.IsPlaying)
                            m_GameWin.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_GameWin.IsStopped)
                                m_GameWin = m_SoundBank.GetCue("GameWin");
                            m_GameWin.Play();
                        }
                        break;
                    case GameSounds.GameFail:
                        if (m_GameFail.IsPlaying)
                            m_GameFail.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_GameFail.IsStopped)
                                m_GameFail = m_SoundBank.GetCue("GameFail");
                            m_GameFail.Play();
                        }
                        break;

                    // The remaining sounds follow the identical pattern; only the field and the
                    // cue name differ.
                    case GameSounds.Click:
                        if (m_click.IsPlaying)
                            m_click.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_click.IsStopped)
                                m_click = m_SoundBank.GetCue("Click");
                            m_click.Play();
                        }
                        break;

                    case GameSounds.Connect:
                        if (m_connect.IsPlaying)
                            m_connect.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_connect.IsStopped)
                                m_connect = m_SoundBank.GetCue("Connect");
                            m_connect.Play();
                        }
                        break;

                    case GameSounds.Explosion:
                        if (m_explosion.IsPlaying)
                            m_explosion.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_explosion.IsStopped)
                                m_explosion = m_SoundBank.GetCue("Explosion");
                            m_explosion.Play();
                        }
                        break;
                    case GameSounds.Live:
                        if (m_live.IsPlaying)
                            m_live.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_live.IsStopped)
                                m_live = m_SoundBank.GetCue("Live");
                            m_live.Play();
                        }
                        break;

                    case GameSounds.Safe:
                        if (m_safe.IsPlaying)
                            m_safe.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_safe.IsStopped)
                                m_safe = m_SoundBank.GetCue("Safe");
                            m_safe.Play();
                        }
                        break;
                    case GameSounds.TesterSwitch:
                        if (m_testerswitch.IsPlaying)
                            m_testerswitch.Stop(AudioStopOptions.Immediate);
                        if (!Stop)
                        {
                            if (m_testerswitch.IsStopped)
                                m_testerswitch = m_SoundBank.GetCue("TesterSwitch");
                            m_testerswitch.Play();
                        }
                        break;
                };
            }
            catch { }
        }

        /// <summary>
        /// Disposes every cue held in the twelve fields, together with both banks and the engine.
        /// The fields stay set afterwards, so a later Update or PlaySound reaches disposed objects;
        /// call this only once audio is no longer needed.
        /// </summary>
        public void EndAudio()
        {
            m_Start.Dispose();
            m_MenuSelect.Dispose();
            m_GameMusic.Dispose();
            m_Tense.Dispose();
            m_GameWin.Dispose();
            m_GameFail.Dispose();
            m_WaveBank.Dispose();
            m_SoundBank.Dispose();
            m_AudioEngine.Dispose();
            m_click.Dispose();
            m_explosion.Dispose();
            m_connect.Dispose();
            m_live.Dispose();
            m_safe.Dispose();
            m_testerswitch.Dispose();

        }
    }
}
