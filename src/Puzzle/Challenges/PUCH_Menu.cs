/*
 * Runs the challenges menu: a scrolling list of challenge rows, each 66 pixels tall, seven of them
 * visible at a time. The rows are built in Initialize by copying templates. Lock and completion
 * state is read from CLASS_SAVE when the menu is constructed. Update is a two-state machine. In
 * SELECTION, gamepad input moves m_selection and the scroll offset m_yRef, or picks an outcome;
 * picking one starts a 30-update fade-out and switches to FADE. In FADE, the outcome is copied
 * into the inherited m_retour once CLASS_MOD_FADE stops fading. Display repositions every row from
 * m_selection and m_yRef each frame and queues it for z-sorted drawing.
 */
using Microsoft.Xna.Framework;

using LowLevel;

namespace Puzzle.Challenges
{
    //======================================================
    // 
    // CLASSE MENU CHALLENGES
    // 
    //======================================================

    public class PUCH_Menu : CLASS_GAMECOMPONENT
    {
        //======================================================
        //
        // ATTRIBUTS

        // Sprites
        CLASS_SPR   m_sprBackground;
        /// <summary>
        /// One entry per challenge, created in Initialize by copying the index-0 template.
        /// </summary>
        CLASS_SPR[] m_sprCartouches;
        CLASS_SPR[] m_sprMedailles;
        CLASS_FNT[] m_fntChallenges;

        /// <summary>
        /// Lock and done icons for each row, placed at x 100 and one z unit below that row's
        /// cartouche.
        /// </summary>
        CLASS_SPR[] m_sprMenuChoixLock;
        CLASS_SPR[] m_sprMenuChoixDone;

        /// <summary>
        /// Display shows 0 and 1 while rows are hidden above, and 2 and 3 while rows are hidden
        /// below.
        /// </summary>
        CLASS_SPR[] m_sprFleches;
        CLASS_SPR   m_sprBandeauBas;

        // Etats
        float           m_yRef;

        /// <summary>
        /// SELECTION handles input; FADE waits for the fade-out to end.
        /// </summary>
        PUCH_STATE      m_menuState;
        /// <summary>
        /// One flag for the whole list; while it is set, confirming any row only plays a refusal
        /// sound.
        /// </summary>
        bool            m_menuLocked;
        /// <summary>
        /// A snapshot taken at construction, so save changes made afterwards are not seen by this
        /// instance.
        /// </summary>
        bool[]          m_menuDone;

        // Variables
        public int      m_selection;

        /// <summary>
        /// The outcome picked in SELECTION; it stays AUCUN until one is chosen.
        /// </summary>
        PU_RETOUR       m_menuRetour;


        // Moche
        CLASS_FNT       m_text;

        //======================================================
        //
        // CONSTRUCTEUR

        public PUCH_Menu(Game game, int _numChallenge) : base(game)
        {
            // The whole menu is unlocked by the save flag at index 4 of m_savCastle.
            m_menuLocked = !CLASS_SAVE.m_saveData.m_savCastle[4];

            m_menuDone = new bool[CPUCHChallenges.m_challengesNb];

            for (int chall = 0; chall < CPUCHChallenges.m_challengesNb; chall++)
            {
                m_menuDone[chall] = CLASS_SAVE.m_saveData.m_savChallenges[chall];
            }

            // -1 is accepted here and replaced by 0 in Initialize.
            m_selection = _numChallenge;
        }     // PUCH_Menu

        //======================================================
        //
        // Initialisation du MENU CHALLENGES

        public override void Initialize()
        {
            m_sprCartouches = new CLASS_SPR[CPUCHChallenges.m_challengesNb];
            m_sprMedailles = new CLASS_SPR[CPUCHChallenges.m_challengesNb];
            m_fntChallenges = new CLASS_FNT[CPUCHChallenges.m_challengesNb];

            m_sprFleches = new CLASS_SPR[4];

            m_sprBackground = new CLASS_SPR("PU_Challenge/PUCH_background",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_sprBackground.Ark_SprRecalcAnim(1280, 160);
            m_sprBackground.m_sprX = 1280f / 2f;
            m_sprBackground.m_sprY = 160f / 2f;
            m_sprBackground.m_sprZ = 999f;

            m_sprCartouches[0] = new CLASS_SPR("PU_Challenge/PUCH_cartouche",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            // With AUTOPLAY cleared, the frame stays what Display assigns: 1 for the selected row,
            // 0 for the others.
            m_sprCartouches[0].Ark_SprRecalcAnim(1280, 64, 2, false);
            m_sprCartouches[0].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);
            m_sprCartouches[0].m_sprZ = 500f;

            m_sprMedailles[0] = new CLASS_SPR("PU_Challenge/PUCH_medailles",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_sprMedailles[0].m_sprZ = 400f;
            m_sprMedailles[0].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

            m_fntChallenges[0] = new CLASS_FNT("hop",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_fntChallenges[0].m_fntZ = 300f;
            m_fntChallenges[0].m_fntScaleX = m_fntChallenges[0].m_fntScaleY = 0.6f;
            m_fntChallenges[0].m_fntFont.Spacing = 0f;
            // Index 0 gets its text here, and each copy made in the loop below gets its own text
            // there.
            m_fntChallenges[0].Ark_FntSetText(CPUCHChallenges.m_challenges[0].m_text);

            m_sprFleches[0] = new CLASS_SPR("PU_Challenge/PUCH_fleches",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_sprFleches[0].m_sprX = 150f;
            m_sprFleches[0].m_sprY = 170f;
            m_sprFleches[0].m_sprZ = 100f;
            m_sprFleches[0].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);
            // The upper arrows use frame 1 and the lower arrows frame 0; both bob with a sine move
            // effect.
            m_sprFleches[0].m_sprFrmCur = 1;
            m_sprFleches[0].Ark_SprSetEffectMoveSin(40f, 0f, 3f);
            m_sprFleches[0].m_sprEftMoveSinOn = true;

            // A copy takes the template's settings, so only the coordinates and frame that differ
            // are set afterwards.
            m_sprFleches[1] = new CLASS_SPR(m_sprFleches[0]);
            m_sprFleches[1].m_sprX = 1130f;

            m_sprFleches[2] = new CLASS_SPR(m_sprFleches[0]);
            m_sprFleches[2].m_sprX = 150f;
            m_sprFleches[2].m_sprY = 625f;
            m_sprFleches[2].m_sprFrmCur = 0;

            // Copied from the lower-left arrow, so it keeps frame 0 and y 625.
            m_sprFleches[3] = new CLASS_SPR(m_sprFleches[2]);
            m_sprFleches[3].m_sprX = 1130f;

            m_sprBandeauBas = new CLASS_SPR("PU_Challenge/PUCH_bandeau_bas",
                ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            m_sprBandeauBas.Ark_SprRecalcAnim(1280,160);
            m_sprBandeauBas.m_sprX = 1280 / 2;
            m_sprBandeauBas.m_sprY = 702f;
            m_sprBandeauBas.m_sprZ = 200f;

            // Starts at 1 because index 0 is the template the others copy.
            for (int chall = 1; chall < CPUCHChallenges.m_challengesNb; chall++)
            {
                m_sprCartouches[chall] = new CLASS_SPR(m_sprCartouches[0]);
                m_sprMedailles[chall] = new CLASS_SPR(m_sprMedailles[0]);
                m_fntChallenges[chall] = new CLASS_FNT(m_fntChallenges[0]);
                m_fntChallenges[chall].Ark_FntSetText(CPUCHChallenges.m_challenges[chall].m_text);
            }

            m_sprMenuChoixLock = new CLASS_SPR[CPUCHChallenges.m_challengesNb];
            for (int chall = 0; chall < CPUCHChallenges.m_challengesNb; chall++)
            {
                if (chall == 0)
                {
                    m_sprMenuChoixLock[chall] = new CLASS_SPR("PU_Challenge/PUCH_lock",
                        ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                }
                else
                {
                    m_sprMenuChoixLock[chall] = new CLASS_SPR(m_sprMenuChoixLock[0]);
                }
                // All cartouches share z 500 from the template, so every lock icon sits at 499.
                m_sprMenuChoixLock[chall].m_sprZ = m_sprCartouches[chall].m_sprZ - 1;
            }

            m_sprMenuChoixDone = new CLASS_SPR[CPUCHChallenges.m_challengesNb];
            for (int chall = 0; chall < CPUCHChallenges.m_challengesNb; chall++)
            {
                if (chall == 0)
                {
                    m_sprMenuChoixDone[chall] = new CLASS_SPR("PU_Challenge/PUCH_valide",
                        ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
                }
                else
                {
                    m_sprMenuChoixDone[chall] = new CLASS_SPR(m_sprMenuChoixDone[0]);
                }

                m_sprMenuChoixDone[chall].m_sprZ = m_sprCartouches[chall].m_sprZ - 1;
            }


            m_menuState = PUCH_STATE.SELECTION;
            // -1 means no previous choice, so the cursor starts on the first row.
            if (m_selection == -1)
            {
                m_selection = 0;
            }

            m_menuRetour = PU_RETOUR.AUCUN;

            // m_yRef is the scroll offset in pixels, 66 for each row scrolled past the top. It
            // starts with the selected row at the top and is capped at (N-7)*66 so that the last
            // seven rows fill the window. Example with 10 challenges and selection 9: 9*66 = 594
            // is capped to 198, rows 3 to 9 stay visible, and row 9 lands at 192 + 594 - 198 =
            // 588.
            m_yRef = m_selection * 66;
            if (m_yRef > (CPUCHChallenges.m_challengesNb - 7) * 66)
            {
                m_yRef = (CPUCHChallenges.m_challengesNb - 7) * 66;
            }

            // Moche
            m_text = new CLASS_FNT("font", ((GamePuzzle)this.Game).Content,
                ((GamePuzzle)this.Game).m_spriteBatch);
            m_text.m_fntText = "MENU CHALLENGES";

            base.Initialize();
        }     // Initialize


        //======================================================
        //
        // Gestion de la SELECTION DU MENU

        public void PUCH_MenuProcessSelection()
        {

            // While LDOWN is held, a step is taken each time its held timer is a multiple of 15.
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LDOWN] % 15 == 0)
                {
                    m_selection++;
                    // Wrapping from the last row back to the first also resets the scroll to the
                    // top.
                    if (m_selection >= CPUCHChallenges.m_challengesNb)
                    {
                        m_selection = 0;
                        m_yRef = 0f;
                    }
                    else if (m_selection >= 7)
                    {
                        // Example: moving to row 7 with m_yRef at 0 gives (7-7+1)*66 - 0 = 66 > 0.
                        // The list scrolls one row, and row 7 lands in the bottom visible slot at
                        // y 588. A row already in view leaves the scroll unchanged.
                        if ((m_selection - 7 + 1) * 66 - m_yRef > 0)
                        {
                            m_yRef += 66f;
                        }
                    }
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(int)GAMEPAD_BUTTON.LUP] % 15 == 0)
                {
                    m_selection--;
                    if (m_selection < 0)
                    {
                        // Wrapping upward jumps to the last row and scrolls so it is the bottom
                        // visible row, which is the same offset as the cap in Initialize.
                        m_selection = CPUCHChallenges.m_challengesNb - 1;
                        if (m_selection >= 7)
                        {
                            m_yRef = (m_selection - 7 + 1) * 66;
                        }
                    }
                    else if (m_selection * 66 - m_yRef < 0)
                    {
                        m_yRef -= 66f;
                    }
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
                }
            }

            // A and Start both confirm and B goes back; confirm is tested first, so it
            // wins when both are pressed on the same frame.
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0 ||
                (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.START] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // The lock blocks only confirming; moving the cursor and going back with B still
                // work.
                if (m_menuLocked)
                {
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_son_negatif");
                }
                else
                {
                    m_menuRetour = PU_RETOUR.CH_GAME;
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.B] & GAMEPAD_STATE.PRESSED) != 0)
            {
                m_menuRetour = PU_RETOUR.RETOUR;
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_back");
            }

            // True only on the update where an outcome was chosen; switching to FADE stops further
            // input handling.
            if (m_menuRetour != PU_RETOUR.AUCUN)
            {
                // A 30-update fade, because CLASS_MOD_FADE steps the alpha by 255/30 each update.
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                if (m_menuRetour == PU_RETOUR.CH_GAME)
                {
                    // Played only when leaving to start a challenge.
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                }
                m_menuState = PUCH_STATE.FADE;
            }


        }     // PUCH_MenuProcessSelection


        //======================================================
        //
        // Gestion du FADE DU MENU

        public void PUCH_MenuProcessFade()
        {
            // Nothing is returned while the fade-out runs; once it stops, the outcome is written
            // to m_retour on every later update.
            if (!CLASS_MOD_FADE.m_fadeIsFading)
            {
                m_retour = m_menuRetour;
            }
        }     // PUCH_MenuProcessFade


        //======================================================
        //
        // Update Du MENU CHALLENGES

        public override void Update(GameTime gameTime)
        {

            // One handler runs per update according to the state, and base.Update runs after
            // either one.
            switch (m_menuState)
            {
                case PUCH_STATE.SELECTION:
                    PUCH_MenuProcessSelection();
                    break;
                case PUCH_STATE.FADE:
                    PUCH_MenuProcessFade();
                    break;
            }

            base.Update(gameTime);
        }     // Update


        //======================================================
        //
        // ZDisplay du MENU CHALLENGES

        public override void Display()
        {

            m_sprBackground.Ark_SprDisplayToZSort();

            for (int chall = 0; chall < CPUCHChallenges.m_challengesNb; chall++)
            {
                m_sprCartouches[chall].m_sprX = 1280f/2f;
                // Row chall sits 66*chall pixels below y 192, moved up by m_yRef. The checks below
                // skip rows that this puts above y 192.
                m_sprCartouches[chall].m_sprY = 192 + chall * 66 - m_yRef;
                // Frame 1 marks the selected row.
                m_sprCartouches[chall].m_sprFrmCur =
                    (m_selection == chall) ? 1 : 0;

                if (m_sprCartouches[chall].m_sprY - 192 >= 0)
                {
                    m_sprCartouches[chall].Ark_SprDisplayToZSort();
                }

                // The text takes its row's cartouche position.
                m_fntChallenges[chall].m_fntX = m_sprCartouches[chall].m_sprX;
                m_fntChallenges[chall].m_fntY = m_sprCartouches[chall].m_sprY;
                if (m_fntChallenges[chall].m_fntY - 192 >= 0)
                {
                    m_fntChallenges[chall].Ark_FntDisplayToZSort();
                }

                // The lock and done icons can both be queued for the same row, at the same
                // position and z.
                if (m_menuLocked)
                {
                    m_sprMenuChoixLock[chall].m_sprX = 100;
                    m_sprMenuChoixLock[chall].m_sprY = m_sprCartouches[chall].m_sprY;
                    if (m_sprMenuChoixLock[chall].m_sprY - 192 >= 0)
                    {
                        m_sprMenuChoixLock[chall].Ark_SprDisplayToZSort();
                    }
                }
                if (m_menuDone[chall])
                {
                    m_sprMenuChoixDone[chall].m_sprX = 100;
                    m_sprMenuChoixDone[chall].m_sprY = m_sprCartouches[chall].m_sprY;
                    if (m_sprMenuChoixDone[chall].m_sprY - 192 >= 0)
                    {
                        m_sprMenuChoixDone[chall].Ark_SprDisplayToZSort();
                    }
                }
            }

            // The upper arrows appear while any row is scrolled off the top.
            if (m_yRef > 0)
            {
                m_sprFleches[0].Ark_SprDisplayToZSort();
                m_sprFleches[1].Ark_SprDisplayToZSort();
            }

            // The lower arrows appear until the scroll reaches the same last-page offset that
            // Initialize uses as its cap.
            if (m_yRef < (CPUCHChallenges.m_challengesNb - 7) * 66)
            {
                m_sprFleches[2].Ark_SprDisplayToZSort();
                m_sprFleches[3].Ark_SprDisplayToZSort();
            }

            // The bottom banner is queued at z 200 after all rows.
            m_sprBandeauBas.Ark_SprDisplayToZSort();
        }     // Display

    }     // Classe


}     // NameSpace
