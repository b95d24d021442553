/*
 * Wraps XACT audio behind static helpers that all go through one instance created by Ark_SndInit.
 * Initialize loads the engine settings, then a wave bank and a sound bank bound to that engine.
 * The helpers play or fetch cues by name and set the volume of categories, pause them or resume
 * them. Update pumps the engine on each call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace LowLevel
{
    class CLASS_SOUND : GameComponent
    {
        /// <summary>
        /// Set by the private constructor; every static helper dereferences it, so Ark_SndInit and
        /// then Initialize must have run first.
        /// </summary>
        public static CLASS_SOUND m_sound;

        AudioEngine m_audioEngine;
        WaveBank m_waveBank;
        SoundBank m_soundBank;


        private CLASS_SOUND(Game game)
            : base(game)
        {
            m_sound = this;

            // These stay null until Initialize, so a helper or Update called earlier throws
            // NullReferenceException.
            m_audioEngine = null;
            m_waveBank = null;
            m_soundBank = null;
        }     // CLASS_SOUND


        //----------------------------------------
        //
        //  Méthodes liées à la gestion du sonds

        public static void Ark_SndInit(Game _game)
        {
            m_sound = new CLASS_SOUND(_game);
        }     // Ark_SndInit


        //======================================================
        //
        //  Liés à la gestion du son

        //----------------------------------------
        //
        // Initialize

        public override void Initialize()
        {
            // The engine is created first because both banks are constructed against it.
            m_audioEngine = new AudioEngine("Content/Son/SWAP_Son.xgs");
            m_waveBank = new WaveBank(m_audioEngine, "Content/Son/SWAP_WaveBank.xwb");
            m_soundBank = new SoundBank(m_audioEngine, "Content/Son/SWAP_SoundBank.xsb");
        }     // Initialize



        //----------------------------------------
        //
        // Accesseur

        public static Cue Ark_SndGetSound(string _name)
        {
            // Returns a Cue that is not yet playing, so the caller can play it, stop it or adjust
            // it. Ark_SndPlaySound starts a cue without returning it.
            return m_sound.m_soundBank.GetCue(_name);
        }    // Ark_SndGetSound


        //----------------------------------------
        //
        // Jouer un son

        public static void Ark_SndPlaySound(string _name)
        {
            m_sound.m_soundBank.PlayCue(_name);
        }    // Ark_SndPlaySound


        //----------------------------------------
        //
        // Modifier le Volume du Sonds pour une catégorie

        public static void Ark_SndSetVolumeCategory(string _name, float _volume)
        {
            // The volume applies to every cue in the named category.
            m_sound.m_audioEngine.GetCategory(_name).SetVolume(_volume);
        }     // Ark_SndSetVolumeCategory


        //----------------------------------------
        //
        // Mettre un son en pause

        public static void Ark_SndPauseCategory(string _name)
        {
            m_sound.m_audioEngine.GetCategory(_name).Pause();
        }     // Ark_SndPauseCategory


        //----------------------------------------
        //
        // Relancer un son

        public static void Ark_SndResumeCategory(string _name)
        {
            m_sound.m_audioEngine.GetCategory(_name).Resume();
        }     // Ark_SndResumeCategory


        //----------------------------------------
        //
        // Update du sonds

        public override void Update(GameTime gameTime)
        {
            // XACT needs the engine updated regularly; base.Update is not called here.
            m_audioEngine.Update();
        }     // Update

    }
}
