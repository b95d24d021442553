/*
 * Shows one story screen, chosen by the number passed to the constructor, and waits for the player
 * to continue. Initialize loads that screen's background and a press-A prompt, and starts the
 * story music. Update is a two-state machine. In SELECTION, the A button is ignored for the first
 * 120 updates; after that, pressing it picks the outcome and starts a 30-update fade-out. In FADE,
 * the outcome goes to the inherited m_retour once CLASS_MOD_FADE stops fading.
 */
using Microsoft.Xna.Framework;

using LowLevel;
using Puzzle.Challenges;

namespace Puzzle.Story
{
    //======================================================
    // 
    // CLASSE STORY
    // 
    //======================================================

    public class PU_Story : CLASS_GAMECOMPONENT
    {

        //======================================================
        //
        // ATTRIBUTS

        // Sprites

        CLASS_SPR       m_sprBackground;
        /// <summary>
        /// The prompt that Display shows only after the input delay ends.
        /// </summary>
        CLASS_SPR       m_sprPressA;

        // Etats
        PUSR_STATE      m_storyState;

        // Variables
        short           m_ecran;
        /// <summary>
        /// Updates left before A is accepted; it counts down once per SELECTION update.
        /// </summary>
        int             m_timerA;
        /// <summary>
        /// Becomes true when m_timerA reaches 0 and then stays true. It gates both the prompt and
        /// the A check.
        /// </summary>
        bool            m_pressA;

        /// <summary>
        /// Stays AUCUN until A is accepted.
        /// </summary>
        PU_RETOUR       m_storyRetour;


        //======================================================
        //
        // CONSTRUCTEUR

        public PU_Story(Game game, short _ecran)
            : base(game)
        {

            // Also reset in Initialize.
            m_storyState = PUSR_STATE.SELECTION;

            m_ecran = _ecran;
        }     // PU_Story


        //======================================================
        //
        // Initialisation de la STORY

        public override void Initialize()
        {
            m_storyState = PUSR_STATE.SELECTION;
            m_storyRetour = PU_RETOUR.AUCUN;


            // Only values 1 to 6 assign a background, and 6 uses the end image. For any other
            // value m_sprBackground stays null, and the call below throws NullReferenceException.
            switch (m_ecran)
            {
            case 1:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_1",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            case 2:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_2",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            case 3:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_3",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            case 4:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_4",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            case 5:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_5",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            case 6:
                m_sprBackground = new CLASS_SPR("PU_Story/PUSR_castle_end",
                    ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                break;
            }

            // The frame size is taken from the loaded texture's width and height.
            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            m_sprBackground.m_sprX = 1280f / 2f;
            m_sprBackground.m_sprY = 720f / 2f;
            m_sprBackground.m_sprZ = 999f;

            m_sprPressA = new CLASS_SPR("PU_Story/PUSR_press_A",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_sprPressA.m_sprX = 1170f;
            m_sprPressA.m_sprY = 640f;
            m_sprPressA.m_sprZ = 500f;

            // Example: after 120 SELECTION updates the counter reaches 0 and m_pressA turns on; A
            // presses before that are ignored.
            m_timerA = 120;
            m_pressA = false;

            // Started again each time a story screen is initialized.
            CLASS_SOUND.Ark_SndPlaySound("MUS_IN_histoire");


            base.Initialize();
        }     // Initialize


        //======================================================
        //
        // Gestion ds SELECTION DU MENU

        private void PU_StoryProcessSelection()
        {

            // The guard stops the count at 0, so m_pressA is set only once.
            if (m_timerA > 0)
            {
                m_timerA--;
                if (m_timerA == 0)
                {
                    m_pressA = true;
                }
            }

            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0 && m_pressA == true)
            {
                // Screens 1 to 5 continue to CA_GAME; screen 6 returns with RETOUR.
                if (m_ecran <= 5)
                {
                    m_storyRetour = PU_RETOUR.CA_GAME;
                }
                else
                {
                    m_storyRetour = PU_RETOUR.RETOUR;
                }
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
            }

            // True only on the update where A was accepted; switching to FADE stops further input
            // handling.
            if (m_storyRetour != PU_RETOUR.AUCUN)
            {
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                // "MUS_vide" is played only when continuing to a game, not after the end screen.
                if (m_ecran <= 5)
                {
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                }
                m_storyState = PUSR_STATE.FADE;
            }


        }     // PU_StoryProcessSelection


        //======================================================
        //
        // Gestion du FADE DU MENU

        private void PU_StoryProcessFade()
        {
            // Nothing is returned while the fade-out runs; once it stops, the outcome is written
            // to m_retour on every later update.
            if (!CLASS_MOD_FADE.m_fadeIsFading)
            {
                m_retour = m_storyRetour;
            }
        }     // PU_StoryProcessFade


        //======================================================
        //
        // Update de la STORY

        public override void Update(GameTime gameTime)
        {

            // One handler runs per update according to the state, and base.Update runs after
            // either one.
            switch (m_storyState)
            {
            case PUSR_STATE.SELECTION:
                PU_StoryProcessSelection();
                break;
            case PUSR_STATE.FADE:
                PU_StoryProcessFade();
                break;
            }

            base.Update(gameTime);
        }     // Update


        //======================================================
        //
        // ZDisplay de la STORY

        public override void Display()
        {

            m_sprBackground.Ark_SprDisplayToZSort();

            // The prompt stays hidden during the input delay.
            if (m_pressA == true)
            {
                m_sprPressA.Ark_SprDisplayToZSort();
            }



        }     // Display

    }     // Classe


}     // NameSpace
