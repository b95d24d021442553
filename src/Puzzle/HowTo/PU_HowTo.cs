/*
 * Runs the how-to screen as a game component. Initialize loads a background sprite at (640, 360)
 * and starts the hints with -1, and Update then drives a two-state machine. In SELECTION it
 * advances CPUGAHints each frame; once m_hintsOn goes false, it records RETOUR, starts a fade-out
 * with 30 and moves to FADE. In FADE it waits for CLASS_MOD_FADE to stop fading before copying the
 * result into m_retour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Puzzle.Jeu;
using LowLevel;

namespace Puzzle.HowTo
{
    public class PU_HowTo : CLASS_GAMECOMPONENT
    {
        public PU_HowTo(Game game)
            : base(game)
        {
            this.m_howtoState = PUHT_STATE.SELECTION;
            this.m_menuRetour = PU_RETOUR.AUCUN;
        }

        public override void Initialize()
        {
            this.m_howtoState = PUHT_STATE.SELECTION;
            this.m_sprBackground = new CLASS_SPR("PU_HowTo/PUHT_background", ((GamePuzzle)this.Game).Content, ((GamePuzzle)this.Game).m_spriteBatch);
            this.m_sprBackground.Ark_SprRecalcAnim(this.m_sprBackground.m_texWidth, this.m_sprBackground.m_texHeight);
            this.m_sprBackground.m_sprX = 640f;
            this.m_sprBackground.m_sprY = 360f;
            this.m_sprBackground.m_sprZ = 999f;
            CPUGAHints.CPUGAHints_StartHint(-1);
            base.Initialize();
        }

        private void PUHowTo_ProcessSelection()
        {
            CPUGAHints.CPUGAHints_Process();
            if (!CPUGAHints.m_hintsOn)
            {
                this.m_menuRetour = PU_RETOUR.RETOUR;
            }
            // Any result other than AUCUN starts the fade, and the switch to FADE stops it from
            // being restarted on later frames.
            if (this.m_menuRetour != PU_RETOUR.AUCUN)
            {
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                this.m_howtoState = PUHT_STATE.FADE;
            }
        }

        private void PUHowTo_ProcessFade()
        {
            // The result is published only after the fade has finished.
            if (!CLASS_MOD_FADE.m_fadeIsFading)
            {
                this.m_retour = this.m_menuRetour;
            }
        }

        public override void Update(GameTime gameTime)
        {
            switch (this.m_howtoState)
            {
                case PUHT_STATE.SELECTION:
                    this.PUHowTo_ProcessSelection();
                    break;
                case PUHT_STATE.FADE:
                    this.PUHowTo_ProcessFade();
                    break;
            }
            base.Update(gameTime);
        }

        public override void Display()
        {
            this.m_sprBackground.Ark_GphDisplayToZSort();
            CPUGAHints.CPUGAHints_Display();
        }

        private CLASS_SPR m_sprBackground;

        private PUHT_STATE m_howtoState;

        private PU_RETOUR m_menuRetour;
    }
}
