/*
 * Shows a two-screen how-to-play sequence as a game component. Update moves through SCREEN1,
 * SCREEN2 and FADE, and Display draws the matching full-screen image. Each screen must stay up for
 * 300 updates before an A press is accepted, and the A prompt appears only once that wait is over.
 * After the second screen a fade-out runs, and when the fade ends m_retour is set to AR_GAME.
 */
using LowLevel;
using Microsoft.Xna.Framework;

namespace Puzzle.HowToDemo
{
    public class PU_HowToDemo : CLASS_GAMECOMPONENT
    {
        /// <summary>
        /// Index 0 is drawn in SCREEN1, and index 1 in SCREEN2 and during the fade.
        /// </summary>
        CLASS_SPR[] m_sprHowToScreens;
        CLASS_SPR m_sprPressA;

        PUHTD_STATE m_howtoState;

        /// <summary>
        /// Updates left before A is accepted; at zero the prompt is shown as well.
        /// </summary>
        int m_timer;

        public PU_HowToDemo(Game game)
            : base(game)
        {
            m_howtoState = PUHTD_STATE.SCREEN1;

            m_sprHowToScreens = new CLASS_SPR[2];
        }

        public override void Initialize()
        {
            m_howtoState = PUHTD_STATE.SCREEN1;

            // Each screen is sized to 1280x720 and centred at (640, 360).
            m_sprHowToScreens[0] = new CLASS_SPR("PU_HowToDemo/PUHTD_demo_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);

            m_sprHowToScreens[0].Ark_SprRecalcAnim(1280, 720);

            m_sprHowToScreens[0].m_sprX = 1280 * 0.5f;
            m_sprHowToScreens[0].m_sprY = 720 * 0.5f;
            m_sprHowToScreens[0].m_sprZ = 999;

            m_sprHowToScreens[1] = new CLASS_SPR("PU_HowToDemo/PUHTD_demo_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);

            m_sprHowToScreens[1].Ark_SprRecalcAnim(1280, 720);

            m_sprHowToScreens[1].m_sprX = 1280 * 0.5f;
            m_sprHowToScreens[1].m_sprY = 720 * 0.5f;
            m_sprHowToScreens[1].m_sprZ = 999;

            m_sprPressA = new CLASS_SPR("PU_HowToDemo/PUHTD_press_A", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);

            m_sprPressA.m_sprX = 1110;
            m_sprPressA.m_sprY = 615;
            m_sprPressA.m_sprZ = 100;

            m_timer = 300;

            CLASS_SOUND.Ark_SndPlaySound("MUS_IN_histoire");

            base.Initialize();
        }

        /// <summary>
        /// Counts the timer down to zero, then advances the state on an A press. The confirm sound
        /// plays for every accepted press, and moving to SCREEN2 restarts the 300-update wait.
        /// </summary>
        private void PUHowToDemo_ProcessSelection()
        {
            if (m_timer > 0)
            {
                m_timer--;
            }

            // Selection Menu : A pressé ??
            if ((m_timer == 0) && (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0)
            {
                switch (m_howtoState)
                {
                    case PUHTD_STATE.SCREEN1:
                        m_howtoState = PUHTD_STATE.SCREEN2;
                        m_timer = 300;
                        break;
                    case PUHTD_STATE.SCREEN2:
                        // Starts the fade-out with a length of 30 and switches the music to
                        // MUS_vide.
                        CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                        CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                        m_howtoState = PUHTD_STATE.FADE;
                        break;
                }
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
            }
        }

        /// <summary>
        /// Waits until the fade module reports no fade in progress, then sets the return code on
        /// every following update.
        /// </summary>
        private void PUHowToDemo_ProcessFade()
        {
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                m_retour = PU_RETOUR.AR_GAME;
            }
        }

        public override void Update(GameTime gameTime)
        {
            switch (m_howtoState)
            {
                case PUHTD_STATE.SCREEN1:
                case PUHTD_STATE.SCREEN2:
                    PUHowToDemo_ProcessSelection();
                    break;
                case PUHTD_STATE.FADE:
                    PUHowToDemo_ProcessFade();
                    break;
            }

            base.Update(gameTime);
        }

        public override void Display()
        {
            switch (m_howtoState)
            {
                case PUHTD_STATE.SCREEN1:
                    m_sprHowToScreens[0].Ark_SprDisplayToZSort();
                    break;
                // The default case covers SCREEN2 and FADE, so the second screen stays visible
                // while fading.
                default:
                    m_sprHowToScreens[1].Ark_SprDisplayToZSort();
                    break;
            }

            if (m_timer == 0)
            {
                m_sprPressA.Ark_SprDisplayToZSort();
            }
        }
    }
}
