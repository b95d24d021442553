/*
 * Castle level-select screen with five slots, unlocked one by one as saved castle levels are
 * completed. The constructor picks the starting level and copies the lock and completion state
 * from CLASS_SAVE.m_saveData.m_savCastle. Initialize builds the slots, the lock and completion
 * overlays and, in trial mode only, a demo banner, then highlights the current slot. Update uses
 * the same SELECTION and FADE states as the arcade menu: a result starts a fade-out and is copied
 * to m_retour once fading ends. In trial mode moving and launching are refused, every slot shows
 * its lock, and nothing is highlighted.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using LowLevel;

namespace Puzzle.Castle
{
    public class PUCA_Menu : CLASS_GAMECOMPONENT
    {
        //////////////////////////////////////////////////////////
        // Attributs
        //////////////////////////////////////////////////////////

        //Fonds
        private CLASS_SPR m_sprBackground;
        /// <summary>
        /// Slot sprites, indexed by m_niveau - 1 because m_niveau counts from 1.
        /// </summary>
        private CLASS_SPR[] m_sprMenuChoix;
        /// <summary>
        /// Lock overlays, one per slot. The first loads the texture and the other four are built
        /// from it.
        /// </summary>
        private CLASS_SPR[] m_sprMenuChoixLock;
        /// <summary>
        /// Completion overlays, built the same way as the lock overlays.
        /// </summary>
        private CLASS_SPR[] m_sprMenuChoixDone;
        /// <summary>
        /// Created only when Initialize runs in trial mode; otherwise it stays null, and Display
        /// reads it only in trial mode.
        /// </summary>
        private CLASS_SPR m_sprLockDemo;
        private PUCA_STATE  m_menuState;

        //Donnees
        private bool[] m_menuLocked;
        /// <summary>
        /// Entry i copies the saved completion flag of castle level i.
        /// </summary>
        private bool[] m_menuDone;
        private bool m_isTrialMode;
        /// <summary>
        /// Current level, 1 to 5; slot index is m_niveau - 1.
        /// </summary>
        public  short   m_niveau;
        private PU_RETOUR m_menuRetour;


        //////////////////////////////////////////////////////////
        // Methodes
        //////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////////////////
        public PUCA_Menu(Game game, short _niveau)
            : base(game)
        {
            m_menuState = PUCA_STATE.SELECTION;
            m_menuRetour = PU_RETOUR.AUCUN;

            // CASTLE LEVEL
            if (_niveau == -1)
            {
                // Starts at 1. If the fifth level is not done, it adds one for each completed
                // level among the first four. For example, with levels 0 and 1 saved as done, the
                // start is 3. With all five done, it stays at 1. It counts set flags, not their
                // positions.
                m_niveau = 1;

                // Voir si le dernier niveau n'est pas réussi
                if (CLASS_SAVE.m_saveData.m_savCastle[4] == false)
                {
                    // On cherche le dernier niveau réussi, sauf le dernier
                    for (int i = 0; i < 4; i++)
                    {
                        if (CLASS_SAVE.m_saveData.m_savCastle[i] == true)
                        {
                            m_niveau++;
                        }

                    }
                }

            }
            else
            {
                // An explicit level is used as given and is expected to be 1 to 5.
                m_niveau = _niveau;
            }


            // chargement etat des niveaux
            m_menuLocked = new bool[5];
            // Slot n + 1 unlocks when saved level n is done. For example, m_savCastle[0] true
            // unlocks slot index 1. The fifth saved flag affects only m_menuDone.
            m_menuLocked[0] = false; // premier toujours dispo
            for (int i = 0; i < 4; i++)
            {
                m_menuLocked[i + 1] = !(CLASS_SAVE.m_saveData.m_savCastle[i]);
            }

            // All five completion flags are copied, including the last one, which no lock depends
            // on.
            m_menuDone = new bool[5];
            for (int i = 0; i < 5; i++)
            {
                m_menuDone[i] = CLASS_SAVE.m_saveData.m_savCastle[i];
            }

        } // PUCaMenu




        /////////////////////////////////////////////////////////////////////////////
        public override void Initialize()
        {
            // Etat de depart
            m_menuState = PUCA_STATE.SELECTION;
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
            m_sprBackground = new CLASS_SPR("PU_Castle/PUCA_background",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            // Unlike the slots, the background is prepared through Ark_SprRecalcAnim with its full
            // texture size, then centred on the 1280 by 720 screen.
            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            m_sprBackground.m_sprX = 1280.0F / 2.0F;
            m_sprBackground.m_sprY = 720.0F / 2.0F;
            m_sprBackground.m_sprZ = 999.0F;


            // Images menu
            // Choix 1 -> 5
            m_sprMenuChoix = new CLASS_SPR[5];
            // Slot1
            m_sprMenuChoix[0] = new CLASS_SPR("PU_Castle/PUCA_slot_01",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

  
            // The five slots sit on one row at y 413, at about 210 pixel steps starting from x
            // 218.
            m_sprMenuChoix[0].m_sprX = 218;
            m_sprMenuChoix[0].m_sprY = 413;
            m_sprMenuChoix[0].m_sprZ = 600.0F;
            // Every slot starts on frame 0; unlike the arcade menu, there are no separate trial
            // frames here.
            m_sprMenuChoix[0].m_sprFrmCur = 0;
            m_sprMenuChoix[0].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot2
            m_sprMenuChoix[1] = new CLASS_SPR("PU_Castle/PUCA_slot_02",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[1].m_sprX = 424;
            m_sprMenuChoix[1].m_sprY = 413;
            m_sprMenuChoix[1].m_sprZ = 600.0F;
            m_sprMenuChoix[1].m_sprFrmCur = 0;
            m_sprMenuChoix[1].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot3
            m_sprMenuChoix[2] = new CLASS_SPR("PU_Castle/PUCA_slot_03",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[2].m_sprX = 635;
            m_sprMenuChoix[2].m_sprY = 413;
            m_sprMenuChoix[2].m_sprZ = 600.0F;
            m_sprMenuChoix[2].m_sprFrmCur = 0;
            m_sprMenuChoix[2].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot4
            m_sprMenuChoix[3] = new CLASS_SPR("PU_Castle/PUCA_slot_04",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[3].m_sprX = 848;
            m_sprMenuChoix[3].m_sprY = 413;
            m_sprMenuChoix[3].m_sprZ = 600.0F;
            m_sprMenuChoix[3].m_sprFrmCur = 0;
            m_sprMenuChoix[3].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            // Slot5
            m_sprMenuChoix[4] = new CLASS_SPR("PU_Castle/PUCA_slot_05",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);

            m_sprMenuChoix[4].m_sprX = 1052;
            m_sprMenuChoix[4].m_sprY = 413;
            m_sprMenuChoix[4].m_sprZ = 600.0F;
            m_sprMenuChoix[4].m_sprFrmCur = 0;
            m_sprMenuChoix[4].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);



            // Images Lock Menu
            // Choix 1 -> 5
            m_sprMenuChoixLock = new CLASS_SPR[5];
            // Index 0 loads the lock texture and indices 1 to 4 are built from it, so the loop
            // must run in ascending order.
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    m_sprMenuChoixLock[i] = new CLASS_SPR("PU_Castle/PUCA_lock",
                                                        ((GamePuzzle)Game).Content,
                                                        ((GamePuzzle)Game).m_spriteBatch);
                }
                else
                {
                    m_sprMenuChoixLock[i] = new CLASS_SPR(m_sprMenuChoixLock[0]);
                }

                m_sprMenuChoixLock[i].m_sprX = m_sprMenuChoix[i].m_sprX;
                m_sprMenuChoixLock[i].m_sprY = m_sprMenuChoix[i].m_sprY;
                // Each overlay sits on its slot at depth 599, one less than the slot's 600.
                m_sprMenuChoixLock[i].m_sprZ = m_sprMenuChoix[i].m_sprZ - 1.0F;
            }
            // Images Valide Menu
            // Choix 1 -> 5
            m_sprMenuChoixDone = new CLASS_SPR[5];
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    m_sprMenuChoixDone[i] = new CLASS_SPR("PU_Castle/PUCA_valide",
                                                        ((GamePuzzle)Game).Content,
                                                        ((GamePuzzle)Game).m_spriteBatch);
                }
                else
                {
                    m_sprMenuChoixDone[i] = new CLASS_SPR(m_sprMenuChoixDone[0]);
                }

                m_sprMenuChoixDone[i].m_sprX = m_sprMenuChoix[i].m_sprX;
                m_sprMenuChoixDone[i].m_sprY = m_sprMenuChoix[i].m_sprY;
                // Same position and depth as the lock overlay on this slot; Display shows the two
                // in different cases.
                m_sprMenuChoixDone[i].m_sprZ = m_sprMenuChoix[i].m_sprZ - 1.0F;
            }

            // Images demo lock 
            if (Guide.IsTrialMode == true)
            {
                // Centred horizontally, at y 600 and depth 300.
                m_sprLockDemo = new CLASS_SPR("PU_Castle/PUCA_demo_lock",
                                                        ((GamePuzzle)Game).Content,
                                                        ((GamePuzzle)Game).m_spriteBatch);

                m_sprLockDemo.m_sprX = 1280.0F / 2.0F;
                m_sprLockDemo.m_sprY = 600.0F;
                m_sprLockDemo.m_sprZ = 300.0F;
            }


            // Selection du niveau 
            PUCAMenu_SelectNiveau(m_niveau);

            base.Initialize();

        } // Ark_PUCAMenu_Init


        /////////////////////////////////////////////////////////////////////////////
        // PUCAMenu Deplace le menu
        /////////////////////////////////////////////////////////////////////////////
        private void PUCAMenu_MoveMenu(short _dec)
        {
            // Works on a copy; m_niveau changes only if every check below passes.
            short niv = m_niveau;

            // Deplace le curseur sur le menu
            // Tant que non locké
            niv += _dec;
            // Levels outside 1 to 5 are refused with no sound.
            if (niv < 1)
            {
                niv = 1;
                return;
            }
            else if (niv > 5)
            {
                // Hors menu, pas de son
                niv -= _dec;
                return;
            }
            else if (m_menuLocked[niv - 1] == true)
            {
                // Klaxon non accessible lock    
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                niv -= _dec;
                return;
            }

            // The move sound plays only for an accepted move.
            CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
            PUCAMenu_SelectNiveau(niv);


        } // Ark_PUCAMenu_MoveMenu

        /////////////////////////////////////////////////////////////////////////////
        // PUCAMenu Selection du niveau
        /////////////////////////////////////////////////////////////////////////////
        private void PUCAMenu_SelectNiveau(short _niveau)
        {
            //Ancien niveau -> souligne off
            m_sprMenuChoix[m_niveau - 1].m_sprFrmCur = 0;
            // The old slot loses its highlight and its sine movement in every mode.
            m_sprMenuChoix[m_niveau - 1].Ark_SprSetEffectMoveSin(70.0F, 0, 6.0F);
            m_sprMenuChoix[m_niveau - 1].m_sprEftMoveSinOn = false;

            // _niveau must be 1 to 5; the callers do the bounds check.
            m_niveau = _niveau;

            // Nouveau niveau -> souligne on (si pas en mode demo)
            if (Guide.IsTrialMode == false)
            {
                // In trial mode the new level is recorded but not highlighted, so every slot stays
                // on frame 0.
                m_sprMenuChoix[m_niveau - 1].m_sprFrmCur = 1;
                m_sprMenuChoix[m_niveau - 1].Ark_SprSetEffectMoveSin(70.0F, 0, 6.0F);
                m_sprMenuChoix[m_niveau - 1].m_sprEftMoveSinOn = true;
            }

        } // Ark_PUCAMenu_SelectNiveau


        /////////////////////////////////////////////////////////////////////////////
        // PUCAMenu Process des actions utilisateur
        /////////////////////////////////////////////////////////////////////////////
        private void PUCAMenu_ProcessSelection()
        {
            // Quitte le mode demo si achete durant l'etat
            if ((m_isTrialMode == true) &&
                (Guide.IsTrialMode == false))
            {
                // After a purchase, selecting the same level again applies the highlight that
                // trial mode left out. Frames need no reset, since trial mode keeps them all at 0.
                m_isTrialMode = false;

                PUCAMenu_SelectNiveau(m_niveau);

            }

            // Deplace le curseur sur le menu ou valider ou retour
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LLEFT] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // In trial mode left and right only play the refusal sound; B still works below.
                if (Guide.IsTrialMode == false)
                {
                    PUCAMenu_MoveMenu(-1);
                }
                else
                {
                    // Son en mode trial
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LRIGHT] & GAMEPAD_STATE.PRESSED) != 0)
            {
                if (Guide.IsTrialMode == false)
                {
                    PUCAMenu_MoveMenu(1);
                }
                else
                {
                    // Son en mode trial
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.B] & GAMEPAD_STATE.PRESSED) != 0)
            {

                m_menuRetour = PU_RETOUR.RETOUR;
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_back");

            }
            // A and Start are checked apart from B. If both are pressed on the same frame outside
            // trial mode, CA_GAME replaces RETOUR. In trial mode, any RETOUR set on that frame is
            // kept.
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0 ||
                 (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.START] & GAMEPAD_STATE.PRESSED) != 0)
            {
                if (Guide.IsTrialMode == false)
                {
                    // The game is launched for whatever m_niveau holds; no lock is checked at this
                    // point.
                    m_menuRetour = PU_RETOUR.CA_GAME;
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                }
                else
                {
                    // Son en mode trial
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                }
            }

            // Process du retour
            if (m_menuRetour != PU_RETOUR.AUCUN)
            {
                // Lance le FadeOut avant de passer à l'etat suivant (Fade) 
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);


                // Stop la musique
                if (m_menuRetour == PU_RETOUR.CA_GAME)
                {
                    // "MUS_vide" plays only when a game is launched; going back leaves the music
                    // as it is.
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                }
                m_menuState = PUCA_STATE.FADE;
            }

        } // Ark_PUCAMenu_ProcessSelection


        /////////////////////////////////////////////////////////////////////////////
        // PUCAMenu Process de l'etat fade
        /////////////////////////////////////////////////////////////////////////////
        private void PUCAMenu_ProcessFade()
        {
            // Attend la fin du fade out avant de renvoyer le retour
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                // Set again on every frame once the fade has ended; this screen never leaves FADE
                // by itself.
                m_retour = m_menuRetour;
            }

        } // Ark_PUCAMenu_ProcessFade



        /////////////////////////////////////////////////////////////////////
        public override void Update(GameTime gameTime)
        {
            // The handler for the current state runs before base.Update.
            switch (m_menuState)
            {
                // Traitement des actions utilisateur
                case PUCA_STATE.SELECTION:
                    PUCAMenu_ProcessSelection();
                    break;

                // Attend le fond noir du fade out
                case PUCA_STATE.FADE:
                    PUCAMenu_ProcessFade();
                    break;

                default:
                    break;
            }

            base.Update(gameTime);

        } // Ark_PUCAMenu_Update

        /////////////////////////////////////////////////////////////////////
        public override void Display()
        {
            //Fond
            m_sprBackground.Ark_SprDisplayToZSort();

            // Slots
            for (int i = 0; i < 5; i++)
            {
                // Every slot is queued on every frame, and its overlays are added according to the
                // state.
                m_sprMenuChoix[i].Ark_SprDisplayToZSort();

                // Lock
                if ((m_menuLocked[i] == true) ||
                    (Guide.IsTrialMode == true))
                {
                // In trial mode every slot shows its lock, whatever was saved.
                m_sprMenuChoixLock[i].Ark_SprDisplayToZSort();
                }

                // Done
                if ((m_menuDone[i] == true) &&
                    (m_sprMenuChoix[i].m_sprFrmCur == 0) &&
                    (Guide.IsTrialMode == false))
                {
                    // The completion mark shows only on a finished slot that is not highlighted
                    // and not in trial mode. For example, a finished slot 3 that is selected is on
                    // frame 1 and gets no mark.
                    m_sprMenuChoixDone[i].Ark_SprDisplayToZSort();
                }
            }

            // Lock Mode demo   
            if (Guide.IsTrialMode == true)
            {
                // Reached only in trial mode, which is also the only mode in which Initialize
                // created this sprite.
                m_sprLockDemo.Ark_SprDisplayToZSort();
            }

        } // Ark_PUCAMenu_Display


    }
}
