/*
 * Arcade level-select screen with four slots: slot 0 leads to the how-to screen and slots 1 to 3
 * start an arcade game. The constructor picks the starting slot and reads the saved high score.
 * Initialize then builds the background, the slot sprites and the score text, and highlights the
 * current slot. Each Update runs a two-state machine: in SELECTION gamepad presses move the cursor
 * or record a result, which starts a fade-out; in FADE the result is copied to the inherited
 * m_retour once CLASS_MOD_FADE reports that fading has ended. In trial mode slots 1 to 3 use their
 * own frames, and only slot 2 can be launched.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using LowLevel;

namespace Puzzle.Arcade
{
    public class PUAR_Menu : CLASS_GAMECOMPONENT
    {
        //////////////////////////////////////////////////////////
        // Attributs
        //////////////////////////////////////////////////////////

        //Fonds
        private CLASS_SPR m_sprBackground;
        /// <summary>
        /// One sprite per slot, indexed by m_niveau. Frame 0 is unselected and frame 1 selected; in
        /// trial mode slots 1 to 3 use frame 2 for unselected and frame 3 for selected.
        /// </summary>
        private CLASS_SPR[] m_sprMenuChoix;
        /// <summary>
        /// SELECTION handles input; FADE waits for the fade-out before the result is published.
        /// </summary>
        private PUAR_STATE m_menuState;

        //Donnees
        private bool m_isTrialMode;
        /// <summary>
        /// Current slot, 0 to 3, used directly as an index into m_sprMenuChoix; nothing here checks
        /// the range.
        /// </summary>
        public short m_niveau;
        /// <summary>
        /// Pending result, AUCUN until a button sets it; it reaches m_retour only after the
        /// fade-out ends.
        /// </summary>
        private PU_RETOUR m_menuRetour;

        /// <summary>
        /// Read once, in the constructor; Initialize does not read the save again.
        /// </summary>
        private long m_highScore;
        private CLASS_FNT m_fntHighScore;



        //////////////////////////////////////////////////////////
        // Methodes
        //////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////////////////
        public PUAR_Menu(Game game, short _niveau)
            : base(game)
        {
            m_menuState = PUAR_STATE.SELECTION;
            m_menuRetour = PU_RETOUR.AUCUN;

            // A value of -1 means no slot was given; slot 2 is the default, and it is the only
            // game slot that can be launched in trial mode.
            if (_niveau == -1)
            {
                m_niveau = 2;
            }
            else
            {
                m_niveau = _niveau;
            }

            m_highScore = CLASS_SAVE.m_saveData.m_savHighscore;


        } // PUARMenu




        /////////////////////////////////////////////////////////////////////////////
        public override void Initialize()
        {
            // Etat de depart
            m_menuState = PUAR_STATE.SELECTION;
            // Reset here as well as in the constructor, so initializing again starts back at
            // SELECTION with no pending result.
            m_menuRetour = PU_RETOUR.AUCUN;

            // Trial mode
            if (Guide.IsTrialMode == true)
            {
                m_isTrialMode = true;
            }
            else
            {
                m_isTrialMode = false;
            }

            // Background image
            m_sprBackground = new CLASS_SPR("PU_Arcade/PUAR_background",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            // Centres the background on a 1280 by 720 screen, at (640, 360).
            m_sprBackground.m_sprX = 1280.0F / 2.0F;
            m_sprBackground.m_sprY = 720.0F / 2.0F;
            // The background gets depth 999, apart from the slots and the score, which both use
            // 600.
            m_sprBackground.m_sprZ = 999.0F;


            // Images menu
            // Choix 1 -> 4
            m_sprMenuChoix = new CLASS_SPR[4];
            // Slot1
            m_sprMenuChoix[0] = new CLASS_SPR("PU_Arcade/PUAR_slot_01",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);


            // Slot 0 always starts on frame 0, even in trial mode; this matches the default case
            // in PUARMenu_SelectNiveau.
            m_sprMenuChoix[0].m_sprX = 334;
            m_sprMenuChoix[0].m_sprY = 334;
            m_sprMenuChoix[0].m_sprZ = 600.0F;
            m_sprMenuChoix[0].m_sprFrmCur = 0;
            // AUTOPLAY is cleared on every slot; this screen picks the frame itself through
            // m_sprFrmCur.
            m_sprMenuChoix[0].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot2
            m_sprMenuChoix[1] = new CLASS_SPR("PU_Arcade/PUAR_slot_02",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[1].m_sprX = 530;
            m_sprMenuChoix[1].m_sprY = 334;
            m_sprMenuChoix[1].m_sprZ = 600.0F;
            // In trial mode, slots 1 to 3 start on frame 2, their trial unselected frame.
            if (Guide.IsTrialMode == true)
            {
                m_sprMenuChoix[1].m_sprFrmCur = 2;
            }
            else
            {
                m_sprMenuChoix[1].m_sprFrmCur = 0;
            }
            m_sprMenuChoix[1].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot3
            m_sprMenuChoix[2] = new CLASS_SPR("PU_Arcade/PUAR_slot_03",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[2].m_sprX = 726;
            m_sprMenuChoix[2].m_sprY = 334;
            m_sprMenuChoix[2].m_sprZ = 600.0F;
            if (Guide.IsTrialMode == true)
            {
                m_sprMenuChoix[2].m_sprFrmCur = 2;
            }
            else
            {
                m_sprMenuChoix[2].m_sprFrmCur = 0;
            }
            m_sprMenuChoix[2].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot4
            m_sprMenuChoix[3] = new CLASS_SPR("PU_Arcade/PUAR_slot_04",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[3].m_sprX = 926;
            m_sprMenuChoix[3].m_sprY = 334;
            m_sprMenuChoix[3].m_sprZ = 600.0F;
            if (Guide.IsTrialMode == true)
            {
                m_sprMenuChoix[3].m_sprFrmCur = 2;
            }
            else
            {
                m_sprMenuChoix[3].m_sprFrmCur = 0;
            }
            m_sprMenuChoix[3].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);


            // Selection du niveau 
            PUARMenu_SelectNiveau(m_niveau);


          
            // High score display
            m_fntHighScore = new CLASS_FNT("PU_Game/PUGA_font_score",
                                           ((GamePuzzle)Game).Content,
                                           ((GamePuzzle)Game).m_spriteBatch);
            m_fntHighScore.m_fntX = 623;
            m_fntHighScore.m_fntY = 563;
            m_fntHighScore.m_fntZ = 600.0F;
            // Negative spacing pulls the glyphs closer together.
            m_fntHighScore.m_fntFont.Spacing = -10.0F;
            // A zero or negative score shows "---" instead of a number.
            if (m_highScore > 0)
            {
                // The format groups the digits by three with spaces, so 1234567 is written as 1
                // 234 567.
                m_fntHighScore.Ark_FntSetText(m_highScore.ToString("# ### ### ##0"));
            }
            else
            {
                m_fntHighScore.Ark_FntSetText("---");
            }


            // Base initialization runs last, after all sprites and text are set up.
            base.Initialize();

        } // Ark_PUARMenu_Init


        /////////////////////////////////////////////////////////////////////////////
        // PUARMenu Deplace le menu
        /////////////////////////////////////////////////////////////////////////////
        private void PUARMenu_MoveMenu(short _dec)
        {
            // Works on a copy, so m_niveau changes only through PUARMenu_SelectNiveau, and only
            // after the bounds are checked.
            short niv = m_niveau;

            // Deplace le curseur sur le menu
            niv += _dec;
            // Moves that would leave 0 to 3 are refused with no sound. For example, pressing left
            // on slot 0 gives -1, and pressing right on slot 3 gives 4.
            if (niv < 0)
            {
                niv = 0;
                return;
            }
            else if (niv > 3)
            {
                niv -= _dec;
                return;
            }


            // The move sound plays only for a move that is accepted.
            CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
            PUARMenu_SelectNiveau(niv);


        } // Ark_PUARMenu_MoveMenu

        /////////////////////////////////////////////////////////////////////////////
        // PUARMenu Selection du niveau
        /////////////////////////////////////////////////////////////////////////////
        private void PUARMenu_SelectNiveau(short _niveau)
        {
            //Ancien niveau -> souligne off
            if (Guide.IsTrialMode == true)
            {
                // The old slot returns to its unselected frame: frame 2 for slots 1 to 3 in trial
                // mode, frame 0 otherwise.
                switch (m_niveau)
                {
                    case 1: case 2: case 3:
                        m_sprMenuChoix[m_niveau].m_sprFrmCur = 2;
                        break;

                    default:
                        m_sprMenuChoix[m_niveau].m_sprFrmCur = 0;
                        break;
                }
            }
            else
            {
                m_sprMenuChoix[m_niveau].m_sprFrmCur = 0;
            }
            // The sine movement is set up again with the same values and switched off on the old
            // slot; the new slot below gets the same setup switched on.
            m_sprMenuChoix[m_niveau].Ark_SprSetEffectMoveSin(70.0F, 0, 6.0F);
            m_sprMenuChoix[m_niveau].m_sprEftMoveSinOn = false;

            // _niveau must already be 0 to 3; callers do the bounds check.
            m_niveau = _niveau;

            // Nouveau niveau -> souligne on
            if (Guide.IsTrialMode == true)
            {
                // The new slot gets its selected frame: frame 3 for slots 1 to 3 in trial mode,
                // frame 1 otherwise.
                switch (m_niveau)
                {
                    case 1: case 2: case 3:
                        m_sprMenuChoix[m_niveau].m_sprFrmCur = 3;
                        break;

                    default:
                        m_sprMenuChoix[m_niveau].m_sprFrmCur = 1;
                        break;
                }
            }
            else
            {
                m_sprMenuChoix[m_niveau].m_sprFrmCur = 1;
            }
            m_sprMenuChoix[m_niveau].Ark_SprSetEffectMoveSin(70.0F, 0, 6.0F);
            m_sprMenuChoix[m_niveau].m_sprEftMoveSinOn = true;

        } // Ark_PUARMenu_SelectNiveau

        /////////////////////////////////////////////////////////////////////////////
        // PUARMenu Process des actions utilisateur
        /////////////////////////////////////////////////////////////////////////////
        private void PUARMenu_ProcessSelection()
        {
            // Quitte le mode demo si achete durant l'etat
            if ((m_isTrialMode == true) &&
                (Guide.IsTrialMode == false))
            {
                // A purchase was made during this screen. Every slot goes back to frame 0 so the
                // trial frames 2 and 3 disappear. Reselecting the current slot then gives it frame
                // 1. Because the flag is cleared, this block runs only once.
                m_isTrialMode = false;
                for (int i = 0; i < 4; i++)
                {
                    m_sprMenuChoix[i].m_sprFrmCur = 0;
                }
                PUARMenu_SelectNiveau(m_niveau);

            }

            // Deplace le curseur sur le menu ou valider ou retour
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // Left, right and B exclude one another, but A and Start are checked on their own
                // below. If B and A are pressed on the same frame with slot 2 active, RETOUR is
                // replaced by AR_GAME.
                PUARMenu_MoveMenu(-1);
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] & GAMEPAD_STATE.PRESSED) != 0)
            {
                PUARMenu_MoveMenu(1);
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.B] & GAMEPAD_STATE.PRESSED) != 0)
            {
               
                // B always leads back, in trial mode too.
                m_menuRetour = PU_RETOUR.RETOUR;
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_back");
               
            }
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0 ||
                 (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.START] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // Slot 0 leads to HOWTO whether or not trial mode is on; slots 1 to 3 lead to the
                // arcade game.
                if (m_niveau > 0)
                {
                    if (Guide.IsTrialMode == true)
                    {
                        // In trial mode only slot 2 launches. Slots 1 and 3 play the refusal sound
                        // and leave m_menuRetour as it was.
                        switch (m_niveau)
                        {
                            case 2:
                                m_menuRetour = PU_RETOUR.AR_GAME;
                                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                                break;

                            default:
                                // Son en mode trial
                                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                                break;
                        }
                    }
                    else
                    {
                        m_menuRetour = PU_RETOUR.AR_GAME;
                        CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                    }
                }
                else
                {
                    m_menuRetour = PU_RETOUR.HOWTO;
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                }
            }

            // Process du retour
            if (m_menuRetour != PU_RETOUR.AUCUN)
            {
                // Lance le FadeOut avant de passer à l'etat suivant (Fade) 
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);


                // Stop la musique
                if (m_menuRetour == PU_RETOUR.AR_GAME)
                {
                    // "MUS_vide" plays only when a game is launched; going back or to the how-to
                    // screen does not play it.
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                }
                m_menuState = PUAR_STATE.FADE;
            }

        } // Ark_PUARMenu_ProcessSelection


        /////////////////////////////////////////////////////////////////////////////
        // PUARMenu Process de l'etat fade
        /////////////////////////////////////////////////////////////////////////////
        private void PUARMenu_ProcessFade()
        {
            // Attend la fin du fade out avant de renvoyer le retour
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                // Set again on every frame once the fade has ended; this screen never leaves FADE
                // by itself.
                m_retour = m_menuRetour;
            }

        } // Ark_PUARMenu_ProcessFade



        /////////////////////////////////////////////////////////////////////
        public override void Update(GameTime gameTime)
        {
            // The handler for the current state runs before base.Update.
            switch (m_menuState)
            {
                // Traitement des actions utilisateur
                case PUAR_STATE.SELECTION:
                    PUARMenu_ProcessSelection();
                    break;

                // Attend le fond noir du fade out
                case PUAR_STATE.FADE:
                    PUARMenu_ProcessFade();
                    break;

                default:
                    break;
            }

            base.Update(gameTime);

        } // Ark_PUARMenu_Update

        /////////////////////////////////////////////////////////////////////
        public override void Display()
        {
            //Fond
            m_sprBackground.Ark_SprDisplayToZSort();

            // Slots
            for (int i = 0; i < 4; i++)
            {
                // All four slots are queued on every frame; which slot is selected shows only
                // through its frame and its sine movement.
                m_sprMenuChoix[i].Ark_SprDisplayToZSort();
            }

            // Highscore
            m_fntHighScore.Ark_FntDisplayToZSort();


        } // Ark_PUARMenu_Display


    }
}
