/*
 * Loads one texture as a sprite sheet, holds its position, scale, rotation, colour, animation
 * frames and a set of per-frame effects, and draws it through a shared SpriteBatch. Each
 * Ark_SprDisplay call advances the animation when AUTOPLAY is set, steps every enabled effect,
 * then builds the source rectangle and draw parameters from the result, so changes made between
 * displays show on the next draw. The Ark_SprSetEffect* methods only prime an effect's counters;
 * its m_sprEft*On flag must be set separately for Ark_SprProcessEffect to run it.
 * Ark_SprDisplayToZSort queues the sprite in CLASS_ZSORT instead of drawing it at once, and the
 * CLASS_GPH overrides map the generic properties onto the sprite members.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace LowLevel
{
	class CLASS_SPR : CLASS_GPH
	{
		#region DECLARE_STRUCT

		// Les variables contenues dans une sprite
		ContentManager m_content;
		/// <summary>
		/// Shared batch; each display opens and closes it around a single Draw.
		/// </summary>
		SpriteBatch m_spriteBatch;

		/// <summary>
		/// Texture size is cached for the frame count, the row wrapping of frames and the scroll
		/// wrapping.
		/// </summary>
		public Texture2D m_texture;
		public int m_texWidth;
		public int m_texHeight;


		public float m_sprX { get; set; }
		public float m_sprY { get; set; }
		/// <summary>
		/// Stored divided by 1000 as the Draw layer depth, so a Z of 10 becomes 0.01; CLASS_ZSORT
		/// reads the undivided value back through m_gphZ as its bucket index.
		/// </summary>
		public float m_sprZ
		{
			get
			{
				return m_sprZDisplay * 1000f;
			}
			set
			{
				m_sprZDisplay = value / 1000f;
			}
		}
		public float m_sprScaleX { get; set; }
		public float m_sprScaleY { get; set; }
		/// <summary>
		/// Public value is in degrees; it is stored negated and in radians, so 90 becomes -π/2,
		/// turning the sprite the opposite way from Draw's own rotation direction.
		/// </summary>
		public float m_sprRotation
		{
			get
			{
				return -MathHelper.ToDegrees(m_sprRotationDisplay);
			}
			set
			{
				m_sprRotationDisplay = MathHelper.ToRadians(-value);
			}
		}

		public float m_sprOriginX;
		public float m_sprOriginY;

		public Color m_sprRGBA;
		/// <summary>
		/// Rotates the packed colour by one byte: setting 0x11223344 stores 0x44112233 in
		/// PackedValue, and the getter rotates it back to 0x11223344, so the hex value's last byte
		/// maps to the packed value's top byte. UInt32.MaxValue therefore puts 255 in every
		/// channel.
		/// </summary>
		public uint m_sprRGBAHexa
		{
			get
			{
				return ((m_sprRGBA.PackedValue << 8) & 0xFFFFFF00) | ((m_sprRGBA.PackedValue >> 24) & 0xFF);
			}
			set
			{
				m_sprRGBA.PackedValue = ((value >> 8) & 0x00FFFFFF) | ((value << 24) & 0xFF000000);
			}
		}

		/// <summary>
		/// Tested in Display: AUTOPLAY advances the animation, FLIPH and FLIPV mirror the drawn
		/// image.
		/// </summary>
		public FLG_GPH m_sprFlg;

		// Additive (true) / Classic
		bool m_sprAdditive = false;

		// Z calculé en fonction de m_sprZ, envoyé au Z-Index de draw
		float m_sprZDisplay;
		/// <summary>
		/// Radians actually passed to Draw.
		/// </summary>
		float m_sprRotationDisplay;
		
		/// <summary>
		/// Frames are read left to right, then row by row; m_sprFrmStart to m_sprFrmStop is the
		/// played range and m_sprFrmLoop the frame play returns to after the stop frame.
		/// m_sprAnmSpeed is the number of display calls per frame, counted in m_sprAnmSpeedCur.
		/// </summary>
		public int m_sprFrmWidth;
		public int m_sprFrmHeight;
		public int m_sprFrmNb = 0;
		public int m_sprFrmCur = 0;
		public int m_sprFrmStart = 0;
		public int m_sprFrmStop = 0;
		public int m_sprFrmLoop = 0;
		public float m_sprAnmSpeed;
		public float m_sprAnmSpeedCur;
		/// <summary>
		/// Movement vector and speed are only stored and exposed through CLASS_GPH; nothing in this
		/// class moves the sprite with them.
		/// </summary>
		public float m_sprVectX;
		public float m_sprVectY;
		public float m_sprSpeed;

		#region EFFECTS

		// alpha * sin(timer)
		public bool m_sprEftAlphaOn = false;
		/// <summary>
		/// Timer in degrees, wrapped at 180 so the sine stays non-negative and alpha swings from
		/// min up to max and back.
		/// </summary>
		float m_sprEftAlphaTimer;
		float m_sprEftAlphaInc;
		float m_sprEftAlphaCur;
		int m_sprEftAlphaMin;
		int m_sprEftAlphaMax;

		// Fade in / out
		public bool m_sprEftFadeOn = false;
		/// <summary>
		/// Per-frame alpha step and the running alpha kept as a float, so fractional steps
		/// accumulate before the cast to the colour byte.
		/// </summary>
		float m_sprEftFadeInc = 0;
		float m_sprEftFadeAlphaCur = 0;

		// DECORS : decale en x et en y le fond
		public bool m_sprEftScrollOn = false;
		/// <summary>
		/// Offsets in texels added to the source rectangle, not to the screen position.
		/// </summary>
		float m_sprEftScrollXInc;
		float m_sprEftScrollYInc;
		float m_sprEftScrollXCur;
		float m_sprEftScrollYCur;

		// Sin 
		public bool m_sprEftMoveSinOn = false;
		/// <summary>
		/// Offsets added to the drawn position only; m_sprX and m_sprY are left unchanged.
		/// </summary>
		float m_sprEftMoveSinTimer;
		float m_sprEftMoveSinTimerInc;
		float m_sprEftMoveSinAmpX;
		float m_sprEftMoveSinAmpY;
		float m_sprEftMoveSinDecX;
		float m_sprEftMoveSinDecY;

		// Flip imitation : sprite qui se retourne en faisant varier son échelle
		public bool m_sprEftFlipOn = false;
		/// <summary>
		/// Timer in degrees over one half turn, 0 to 180.
		/// </summary>
		float m_sprEftFlipTimer;
		float m_sprEftFlipTimerInc;
		float m_sprEftFlipScaleX;
		float m_sprEftFlipScaleY;
		float m_sprEftFlipScaleXMin;
		float m_sprEftFlipScaleXMax;
		float m_sprEftFlipScaleYMin;
		float m_sprEftFlipScaleYMax;

		#endregion

		#endregion

		/// <summary>
		/// Assumes one row of square frames as tall as the texture: a 512x64 texture gives 8 frames
		/// of 64x64, played 0 to 7, with the origin centred at (32, 32). Call an Ark_SprRecalcAnim
		/// overload when the sheet is laid out otherwise.
		/// </summary>
		public CLASS_SPR(string _fichier, ContentManager _content, SpriteBatch _spriteBatch)
		{
			m_content = _content;
			m_spriteBatch = _spriteBatch;
			m_texture = m_content.Load<Texture2D>(_fichier);
			m_texWidth = m_texture.Width;
			m_texHeight = m_texture.Height;

			// init values
			m_sprX = 0;
			m_sprY = 0;
			m_sprZ = 0;
			m_sprScaleX = 1;
			m_sprScaleY = 1;
			m_sprRotation = 0;
			m_sprRGBAHexa = UInt32.MaxValue;
			m_sprFlg = FLG_GPH.AUTOPLAY;
			m_sprAdditive = false;

			// init anim values
			m_sprFrmWidth = m_texHeight;
			m_sprFrmHeight = m_texHeight;
			m_sprFrmNb = m_texWidth / m_texHeight;
			m_sprFrmCur = 0;
			m_sprFrmStart = 0;
			m_sprFrmStop = m_sprFrmNb - 1;
			m_sprFrmLoop = 0;

			// init movement values
			m_sprAnmSpeed = 1;
			m_sprAnmSpeedCur = 0;
			m_sprVectX = 0;
			m_sprVectY = 0;
			m_sprSpeed = 0;

			m_sprOriginX = m_sprFrmWidth/2f;
			m_sprOriginY = m_sprFrmHeight/2f;

			// Effects values
			m_sprEftAlphaOn = false;
			m_sprEftAlphaTimer = 0;
			m_sprEftAlphaInc = 0;
			m_sprEftAlphaCur = 0;
			m_sprEftAlphaMin = 0;
			m_sprEftAlphaMax = 0;

			m_sprEftScrollOn = false;
			m_sprEftScrollXInc = 0;
			m_sprEftScrollYInc = 0;
			m_sprEftScrollXCur = 0;
			m_sprEftScrollYCur = 0;

			m_sprEftMoveSinOn = false;
			m_sprEftMoveSinTimer = 0;
			m_sprEftMoveSinTimerInc = 0;
			m_sprEftMoveSinAmpX = 0;
			m_sprEftMoveSinAmpY = 0;
			m_sprEftMoveSinDecX = 0;
			m_sprEftMoveSinDecY =0;

			// Display overwrites sampler 0 on every draw, so this mirror setting holds only until
			// the first sprite display.
			m_texture.GraphicsDevice.SamplerStates[0] = new SamplerState { AddressU = TextureAddressMode.Mirror, AddressV = TextureAddressMode.Mirror };
		}

		// pour le clone
		public CLASS_SPR(CLASS_SPR _sprite)
		{
			// Texture, content manager and batch are shared by reference with the source rather
			// than reloaded; the alpha, scroll and sine effect state is copied, so the clone
			// continues mid-cycle.
			m_content = _sprite.m_content;
			m_spriteBatch = _sprite.m_spriteBatch;
			m_texture = _sprite.m_texture;
			m_texWidth = _sprite.m_texWidth;
			m_texHeight = _sprite.m_texHeight;

			m_sprX = _sprite.m_sprX;
			m_sprY = _sprite.m_sprY;
			m_sprZ = _sprite.m_sprZ;
			m_sprScaleX = _sprite.m_sprScaleX;
			m_sprScaleY = _sprite.m_sprScaleY;
			m_sprRotation = _sprite.m_sprRotation;
			m_sprRGBAHexa = _sprite.m_sprRGBAHexa;
			m_sprFlg = _sprite.m_sprFlg;
			m_sprAdditive = _sprite.m_sprAdditive;

			m_sprFrmWidth = _sprite.m_sprFrmWidth;
			m_sprFrmHeight = _sprite.m_sprFrmHeight;
			m_sprFrmNb = _sprite.m_sprFrmNb;
			m_sprFrmCur = _sprite.m_sprFrmCur;
			m_sprFrmStart = _sprite.m_sprFrmStart;
			m_sprFrmStop = _sprite.m_sprFrmStop;
			m_sprFrmLoop = _sprite.m_sprFrmLoop;
			m_sprAnmSpeed = _sprite.m_sprAnmSpeed;
			m_sprAnmSpeedCur = _sprite.m_sprAnmSpeedCur;
			m_sprOriginX = _sprite.m_sprOriginX;
			m_sprOriginY = _sprite.m_sprOriginY;

			// Effects
			m_sprEftAlphaOn = _sprite.m_sprEftAlphaOn;
			m_sprEftAlphaTimer = _sprite.m_sprEftAlphaTimer;
			m_sprEftAlphaInc = _sprite.m_sprEftAlphaInc;
			m_sprEftAlphaCur = _sprite.m_sprEftAlphaCur;
			m_sprEftAlphaMin = _sprite.m_sprEftAlphaMin;
			m_sprEftAlphaMax = _sprite.m_sprEftAlphaMax;

			m_sprEftScrollOn = _sprite.m_sprEftScrollOn;
			m_sprEftScrollXInc = _sprite.m_sprEftScrollXInc;
			m_sprEftScrollYInc = _sprite.m_sprEftScrollYInc;
			m_sprEftScrollXCur = _sprite.m_sprEftScrollXCur;
			m_sprEftScrollYCur = _sprite.m_sprEftScrollYCur;

			m_sprEftMoveSinOn = _sprite.m_sprEftMoveSinOn;
			m_sprEftMoveSinTimer = _sprite.m_sprEftMoveSinTimer;
			m_sprEftMoveSinTimerInc = _sprite.m_sprEftMoveSinTimerInc;
			m_sprEftMoveSinAmpX = _sprite.m_sprEftMoveSinAmpX;
			m_sprEftMoveSinAmpY = _sprite.m_sprEftMoveSinAmpY;
			m_sprEftMoveSinDecX = _sprite.m_sprEftMoveSinDecX;
			m_sprEftMoveSinDecY = _sprite.m_sprEftMoveSinDecY;
		}

		#region FUNCTIONS

		/// <summary>
		/// Frames of the given size laid out in a single row.
		/// </summary>
		public void Ark_SprRecalcAnim(int _frmWidth, int _frmHeight)
		{
			Ark_SprRecalcAnim(_frmWidth, _frmHeight, 1, false);
		}

		/// <summary>
		/// Square frames sized so _nbLignes rows fill the texture height: a 512x256 texture with 4
		/// rows gives 64x64 frames, 8 per row, 32 in all, or 31 when _skipLastFrm drops the final
		/// cell.
		/// </summary>
		public void Ark_SprRecalcAnim(int _nbLignes, bool _skipLastFrm)
		{
			m_sprFrmWidth = m_texHeight / _nbLignes;
			m_sprFrmHeight = m_sprFrmWidth;

			Ark_SprRecalcAnim(m_sprFrmWidth, m_sprFrmHeight, _nbLignes, _skipLastFrm);
		}

		/// <summary>
		/// The count is whole frames per row times the row count, so leftover texels at the right
		/// edge are ignored. Playback is reset to the full range from frame 0 and the origin
		/// recentred on one frame.
		/// </summary>
		public void Ark_SprRecalcAnim(int _frmWidth, int _frmHeight, int _nbLignes, bool _skipLastFrm)
		{
			m_sprFrmWidth = _frmWidth;
			m_sprFrmHeight = _frmHeight;
			m_sprFrmNb = (m_texWidth / m_sprFrmWidth) * _nbLignes;
			if (_skipLastFrm)
			{
				m_sprFrmNb--;
			}
			
			m_sprFrmCur = 0;

			m_sprFrmStart = 0;
			m_sprFrmStop = m_sprFrmNb - 1;
			m_sprFrmLoop = 0;

			m_sprOriginX = m_sprFrmWidth/2f;
			m_sprOriginY = m_sprFrmHeight/2f;
		}

		/// <summary>
		/// An out-of-range stop snaps to the last frame and an out-of-range loop to frame 0; start
		/// is taken as given and becomes the current frame at once.
		/// </summary>
		public void Ark_SprSetAnim( float _Speed, float _SpeedCur, int _FrmStart, int _FrmStop, int _FrmLoop )
		{
			if (_FrmStop > m_sprFrmNb - 1 || _FrmStop<0)
			{
				_FrmStop = m_sprFrmNb - 1;
			}
			if (_FrmLoop > m_sprFrmNb - 1 || _FrmLoop<0)
			{
				_FrmLoop = 0;
			}

			m_sprAnmSpeed = _Speed;
			m_sprAnmSpeedCur = _SpeedCur;

			m_sprFrmStart = _FrmStart;
			m_sprFrmStop = _FrmStop;
			m_sprFrmLoop = _FrmLoop;

			m_sprFrmCur = m_sprFrmStart;
		}

		/// <summary>
		/// Clears only the given bits, leaving the other flags as they were.
		/// </summary>
		public void Ark_SprResetFlg(FLG_GPH _flg)
		{
			if ((m_sprFlg & _flg) != 0)
			{
				m_sprFlg &= ~_flg;
			}
		}

		/* additif : si true on active l'option additive des blend */
		public void Ark_SprSetAdditive(bool _additive)
		{
			m_sprAdditive = _additive;
		}

		/// <summary>
		/// The step is 360/_duree degrees per frame, but the timer wraps at 180, so each
		/// min-to-max-to-min pulse lasts half of _duree: 60 gives 6 degrees per frame and a
		/// 30-frame pulse. m_sprEftAlphaOn is not set here.
		/// </summary>
		public void Ark_SprSetEffectAlpha(int _min, int _max, int _duree)
		{
			m_sprEftAlphaMin = _min;
			m_sprEftAlphaMax = _max;
			m_sprEftAlphaInc = 360f / (float)_duree;
			m_sprEftAlphaCur = (float)_min;
			m_sprEftAlphaTimer = 0;
		}

		/// <summary>
		/// Steps alpha by 255/_duree per frame from the current alpha, so 30 frames gives 8.5 per
		/// step; zero or negative durations jump in one step. The caller must set m_sprEftFadeOn
		/// for the fade to run.
		/// </summary>
		public void Ark_SprSetEffectFadeIn(int _duree)
		{
			if (_duree > 0)
			{
				m_sprEftFadeInc = 255f / (float)_duree;
			}
			else
			{
				m_sprEftFadeInc = 255;
			}

			m_sprEftFadeAlphaCur = (float)m_sprRGBA.A;
		}

		/// <summary>
		/// Same as the fade in with a negative step; it ends once alpha drops below 0.
		/// </summary>
		public void Ark_SprSetEffectFadeOut(int _duree)
		{
			if (_duree > 0)
			{
				m_sprEftFadeInc = -255f / (float)_duree;
			}
			else
			{
				m_sprEftFadeInc = -255;
			}

			m_sprEftFadeAlphaCur = (float)m_sprRGBA.A;
		}

		/// <summary>
		/// Increments are texels per frame; both offsets restart from 0.
		/// </summary>
		public void Ark_SprSetEffectScroll(float _incX, float _incY)
		{
			m_sprEftScrollXInc = _incX;
			m_sprEftScrollYInc = _incY;
			m_sprEftScrollXCur = 0;
			m_sprEftScrollYCur = 0;
		}

		/// <summary>
		/// _freq is the period in frames: 120 gives 3 degrees per frame and one full swing through
		/// ±amplitude every 120 frames.
		/// </summary>
		public void Ark_SprSetEffectMoveSin(float _freq, float _ampX, float _ampY)
		{
			m_sprEftMoveSinTimer = 0;
			m_sprEftMoveSinTimerInc = 360/_freq;
			m_sprEftMoveSinAmpX = _ampX;
			m_sprEftMoveSinAmpY = _ampY;
			m_sprEftMoveSinDecX = 0;
			m_sprEftMoveSinDecY = 0;
		}

		/// <summary>
		/// Scale follows -sin over 0 to 180 degrees, from max down to min at 90 and back to max, so
		/// min -1 and max 1 mirrors the sprite halfway. _startMilieu starts at 90, at min, so only
		/// the second half plays. The step is 180/_duree degrees, a single step for non-positive
		/// durations.
		/// </summary>
		public void Ark_SprSetEffectFlip(float _duree, float _scaleXMin, float _scaleXMax, float _scaleYMin, float _scaleYMax, bool _startMilieu)
		{
			if (_startMilieu)
			{
				m_sprEftFlipTimer = 90;
			}
			else
			{
				m_sprEftFlipTimer = 0;
			}
			if (_duree > 0)
			{
				m_sprEftFlipTimerInc = 180f / _duree; 
			}
			else
			{
				m_sprEftFlipTimerInc = 180f;
			}
			m_sprEftFlipScaleX = 0;
			m_sprEftFlipScaleY = 0;
			m_sprEftFlipScaleXMin = _scaleXMin;
			m_sprEftFlipScaleXMax = _scaleXMax;
			m_sprEftFlipScaleYMin = _scaleYMin;
			m_sprEftFlipScaleYMax = _scaleYMax;
		}

		/// <summary>
		/// With m_sprAnmSpeed 3 the frame advances every third call; passing m_sprFrmStop jumps to
		/// m_sprFrmLoop, so a loop of 0 restarts and a loop equal to the stop frame holds the last
		/// frame.
		/// </summary>
		public void Ark_SprAnimPlay()
		{
			m_sprAnmSpeedCur++;
			if (m_sprAnmSpeedCur >= m_sprAnmSpeed)
			{
				m_sprAnmSpeedCur = 0;
				
				m_sprFrmCur++;
				if (m_sprFrmCur > m_sprFrmStop)
				{
					m_sprFrmCur = m_sprFrmLoop;
				}
			}
		}

		/// <summary>
		/// Runs once per display before drawing; the alpha pulse overrides the fade's alpha while
		/// the fade keeps advancing underneath.
		/// </summary>
		public void Ark_SprProcessEffect()
		{
			// Alpha active ? (remplace Alpha fade out)
			if (m_sprEftAlphaOn)
			{
				m_sprEftAlphaTimer += m_sprEftAlphaInc;
				if (m_sprEftAlphaTimer > 180)
				{
					m_sprEftAlphaTimer -= 180;
				}
				m_sprEftAlphaCur = ((float)Math.Sin(MathHelper.ToRadians(m_sprEftAlphaTimer))) * (m_sprEftAlphaMax - m_sprEftAlphaMin) + m_sprEftAlphaMin;
				m_sprRGBA.A = (Byte)m_sprEftAlphaCur;
			}
			// Alpha Fade in / out
			else if (m_sprEftFadeOn)
			{
				// Fade alpha is written before it is advanced, so the colour trails the counter by
				// one step until the clamp below.
				m_sprRGBA.A = (Byte)m_sprEftFadeAlphaCur;
			}

			if (m_sprEftFadeOn)
			{
				m_sprEftFadeAlphaCur += m_sprEftFadeInc;
				// Past either bound the alpha is clamped, written at once and the fade switched
				// off.
				if (m_sprEftFadeInc > 0 && m_sprEftFadeAlphaCur > 255)
				{
					m_sprEftFadeAlphaCur = 255;
					m_sprRGBA.A = (Byte)m_sprEftFadeAlphaCur;
					m_sprEftFadeInc = 0;
					m_sprEftFadeOn = false;
				}
				else if (m_sprEftFadeInc < 0 && m_sprEftFadeAlphaCur < 0)
				{
					m_sprEftFadeAlphaCur = 0;
					m_sprRGBA.A = (Byte)m_sprEftFadeAlphaCur;
					m_sprEftFadeInc = 0;
					m_sprEftFadeOn = false;
				}
			}

			if (m_sprEftScrollOn)
			{
				m_sprEftScrollXCur = m_sprEftScrollXCur + m_sprEftScrollXInc;
				// Each offset wraps back by one texture width or height once it exceeds it,
				// keeping it small while the wrap sampler repeats the texture.
				if (m_sprEftScrollXCur > m_texWidth)
				{
					m_sprEftScrollXCur -= m_texWidth;
				}
				m_sprEftScrollYCur = m_sprEftScrollYCur + m_sprEftScrollYInc;
				if (m_sprEftScrollYCur > m_texHeight)
				{
					m_sprEftScrollYCur -= m_texHeight;
				}
			}

			if (m_sprEftMoveSinOn)
			{
				m_sprEftMoveSinTimer = m_sprEftMoveSinTimer + m_sprEftMoveSinTimerInc;
				// Both axes share one phase, so the sprite swings along a straight line:
				// amplitudes 10 and 5 give offsets from (-10, -5) to (10, 5).
				if (m_sprEftMoveSinTimer > 360)
				{
					m_sprEftMoveSinTimer -= 360;
				}
				m_sprEftMoveSinDecX = ((float)Math.Sin(MathHelper.ToRadians(m_sprEftMoveSinTimer))) * m_sprEftMoveSinAmpX;
				m_sprEftMoveSinDecY = ((float)Math.Sin(MathHelper.ToRadians(m_sprEftMoveSinTimer))) * m_sprEftMoveSinAmpY;
			}

			if (m_sprEftFlipOn)
			{
				m_sprEftFlipTimer = m_sprEftFlipTimer + m_sprEftFlipTimerInc;
				// When the timer passes 180 the effect switches off; the scale computed on this
				// last step goes unused because Display then falls back to m_sprScaleX and
				// m_sprScaleY.
				if (m_sprEftFlipTimer >180)
				{
					m_sprEftFlipOn = false;
				}
				
				m_sprEftFlipScaleX = ((float)-Math.Sin(MathHelper.ToRadians(m_sprEftFlipTimer))) * (m_sprEftFlipScaleXMax-m_sprEftFlipScaleXMin) + m_sprEftFlipScaleXMax;
				m_sprEftFlipScaleY = ((float)-Math.Sin(MathHelper.ToRadians(m_sprEftFlipTimer))) * (m_sprEftFlipScaleYMax-m_sprEftFlipScaleYMin) + m_sprEftFlipScaleYMax;
			}
		}

		// Spécifie que l'on va envoyer un sprite dans l'affichage en Z-Sort
		public void Ark_SprDisplayToZSort()
		{
			// Only queues the sprite; it is drawn when CLASS_ZSORT.Ark_ZSortDisplay walks its
			// buckets.
			CLASS_ZSORT.Ark_ZSortAdd(this);
		}

		/// <summary>
		/// Each sprite opens and closes its own Immediate batch, so sprites draw in call order and
		/// the render and sampler states set after Begin apply to this single Draw.
		/// </summary>
		public void Ark_SprDisplay()
		{
			Vector2 position = Vector2.Zero;
			Vector2 origin = Vector2.Zero;
			Vector2 spriteScale = Vector2.Zero;
			Rectangle rectangle = Rectangle.Empty;
			SpriteEffects flip = SpriteEffects.None;

			// to reset RenderState changed by SpriteBatch.End()
			m_spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);

			// Animation and effects advance inside the draw call, so a sprite that is not
			// displayed stays frozen.
			if ((m_sprFlg & FLG_GPH.AUTOPLAY) != 0)
			{
				Ark_SprAnimPlay();
			}

			Ark_SprProcessEffect();

			position.X = m_sprX + m_sprEftMoveSinDecX;
			position.Y = m_sprY + m_sprEftMoveSinDecY;

			if (m_sprEftFlipOn)
			{
				spriteScale.X = m_sprEftFlipScaleX;
				spriteScale.Y = m_sprEftFlipScaleY;
			}
			else
			{
				spriteScale.X = m_sprScaleX;
				spriteScale.Y = m_sprScaleY;
			}

			if ((m_sprFlg & FLG_GPH.FLIPH) != 0)
			{
				flip |= SpriteEffects.FlipHorizontally;
			}
			if ((m_sprFlg & FLG_GPH.FLIPV) != 0)
			{
				flip |= SpriteEffects.FlipVertically;
			}

			// prepares the rectangle for the Draw function
			rectangle.X = (int)((m_sprFrmCur * m_sprFrmWidth) + m_sprEftScrollXCur);
			rectangle.Y = (int)m_sprEftScrollYCur;
			rectangle.Width = m_sprFrmWidth;
			rectangle.Height = m_sprFrmHeight;
			while (rectangle.X >= m_texWidth)
			{
				rectangle.X = rectangle.X - m_texWidth;
				rectangle.Y = rectangle.Y + m_sprFrmHeight;
			}
			
			// Calc de l'origine
			origin.X = m_sprOriginX;
			origin.Y = m_sprOriginY;

			// Blendstate Additif ou Classic
			if (m_sprAdditive)
			{
				m_texture.GraphicsDevice.RenderState.AlphaBlendEnable = true;
				m_texture.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
				m_texture.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
			}
			else
			{
				m_texture.GraphicsDevice.RenderState.AlphaBlendEnable = true;
				m_texture.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
				m_texture.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
			}

			// Wrap sampling lets a scrolled rectangle run past the texture edge and repeat the
			// image; clamping otherwise stops edges from sampling the opposite side.
			if (m_sprEftScrollOn)
			{
				m_texture.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
			}
			else
			{
				m_texture.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
			}

			// display the gph
			m_spriteBatch.Draw(m_texture, position, rectangle, m_sprRGBA, m_sprRotationDisplay, origin, spriteScale, flip, m_sprZDisplay);

			// called to to reset the RenderState
			m_spriteBatch.End();
		}
		#endregion
		/// <summary>
		/// These CLASS_GPH properties read and write the matching sprite members directly, so
		/// m_gphZ and m_gphRotation carry the same units as m_sprZ and m_sprRotation.
		/// </summary>
		public override float m_gphX
		{
			get
			{
				return m_sprX;
			}
			set
			{
				m_sprX = value;
			}
		}
		public override float m_gphY
		{
			get
			{
				return m_sprY;
			}
			set
			{
				m_sprY = value;
			}
		}
		public override float m_gphZ
		{
			get
			{
				return m_sprZ;
			}
			set
			{
				m_sprZ = value;
			}
		}
		public override float m_gphScaleX
		{
			get
			{
				return m_sprScaleX;
			}
			set
			{
				m_sprScaleX = value;
			}
		}
		public override float m_gphScaleY
		{
			get
			{
				return m_sprScaleY;
			}
			set
			{
				m_sprScaleY = value;
			}
		}
		public override float m_gphRotation
		{
			get
			{
				return m_sprRotation;
			}
			set
			{
				m_sprRotation = value;
			}
		}
		public override FLG_GPH m_gphFlg
		{
			get
			{
				return m_sprFlg;
			}
			set
			{
				m_sprFlg = value;
			}
		}
		public override uint m_gphRGBAHexa
		{
			get
			{
				return m_sprRGBAHexa;
			}
			set
			{
				m_sprRGBAHexa = value;
			}
		}
		public override int m_gphFrmCur
		{
			get
			{
				return m_sprFrmCur;
			}
			set
			{
				m_sprFrmCur = value;
			}
		}
		public override int m_gphFrmNb
		{
			get
			{
				return m_sprFrmNb;
			}
			set
			{
				m_sprFrmNb = value;
			}
		}
		public override float m_gphVectX
		{
			get
			{
				return m_sprVectX;
			}
			set
			{
				m_sprVectX = value;
			}
		}
		public override float m_gphVectY
		{
			get
			{
				return m_sprVectY;
			}
			set
			{
				m_sprVectY = value;
			}
		}
		public override float m_gphSpeed
		{
			get
			{
				return m_sprSpeed;
			}
			set
			{
				m_sprSpeed = value;
			}
		}
		/// <summary>
		/// Uses the copy constructor, so the clone shares the loaded texture.
		/// </summary>
		public override CLASS_GPH Ark_GphClone()
		{
			return new CLASS_SPR(this);
		}
		public override void Ark_GphSetAdditive(bool _additive)
		{
			Ark_SprSetAdditive(_additive);
		}
		public override void Ark_GphDisplay()
		{
			Ark_SprDisplay();
		}
	}
}
