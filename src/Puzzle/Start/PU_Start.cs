/*
 * Runs the title screen: it draws a background, a bobbing logo and a press-start prompt, starts a
 * falling décor particle generator, and waits for the player. Update drives a three-state machine.
 * SELECTION watches the gamepad. LOADSAVE polls the save module on each call until it reports a
 * reset or a successful init. FADE waits for the shared fade module to finish before setting
 * m_retour to RETOUR. Back exits the game from SELECTION.
 */
using LowLevel;
using Microsoft.Xna.Framework;

namespace Puzzle.Start
{
    public class PU_Start : CLASS_GAMECOMPONENT
    {
        private CLASS_SPR m_sprBackground;
        private CLASS_SPR m_sprLogo;
        private CLASS_SPR m_sprPressStart;

        private PUST_STATE m_startState;

        public PU_Start(Game game)
            : base(game)
        {
            m_startState = PUST_STATE.SELECTION;
        }

        public override void Initialize()
        {
            // The state is set again here so that re-initializing the component restarts at
            // SELECTION, not only construction.
            m_startState = PUST_STATE.SELECTION;
            m_sprBackground = new CLASS_SPR("PU_Title/PUTI_background", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            m_sprBackground.Ark_SprRecalcAnim(m_sprBackground.m_texWidth, m_sprBackground.m_texHeight);
            m_sprBackground.m_sprX = 640;
            m_sprBackground.m_sprY = 360;
            m_sprBackground.m_sprZ = 999;

            m_sprLogo = new CLASS_SPR("PU_Title/PUTI_logo", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            m_sprLogo.Ark_SprRecalcAnim(m_sprLogo.m_texWidth, m_sprLogo.m_texHeight);
            // 641 + 20 puts the logo 21 pixels right of the 640 centre used by the background and
            // prompt.
            m_sprLogo.m_sprX = 641 + 20;
            m_sprLogo.m_sprY = 188;
            m_sprLogo.m_sprZ = 500;
            m_sprLogo.Ark_SprSetEffectMoveSin(200, -3, 15);
            m_sprLogo.m_sprEftMoveSinOn = true;

            m_sprPressStart = new CLASS_SPR("PU_Title/PUTI_press_start", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            // The background and logo pass their full texture size, but this sprite passes a fixed
            // 320x64 size, paired with the animation speed set below.
            m_sprPressStart.Ark_SprRecalcAnim(32 * 10, 64);
            m_sprPressStart.m_sprX = 640;
            m_sprPressStart.m_sprY = 600;
            m_sprPressStart.m_sprZ = 500;
            m_sprPressStart.m_sprAnmSpeed = 40;


            CLASS_GEN gen;
            // Starts the title décor generator for the falling effect, placed just above the top edge
            // of the 1280x720 screen so particles enter from off-screen.
            gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_TITRE);
            gen.Ark_GenSetCoordXY(640, -30);


            base.Initialize();
        }

        //----------------------------------------------------------------------------
        private void PU_StartProcessSelection()
        {
            if (CLASS_GAMEPAD.m_gpad.SelectPlayer())
            {
                // Save init happens once, on the press; the load itself is polled in LOADSAVE on
                // the following updates.
                m_startState = PUST_STATE.LOADSAVE;
                CLASS_SAVE.Ark_SavInit();
                CLASS_SOUND.Ark_SndPlaySound("SFX_IN_valider");
            }
            // Back is checked even after a select press in the same update, so it can still exit
            // the game.
            if (CLASS_GAMEPAD.m_gpad.PressBack())
            {
                Game.Exit();
            }
        }

        //----------------------------------------------------------------------------
        private void PU_StartProcessLoadSave()
        {
            CLASS_SAVE.Ark_SavLoad();
            // On reset the gamepad is reinitialised and the screen goes back to waiting for a
            // select press. If neither flag is set, the state stays LOADSAVE and Ark_SavLoad runs
            // again on the next update.
            if (CLASS_SAVE.m_reset == true)
            {
                CLASS_GAMEPAD.m_gpad.Initialize();
                m_startState = PUST_STATE.SELECTION;
            }
            else if (CLASS_SAVE.m_initOk == true)
            {
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                m_startState = PUST_STATE.FADE;
            }
        }

        //----------------------------------------------------------------------------
        private void PU_StartProcessFade()
        {
            if (CLASS_MOD_FADE.m_fadeIsFading == false)
            {
                m_retour = PU_RETOUR.RETOUR;
            }
        }

        public override void Update(GameTime gameTime)
        {
            switch (m_startState)
            {
                case PUST_STATE.SELECTION:
                    PU_StartProcessSelection();
                    break;

                case PUST_STATE.LOADSAVE:
                    PU_StartProcessLoadSave();
                    break;

                case PUST_STATE.FADE:
                    PU_StartProcessFade();
                    break;
            }

            base.Update(gameTime);
        }

        public override void Display()
        {
            m_sprBackground.Ark_SprDisplayToZSort();
            m_sprLogo.Ark_SprDisplayToZSort();
            m_sprPressStart.Ark_SprDisplayToZSort();
        }
    }
}
