/*
 * Shows a full-screen credits image and returns once the player backs out. Update starts in
 * CREDITS, where pressing B plays a back sound, starts a 30-frame fade out and moves to FADE; in
 * FADE it waits until CLASS_MOD_FADE reports the fade has finished, then sets m_retour to RETOUR.
 * Display only queues the sprite in the Z-sort.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LowLevel;

namespace Puzzle.Credits
{
	/* Fichier de Credits */
	public class PU_Credits : CLASS_GAMECOMPONENT
	{
		// etat du menu
		PUCR_STATE m_state;

		// sprite
		CLASS_SPR m_sprCredits;

		public PU_Credits(Game game)
			: base(game)
		{

		}

		#region BASE

		/* Initialisation */
		public override void Initialize()
		{
			m_sprCredits = new CLASS_SPR("PU_Credits/PUCR_credits", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
			// A single 1280x720 frame whose centred origin, placed at (640, 360), covers 0 to 1280
			// by 0 to 720.
			m_sprCredits.Ark_SprRecalcAnim(1280, 720);
			m_sprCredits.m_sprX = 640;
			m_sprCredits.m_sprY = (720 / 2f);
			m_sprCredits.m_sprZ = 10;

			m_state = PUCR_STATE.CREDITS;

			base.Initialize();
		}

		public void PU_CreditsProcessCredits()
		{
			if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(int)GAMEPAD_BUTTON.B] & GAMEPAD_STATE.PRESSED) != 0)
			{
				CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
				m_state = PUCR_STATE.FADE;

				CLASS_SOUND.Ark_SndPlaySound("SFX_IN_back");
			}
		}

		public void PU_CreditsProcessFade()
		{
			if (!CLASS_MOD_FADE.m_fadeIsFading)
			{
				m_retour = PU_RETOUR.RETOUR;
			}
		}

		// met a jour le jeu
		public override void Update(GameTime gameTime)
		{
			switch (m_state)
			{
				case PUCR_STATE.CREDITS:
					PU_CreditsProcessCredits();
					break;
				case PUCR_STATE.FADE:
					PU_CreditsProcessFade();
					break;
			}
			base.Update(gameTime);
		}

		// dessine le jeu
		public override void Display()
		{
			m_sprCredits.Ark_SprDisplayToZSort();
		}

		#endregion

	}
}
