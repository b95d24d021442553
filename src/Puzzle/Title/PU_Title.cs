/*
 * Runs the title menu as a state machine. In SELECTION, the stick moves a highlight over a column
 * of entries, A or START picks one and B goes back. Any of these choices starts a fade out and
 * switches to FADE, which hands m_menuRetour to the game through m_retour only once the fade has
 * ended. The purchase entry is only reachable and drawn while Guide.IsTrialMode is true, since
 * PUTIMenu_Last bounds both the cursor and the drawing loop. The SIGN_IN and PURCHASE states wait
 * for the guide to close, then check whether that entry has gone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using LowLevel;

namespace Puzzle.Title
{
    /// <summary>
    /// Title menu: the game modes in a column, and the purchase entry while in trial.
    /// </summary>
    public class PU_Title : CLASS_GAMECOMPONENT
    {
        //////////////////////////////////////////////////////////
        // Attributs
        //////////////////////////////////////////////////////////

        //Fonds
        private CLASS_SPR m_sprBackground;
        private CLASS_SPR m_sprLogo;
        /// <summary>
        /// One sprite per PUTI_MENU value, indexed by it, loaded from the names in Initialize in
        /// that same order.
        /// </summary>
        private CLASS_SPR[] m_sprMenuChoix;
        /// <summary>
        /// Chooses which handler Update runs this frame.
        /// </summary>
        private PUTI_STATE m_menuState;

        //Donnees
        private PUTI_MENU m_selection;
        /// <summary>
        /// Stays AUCUN until B or an entry is picked, and is copied to m_retour only after the fade
        /// out.
        /// </summary>
        private PU_RETOUR m_menuRetour;


        //////////////////////////////////////////////////////////
        // Methodes
        //////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////////////////
        public PU_Title(Game game)
            : base(game)
        {
            // Initialize sets these again, so the screen starts from selection whenever it is
            // initialized.
            m_menuState = PUTI_STATE.SELECTION;
            m_menuRetour = PU_RETOUR.AUCUN;
        } // PU_Title


        /////////////////////////////////////////////////////////////////////////////
        public override void Initialize()
        {
            // Image name suffixes indexed by PUTI_MENU; with five names, the loop below fails if
            // PUTI_MENU.NB is more than five.
            string[] noms = { "castle", "arcade", "challenges", "credits", "purchase" };

            // Etat de depart
            m_menuState = PUTI_STATE.SELECTION;
            m_menuRetour = PU_RETOUR.AUCUN;

            // Fond et logo, places comme sur l'ecran de start
            m_sprBackground = new CLASS_SPR("PU_Title/PUTI_background",
                                             ((GamePuzzle)Game).Content,
                                             ((GamePuzzle)Game).m_spriteBatch);
            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            m_sprBackground.m_sprX = 640;
            m_sprBackground.m_sprY = 360;
            // Z orders the sprites: the background at 999, the entries at 600 and the logo at 500.
            m_sprBackground.m_sprZ = 999;

            m_sprLogo = new CLASS_SPR("PU_Title/PUTI_logo",
                                       ((GamePuzzle)Game).Content,
                                       ((GamePuzzle)Game).m_spriteBatch);
            m_sprLogo.Ark_SprRecalcAnim(m_sprLogo.m_texWidth, m_sprLogo.m_texHeight);
            m_sprLogo.m_sprX = 641 + 20;
            m_sprLogo.m_sprY = 188;
            m_sprLogo.m_sprZ = 500;

            // Images menu : frame 0 normale, frame 1 selectionnee
            m_sprMenuChoix = new CLASS_SPR[(int)PUTI_MENU.NB];
            for (int i = 0; i < (int)PUTI_MENU.NB; i++)
            {
                m_sprMenuChoix[i] = new CLASS_SPR("PU_Title/PUTI_menu_" + noms[i],
                                                  ((GamePuzzle)Game).Content,
                                                  ((GamePuzzle)Game).m_spriteBatch);
                // Each frame is half the texture wide, as the image holds both of its frames
                // across.
                m_sprMenuChoix[i].Ark_SprRecalcAnim(m_sprMenuChoix[i].m_texWidth / 2, m_sprMenuChoix[i].m_texHeight);
                m_sprMenuChoix[i].m_sprX = 640;
                // Entries are 64 pixels apart from y 360, so the one at index 4 sits at 360 + 4 *
                // 64 = 616.
                m_sprMenuChoix[i].m_sprY = 360 + i * 64;
                m_sprMenuChoix[i].m_sprZ = 600;
                // With autoplay off, the frame changes only when PUTIMenu_Select sets it.
                m_sprMenuChoix[i].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);
            }

            // m_selection is set before the call because PUTIMenu_Select first resets the entry it
            // holds; here the same first entry is reset, then lit.
            m_selection = PUTI_MENU.CASTLE;
            PUTIMenu_Select(m_selection);

            base.Initialize();
        } // Initialize


        /////////////////////////////////////////////////////////////////////////////
        // Derniere entree : l'achat n'est propose qu'en mode trial
        /////////////////////////////////////////////////////////////////////////////
        private PUTI_MENU PUTIMenu_Last()
        {
            // Read on every call rather than kept, so the purchase entry goes away as soon as the
            // trial ends.
            if (Guide.IsTrialMode == true)
            {
                return PUTI_MENU.PURCHASE;
            }
            return PUTI_MENU.CREDITS;
        } // PUTIMenu_Last


        /////////////////////////////////////////////////////////////////////////////
        // Selection d'une entree
        /////////////////////////////////////////////////////////////////////////////
        private void PUTIMenu_Select(PUTI_MENU _selection)
        {
            //Ancienne entree -> souligne off
            m_sprMenuChoix[(int)m_selection].m_sprFrmCur = 0;
            m_sprMenuChoix[(int)m_selection].m_sprEftMoveSinOn = false;

            // Must come after the old entry is reset and before the new one is lit; otherwise the
            // old entry would stay highlighted and moving.
            m_selection = _selection;

            // Nouvelle entree -> souligne on
            m_sprMenuChoix[(int)m_selection].m_sprFrmCur = 1;
            // The effect is set up before it is switched on, and it is switched off on the entry
            // being left, so only one entry moves.
            m_sprMenuChoix[(int)m_selection].Ark_SprSetEffectMoveSin(70.0F, 6.0F, 0);
            m_sprMenuChoix[(int)m_selection].m_sprEftMoveSinOn = true;
        } // PUTIMenu_Select


        /////////////////////////////////////////////////////////////////////////////
        // Process des actions utilisateur
        /////////////////////////////////////////////////////////////////////////////
        private void PUTIMenu_ProcessSelection()
        {
            // Only one button is handled per frame, in this order: up, down, B, then A or START.
            // Up stops at CASTLE; down stops at PUTIMenu_Last, so outside trial the cursor never
            // reaches purchase.
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LUP] & GAMEPAD_STATE.PRESSED) != 0)
            {
                if (m_selection > PUTI_MENU.CASTLE)
                {
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
                    PUTIMenu_Select(m_selection - 1);
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.LDOWN] & GAMEPAD_STATE.PRESSED) != 0)
            {
                if (m_selection < PUTIMenu_Last())
                {
                    CLASS_SOUND.Ark_SndPlaySound("SFX_IN_pouc_pouc");
                    PUTIMenu_Select(m_selection + 1);
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.B] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // RETOUR falls into the default case of the game's title switch, which goes back
                // to the start screen.
                m_menuRetour = PU_RETOUR.RETOUR;
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_back");
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.PRESSED) != 0 ||
                     (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.START] & GAMEPAD_STATE.PRESSED) != 0)
            {
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
                switch (m_selection)
                {
                    case PUTI_MENU.CASTLE: m_menuRetour = PU_RETOUR.TI_CASTLE; break;
                    case PUTI_MENU.ARCADE: m_menuRetour = PU_RETOUR.TI_ARCADE; break;
                    case PUTI_MENU.CHALLENGES: m_menuRetour = PU_RETOUR.TI_CHALLENGE; break;
                    case PUTI_MENU.CREDITS: m_menuRetour = PU_RETOUR.TI_CREDITS; break;

                    case PUTI_MENU.PURCHASE:
                        // Profil non connecte : proposer la connexion, sinon le marketplace
                        if (CLASS_SAVE.NameFromPlayer(CLASS_GAMEPAD.m_gpad.m_gpadPlayerIndex) == "Not_Signed_In")
                        {
                            // Neither guide branch sets m_menuRetour, so no fade starts and the
                            // menu waits in SIGN_IN or PURCHASE until the guide closes.
                            Guide.ShowSignIn(1, true);
                            m_menuState = PUTI_STATE.SIGN_IN;
                        }
                        else
                        {
                            Guide.ShowMarketplace(CLASS_GAMEPAD.m_gpad.m_gpadPlayerIndex);
                            m_menuState = PUTI_STATE.PURCHASE;
                        }
                        break;
                }
            }

            // Process du retour
            if (m_menuRetour != PU_RETOUR.AUCUN)
            {
                // Lance le FadeOut avant de passer à l'etat suivant (Fade)
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                // Leaving SELECTION stops input, so a second press during the fade cannot change
                // m_menuRetour.
                m_menuState = PUTI_STATE.FADE;
            }
        } // PUTIMenu_ProcessSelection


        /////////////////////////////////////////////////////////////////////////////
        // Attente de la fermeture du guide (connexion ou achat)
        /////////////////////////////////////////////////////////////////////////////
        private void PUTIMenu_ProcessGuide()
        {
            // Polled each frame; selection resumes only once the guide has closed.
            if (Guide.IsVisible == false)
            {
                // Jeu achete : l'entree d'achat disparait
                if (m_selection > PUTIMenu_Last())
                {
                    // When the trial has ended, PUTIMenu_Last drops to CREDITS, and a cursor left
                    // on PURCHASE moves up to it because that entry is no longer reachable or
                    // drawn.
                    PUTIMenu_Select(PUTIMenu_Last());
                }
                m_menuState = PUTI_STATE.SELECTION;
            }
        } // PUTIMenu_ProcessGuide


        /////////////////////////////////////////////////////////////////////////////
        // Process de l'etat fade
        /////////////////////////////////////////////////////////////////////////////
        private void PUTIMenu_ProcessFade()
        {
            // Attend la fin du fade out avant de renvoyer le retour
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                // Setting m_retour is what makes GamePuzzle.Update stop the particles and build
                // the next screen, so it waits until the fade out is over.
                m_retour = m_menuRetour;
            }
        } // PUTIMenu_ProcessFade


        /////////////////////////////////////////////////////////////////////
        public override void Update(GameTime gameTime)
        {
            // There is no default case: a state outside these three updates nothing but the base
            // component.
            switch (m_menuState)
            {
                case PUTI_STATE.SELECTION:
                    PUTIMenu_ProcessSelection();
                    break;

                case PUTI_STATE.SIGN_IN:
                case PUTI_STATE.PURCHASE:
                    PUTIMenu_ProcessGuide();
                    break;

                case PUTI_STATE.FADE:
                    PUTIMenu_ProcessFade();
                    break;
            }

            base.Update(gameTime);
        } // Update


        /////////////////////////////////////////////////////////////////////
        public override void Display()
        {
            m_sprBackground.Ark_SprDisplayToZSort();
            m_sprLogo.Ark_SprDisplayToZSort();

            // The loop bound is inclusive, so outside trial only the entries up to CREDITS are
            // drawn, and the purchase image is loaded but not shown.
            for (int i = 0; i <= (int)PUTIMenu_Last(); i++)
            {
                m_sprMenuChoix[i].Ark_SprDisplayToZSort();
            }
        } // Display
    }
}
