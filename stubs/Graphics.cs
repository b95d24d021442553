// Stand-in for the XNA 3.1 render-state members of Microsoft.Xna.Framework.Graphics that
// MonoGame 3.8 does not have: SpriteBlendMode, SaveStateMode, SpriteBatch.Begin(blend, sort, save)
// and GraphicsDevice.RenderState, written over MonoGame's Begin and BlendState.
// In an Immediate batch, as under XNA 3.1, a blend or sampler state set after Begin is the one the
// next Draw uses; a Deferred batch sets its own states again when End draws.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    public enum SaveStateMode
    {
        None,
        SaveState
    }

    public static class XnaGraphicsExtensions
    {
        extension(SpriteBatch spriteBatch)
        {
            public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
            {
                BlendState blend = BlendState.Opaque;
                if (blendMode == SpriteBlendMode.AlphaBlend)
                {
                    blend = BlendState.NonPremultiplied;
                }
                else if (blendMode == SpriteBlendMode.Additive)
                {
                    blend = BlendState.Additive;
                }
                spriteBatch.Begin(sortMode, blend);
            }
        }

        extension(GraphicsDevice device)
        {
            public RenderState RenderState => new RenderState(device);
        }
    }

    /// <summary>
    /// Each set picks the MonoGame BlendState made of the blend enable, source and destination
    /// last set.
    /// </summary>
    public class RenderState
    {
        static bool m_alphaBlendEnable = true;
        static Blend m_sourceBlend = Blend.SourceAlpha;
        static Blend m_destinationBlend = Blend.InverseSourceAlpha;
        static readonly Dictionary<(Blend, Blend), BlendState> m_blendStates = new Dictionary<(Blend, Blend), BlendState>();

        readonly GraphicsDevice m_device;

        internal RenderState(GraphicsDevice device)
        {
            m_device = device;
        }

        public bool AlphaBlendEnable
        {
            set { m_alphaBlendEnable = value; Apply(); }
        }

        public Blend SourceBlend
        {
            set { m_sourceBlend = value; Apply(); }
        }

        public Blend DestinationBlend
        {
            set { m_destinationBlend = value; Apply(); }
        }

        void Apply()
        {
            if (!m_alphaBlendEnable)
            {
                m_device.BlendState = BlendState.Opaque;
                return;
            }
            if (!m_blendStates.TryGetValue((m_sourceBlend, m_destinationBlend), out BlendState state))
            {
                state = new BlendState
                {
                    ColorSourceBlend = m_sourceBlend,
                    AlphaSourceBlend = m_sourceBlend,
                    ColorDestinationBlend = m_destinationBlend,
                    AlphaDestinationBlend = m_destinationBlend
                };
                m_blendStates[(m_sourceBlend, m_destinationBlend)] = state;
            }
            m_device.BlendState = state;
        }
    }
}
