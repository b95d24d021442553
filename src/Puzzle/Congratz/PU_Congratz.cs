/*
 * End screen that shows one of two backgrounds, chosen by the number given to the constructor: 1
 * or 2. Initialize loads the background and the press-A prompt, starts a 120-update countdown, and
 * plays music for screen 2 only. Each Update in SELECTION counts down; once the count reaches
 * zero, the prompt shows and A is accepted. A then records RETOUR, starts a fade-out and switches
 * to FADE. There the result is copied to the inherited m_retour once CLASS_MOD_FADE reports that
 * fading has ended.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using LowLevel;

namespace Puzzle.Congratz
{
    public class PU_Congratz : CLASS_GAMECOMPONENT
    {
        //////////////////////////////////////////////////////////
        // Attributs
        //////////////////////////////////////////////////////////

        //Fonds
        private CLASS_SPR m_sprBackground;
        private CLASS_SPR m_sprPressA;
        private PUCZ_STATE m_congratzState;

        //Donnees
        private PU_RETOUR m_congratzRetour;
        /// <summary>
        /// Must be 1 or 2: only those values load a background, and Initialize uses m_sprBackground
        /// right after the switch.
        /// </summary>
        private short m_ecran;
        /// <summary>
        /// Counts down once per call of PU_CongratzProcessSelection.
        /// </summary>
        private int m_timerA;
        /// <summary>
        /// Turns true when the countdown ends; it both shows the prompt and allows A.
        /// </summary>
        private bool m_pressA;


        //////////////////////////////////////////////////////////
        // Methodes
        //////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////////////////
        public PU_Congratz(Game game, short _ecran)
            : base(game)
        {
            m_congratzState = PUCZ_STATE.SELECTION;
            m_ecran = _ecran;

        } // PU_Congratz




        /////////////////////////////////////////////////////////////////////////////
        public override void Initialize()
        {
            // Etat de depart
            m_congratzState = PUCZ_STATE.SELECTION;
            m_congratzRetour = PU_RETOUR.AUCUN;

            // Background image selon l'ecran de fin
            switch (m_ecran)
            {
                case 1:
                    m_sprBackground = new CLASS_SPR("PU_Congratz/PUCZ_fin_castle",
                                                     ((GamePuzzle)Game).Content,
                                                     ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 2:
                    m_sprBackground = new CLASS_SPR("PU_Congratz/PUCZ_fin_challenge",
                                                     ((GamePuzzle)Game).Content,
                                                     ((GamePuzzle)Game).m_spriteBatch);
                    break;
            }

            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            m_sprBackground.m_sprX = 1280.0F / 2.0F;
            m_sprBackground.m_sprY = 720.0F / 2.0F;
            m_sprBackground.m_sprZ = 999.0F;

            // Image press A
            m_sprPressA = new CLASS_SPR("PU_Congratz/PUCZ_press_A",
                                         ((GamePuzzle)Game).Content,
                                         ((GamePuzzle)Game).m_spriteBatch);
            m_sprPressA.m_sprX = 1110;
            m_sprPressA.m_sprY = 640;
            m_sprPressA.m_sprZ = 500.0F;

            // Attente avant d'accepter A
            m_timerA = 120;
            // The prompt starts hidden and A is ignored until 120 calls of the selection handler
            // have passed.
            m_pressA = false;

            // Musique
            if (m_ecran == 2)
            {
                // Only screen 2 starts music here; the screen 1 background plays none from this
                // class.
                CLASS_SOUND.Ark_SndPlaySound("MUS_IN_histoire");
            }

            base.Initialize();

        } // Ark_PU_Congratz_Init


        /////////////////////////////////////////////////////////////////////////////
        // PU_Congratz Process des actions utilisateur
        /////////////////////////////////////////////////////////////////////////////
        private void PU_CongratzProcessSelection()
        {
            // Decompte avant d'afficher press A
            if (m_timerA > 0)
            {
                // Stops at zero, so the flag is set exactly once and the timer then stays at 0.
                m_timerA--;
                if (m_timerA == 0)
                {
                    m_pressA = true;
                }
            }

            // Valider (index bouton 8 : A)
            if (((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0) &&
                (m_pressA == true))
            {
                // Only A is read here; B and Start have no effect on this screen.
                m_congratzRetour = PU_RETOUR.RETOUR;
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
            }

            // Process du retour
            if (m_congratzRetour != PU_RETOUR.AUCUN)
            {
                // Lance le FadeOut avant de passer à l'etat suivant (Fade) 
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);

                // Stop la musique
                CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                // After this switch the selection handler is no longer called, so the fade and
                // "MUS_vide" each start once.
                m_congratzState = PUCZ_STATE.FADE;
            }

        } // Ark_PU_CongratzProcessSelection


        /////////////////////////////////////////////////////////////////////////////
        // PU_Congratz Process de l'etat fade
        /////////////////////////////////////////////////////////////////////////////
        private void PU_CongratzProcessFade()
        {
            // Attend la fin du fade out avant de renvoyer le retour
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                // Set again on every frame once the fade has ended; this screen never leaves FADE
                // by itself.
                m_retour = m_congratzRetour;
            }

        } // Ark_PU_CongratzProcessFade



        /////////////////////////////////////////////////////////////////////
        public override void Update(GameTime gameTime)
        {
            // The handler for the current state runs before base.Update.
            switch (m_congratzState)
            {
                // Traitement des actions utilisateur
                case PUCZ_STATE.SELECTION:
                    PU_CongratzProcessSelection();
                    break;

                // Attend le fond noir du fade out
                case PUCZ_STATE.FADE:
                    PU_CongratzProcessFade();
                    break;

                default:
                    break;
            }

            base.Update(gameTime);

        } // Ark_PU_Congratz_Update

        /////////////////////////////////////////////////////////////////////
        public override void Display()
        {
            //Fond
            m_sprBackground.Ark_SprDisplayToZSort();

            // Press A
            if (m_pressA == true)
            {
                // Uses the same flag as the A check, so the prompt appears on the frame A starts
                // to be accepted.
                m_sprPressA.Ark_SprDisplayToZSort();
            }

        } // Ark_PU_Congratz_Display


    }
}
