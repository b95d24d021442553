/*
 * Shows a full-screen logo, waits, plays a sound partway through, fades out, then signals
 * completion through m_retour. Update runs a two-state machine: ATTENTE counts m_timer down once
 * per call, then FADE polls the shared fade module until it stops, at which point m_retour becomes
 * RETOUR for the owner to read. Display only queues the logo sprite for z-sorted drawing.
 */
using LowLevel;
using Microsoft.Xna.Framework;

namespace Puzzle.Logo
{
    public class PU_Logo : CLASS_GAMECOMPONENT
    {
        private CLASS_SPR m_sprLogo;

        private PULO_STATE m_state;
        private int m_timer;

        public PU_Logo(Game game)
            : base(game)
        { }

        public override void Initialize()
        {
            m_sprLogo = new CLASS_SPR("PU_Logo/PULO_background", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            m_sprLogo.Ark_SprRecalcAnim(1280, 720);
            m_sprLogo.m_sprX = 640;
            m_sprLogo.m_sprY = 360;
            m_sprLogo.m_sprZ = 10;

            m_state = PULO_STATE.ATTENTE;
            // The wait lasts 210 updates: the sound fires after 90 of them (timer at 120), and the
            // 30-step fade starts when it reaches 0.
            m_timer = 210;

            base.Initialize();
        }

        private void PU_LogoProcessAttente()
        {
            m_timer--;
            if (m_timer <= 0)
            {
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                m_state = PULO_STATE.FADE;
            }
            else if (m_timer == 120)
            {
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_fendevia");
            }
        }

        private void PU_LogoProcessFade()
        {
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                m_retour = PU_RETOUR.RETOUR;
            }
        }

        public override void Update(GameTime gameTime)
        {
            switch (m_state)
            {
                case PULO_STATE.ATTENTE:
                    PU_LogoProcessAttente();
                    break;

                case PULO_STATE.FADE:
                    PU_LogoProcessFade();
                    break;
            }

            base.Update(gameTime);
        }

        public override void Display()
        {
            m_sprLogo.Ark_SprDisplayToZSort();
        }
    }
}
