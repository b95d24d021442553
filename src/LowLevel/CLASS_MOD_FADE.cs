/*
 * Provides one shared fade whose alpha is ramped by Update between 0 and 255. Mod_FadeInit creates
 * the single instance and stores it in m_fade. Every static member works through m_fade, so
 * Mod_FadeInit must run before any of them. A start call sets a step for each update. Each Update
 * call adds the step to the alpha and copies the result into the quad vertices and the fade
 * sprite. The step is zeroed once a bound is reached, and m_fadeIsFading reports whether a step is
 * still set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using LowLevel;

namespace LowLevel
{
    class CLASS_MOD_FADE : DrawableGameComponent
    {
        /// <summary>
        /// The single shared instance, set by the private constructor; the static API and
        /// m_fadeIsFading dereference it.
        /// </summary>
        static public CLASS_MOD_FADE m_fade;

        BasicEffect            m_basicEffect;
        VertexPositionColor[]  m_vertices;
        VertexDeclaration      m_vertexDeclaration;

        CLASS_SPR              m_sprFade;
        /// <summary>
        /// Opacity is kept as a float from 0 to 255 so that fractional steps add up. It is cast to
        /// byte only when applied, and it is in range by then because Update clamps it first.
        /// </summary>
        float                  m_fadeAlpha;
        /// <summary>
        /// Signed alpha change for each Update call: a negative value fades in, a positive value
        /// fades out, and zero means idle.
        /// </summary>
        float                  m_fadeInc;

        public static bool m_fadeIsFading
        {
            // True while a ramp is running; it turns false on the Update that clamps the alpha to
            // its bound.
            get { return (m_fade.m_fadeInc != 0); }
        }

        private CLASS_MOD_FADE(Game game, ContentManager _content, SpriteBatch _spriteBatch)
            : base(game)
        {
            m_fade = this;

            m_vertices = new VertexPositionColor[4];
            // Starts fully opaque with no ramp, so the alpha stays at 255 until a fade-in is
            // started.
            m_fadeAlpha = 255;
            m_fadeInc = 0;

            m_sprFade = new CLASS_SPR("PU_fade", _content, _spriteBatch);
        }     // CLASS_MOD_FADE


        //----------------------------------------
        //
        //  Initialisation du mod fade

        static public void Mod_FadeInit(Game _game, ContentManager _content, SpriteBatch _spriteBatch)
        {
            m_fade = new CLASS_MOD_FADE(_game, _content, _spriteBatch);
        }     // Mod_FadeInit


        //----------------------------------------
        //
        //  Initialisation du mod fade

        public override void Initialize()
        {
            base.Initialize();

            //we initialize our BasicEffect
            m_basicEffect = new BasicEffect(GraphicsDevice);
            //we enable the use of vertex color in the BasicEffect object
            m_basicEffect.VertexColorEnabled = true;
            //we make our code write on the whole screen.


            m_basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, 0, 0, 1);


            //we take the vertex declaration of our VertexPositionColor.
            m_vertexDeclaration = VertexPositionColor.VertexDeclaration;

            // Corners of a 1280 by 720 rectangle, in bottom-left, top-left, bottom-right,
            // top-right order.
            m_vertices[0].Position = new Vector3(0, 720, 0);
            m_vertices[0].Color.PackedValue = (ushort)((int)m_fadeAlpha << 24);
            m_vertices[1].Position = new Vector3(0, 0, 0);
            m_vertices[1].Color.PackedValue = (ushort)((int)m_fadeAlpha << 24);
            m_vertices[2].Position = new Vector3(1280, 720, 0);
            m_vertices[2].Color.PackedValue = (ushort)((int)m_fadeAlpha << 24);
            m_vertices[3].Position = new Vector3(1280, 0, 0);
            m_vertices[3].Color.PackedValue = (ushort)((int)m_fadeAlpha << 24);

            // Centred on a 1280 by 720 area; the 80 by 45 scale has the same 16:9 ratio.
            m_sprFade.m_sprX = 640f;
            m_sprFade.m_sprY = 360f;
            m_sprFade.m_sprZ = 0;
            m_sprFade.m_sprScaleX = 80f;
            m_sprFade.m_sprScaleY = 45f;
        }     // Initialize


        //----------------------------------------
        //
        //  Initialisation du FADEIN

        static public void Mod_FadeStartFadeIn(int _duree)
        {
            if (_duree != 0)
            {
                // Example: a _duree of 30 gives a step of -8.5, so from 255 the alpha reaches 0
                // after 30 updates. The ramp is cleared on the 31st update, when the sum drops
                // below 0 and is clamped. A zero duration uses one full step instead of dividing
                // by zero. A negative _duree gives a positive step, which fades out.
                m_fade.m_fadeInc = -255f / _duree;
            }
            else
            {
                m_fade.m_fadeInc = -255f;
            }
        }     // Mod_FadeStartFadeIn


        //----------------------------------------
        //
        //  Initialisation du FADEOUT

        static public void Mod_FadeStartFadeOut(int _duree)
        {
            if (_duree != 0)
            {
                // Same arithmetic with a positive step, so 30 updates take the alpha from 0 to
                // 255. A running fade-in is replaced, not finished, because only the step changes
                // and the alpha goes on from its current value.
                m_fade.m_fadeInc = 255f / _duree;
            }
            else
            {
                m_fade.m_fadeInc = 255f;
            }
        }     // Mod_FadeStartFadeOut


        //----------------------------------------
        //
        // Update de base d'FENDEVIA

        public override void Update(GameTime gameTime)
        {

            // Only the sign of the step picks a branch. With a zero step nothing is touched, so
            // the vertices and the sprite keep their last alpha.
            if (m_fadeInc < 0)
            {
                // Writes to the console on every Update while a ramp runs.
                System.Console.Write("FADING IN\n");
                m_fadeAlpha += m_fadeInc;
                if (m_fadeAlpha < 0)
                {
                    m_fadeAlpha = 0;
                    m_fadeInc = 0;
                }
                m_vertices[0].Color.A = (byte)m_fadeAlpha;
                m_vertices[1].Color.A = (byte)m_fadeAlpha;
                m_vertices[2].Color.A = (byte)m_fadeAlpha;
                m_vertices[3].Color.A = (byte)m_fadeAlpha;
                m_sprFade.m_sprRGBA.A = (byte)m_fadeAlpha;
            }
            else if (m_fadeInc > 0)
            {
                System.Console.Write("FADING OUT\n");
                m_fadeAlpha += m_fadeInc;
                if (m_fadeAlpha > 255)
                {
                    m_fadeAlpha = 255;
                    m_fadeInc = 0;
                }
                m_vertices[0].Color.A = (byte)m_fadeAlpha;
                m_vertices[1].Color.A = (byte)m_fadeAlpha;
                m_vertices[2].Color.A = (byte)m_fadeAlpha;
                m_vertices[3].Color.A = (byte)m_fadeAlpha;
                m_sprFade.m_sprRGBA.A = (byte)m_fadeAlpha;
            }


            base.Update(gameTime);
        }     // Update CLASS_MOD_FADE


        //----------------------------------------
        //
        // Draw de base d'FENDEVIA

        public override void Draw(GameTime gameTime)
        {


            base.Draw(gameTime);
        }     // Draw CLASS_MOD_FADE


        //----------------------------------------
        //
        // Début du POST TRAITEMENT
        //  A pointer dans le GamePuzzle.cs

        public void Display()
        {


            // Queues the fade sprite at z 0 with the alpha set by the last Update.
            m_sprFade.Ark_SprDisplayToZSort();
        }     // Display CLASS_MOD_FADE

    }
}
