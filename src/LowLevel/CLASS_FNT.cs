/*
 * Draws one text string with an XNA SpriteFont as a CLASS_GPH graphic, so code that handles
 * CLASS_GPH objects can move, scale, tint, clone and depth-sort text like other graphics. The
 * public properties take position, scale, Z, rotation in degrees and a packed colour word, and
 * convert them into the forms DrawString takes. Callers load a font, set the text so the origin is
 * centred, then either draw at once with Ark_FntDisplay or hand the object to CLASS_ZSORT. The
 * m_gph overrides forward each base-class property and call to the matching m_fnt member.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace LowLevel
{
    internal class CLASS_FNT : CLASS_GPH
    {
        public float m_fntX { get; set; }
        public float m_fntY { get; set; }
        /// <summary>
        /// Z is kept divided by 1000 in m_fntZDisplay, which is the value passed to DrawString as
        /// layer depth; setting 500 stores 0.5 and reading returns 500.
        /// </summary>
        public float m_fntZ
        {
            get
            {
                return this.m_fntZDisplay * 1000f;
            }
            set
            {
                this.m_fntZDisplay = value / 1000f;
            }
        }
        public float m_fntScaleX { get; set; }
        public float m_fntScaleY { get; set; }
        /// <summary>
        /// Rotation is exposed in degrees but stored as radians with the sign flipped, so setting
        /// 90 stores -π/2 in m_fntRotationDisplay and reading gives 90 back.
        /// </summary>
        public float m_fntRotation
        {
            get
            {
                return -MathHelper.ToDegrees(this.m_fntRotationDisplay);
            }
            set
            {
                this.m_fntRotationDisplay = MathHelper.ToRadians(-value);
            }
        }
        /// <summary>
        /// Rotates the packed value of m_fntRGBA by one byte: the setter moves the lowest byte to
        /// the top, and the getter moves the top byte back to the bottom. Setting 0x11223344 stores
        /// 0x44112233, and the getter returns 0x11223344.
        /// </summary>
        public uint m_fntRGBAHexa
        {
            get
            {
                return this.m_fntRGBA.PackedValue << 8 & 4294967040U | this.m_fntRGBA.PackedValue >> 24 & 255U;
            }
            set
            {
                this.m_fntRGBA.PackedValue = (value >> 8 & 16777215U | value << 24 & 4278190080U);
            }
        }
        /// <summary>
        /// A null file name skips loading and leaves m_fntFont unset, so Ark_FntLoadFont must run
        /// before Ark_FntSetText or Ark_FntDisplay, both of which use the font.
        /// </summary>
        public CLASS_FNT(string _fichier, ContentManager _content, SpriteBatch _spriteBatch)
        {
            this.m_fntContent = _content;
            this.m_fntSpriteBatch = _spriteBatch;
            if (_fichier != null)
            {
                this.m_fntFont = this.m_fntContent.Load<SpriteFont>(_fichier);
            }
            this.m_fntText = null;
            this.m_fntX = 0f;
            this.m_fntY = 0f;
            this.m_fntZ = 0f;
            this.m_fntScaleX = 1f;
            this.m_fntScaleY = 1f;
            this.m_fntRotation = 0f;
            // All four bytes are 255, so byte order does not matter here: full-intensity white at
            // full alpha.
            this.m_fntRGBAHexa = uint.MaxValue;
            this.m_fntFlg = FLG_GPH.AUCUN;
            this.m_fntAdditive = false;
            this.m_fntVectX = 0f;
            this.m_fntVectY = 0f;
            this.m_fntSpeed = 0f;
            this.m_fntOriginX = 0f;
            this.m_fntOriginY = 0f;
        }
        /// <summary>
        /// Copies every setting from another instance. The content manager, sprite batch and
        /// SpriteFont are shared references rather than new objects, and Z, rotation and colour
        /// pass through their converting properties.
        /// </summary>
        public CLASS_FNT(CLASS_FNT _font)
        {
            this.m_fntContent = _font.m_fntContent;
            this.m_fntSpriteBatch = _font.m_fntSpriteBatch;
            this.m_fntFont = _font.m_fntFont;
            this.m_fntText = _font.m_fntText;
            this.m_fntX = _font.m_fntX;
            this.m_fntY = _font.m_fntY;
            this.m_fntZ = _font.m_fntZ;
            this.m_fntScaleX = _font.m_fntScaleX;
            this.m_fntScaleY = _font.m_fntScaleY;
            this.m_fntRotation = _font.m_fntRotation;
            this.m_fntRGBAHexa = _font.m_fntRGBAHexa;
            this.m_fntFlg = _font.m_fntFlg;
            this.m_fntAdditive = _font.m_fntAdditive;
            this.m_fntVectX = _font.m_fntVectX;
            this.m_fntVectY = _font.m_fntVectY;
            this.m_fntSpeed = _font.m_fntSpeed;
            this.m_fntOriginX = _font.m_fntOriginX;
            this.m_fntOriginY = _font.m_fntOriginY;
        }
        public void Ark_FntLoadFont(string _fichier)
        {
            this.m_fntFont = this.m_fntContent.Load<SpriteFont>(_fichier);
        }
        /// <summary>
        /// Besides storing the text, this recentres the origin on the measured size, so position,
        /// rotation and scale act around the middle of the string. For example, a string measuring
        /// 200 by 40 gets origin (100, 20). Writing m_fntText directly skips this recalculation.
        /// </summary>
        public void Ark_FntSetText(string _text)
        {
            Vector2 size = Vector2.Zero;
            this.m_fntText = _text;
            size = this.m_fntFont.MeasureString(this.m_fntText);
            this.m_fntOriginX = size.X / 2f;
            this.m_fntOriginY = size.Y / 2f;
        }
        public void Ark_FntSetAdditive(bool _additive)
        {
            this.m_fntAdditive = _additive;
        }
        /// <summary>
        /// Passes this object to CLASS_ZSORT.Ark_ZSortAdd instead of drawing it now.
        /// </summary>
        public void Ark_FntDisplayToZSort()
        {
            CLASS_ZSORT.Ark_ZSortAdd(this);
        }
        /// <summary>
        /// Opens and closes its own sprite batch on every call, so each string is a separate draw.
        /// </summary>
        public void Ark_FntDisplay()
        {
            Vector2 position = Vector2.Zero;
            Vector2 origin = Vector2.Zero;
            Vector2 scale = Vector2.Zero;
            SpriteEffects spriteEffects = SpriteEffects.None;
            // Immediate mode applies the batch's blend state at Begin, so the render states
            // changed below, after Begin, are the ones in force when DrawString runs.
            this.m_fntSpriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
            position.X = this.m_fntX;
            position.Y = this.m_fntY;
            scale.X = this.m_fntScaleX;
            scale.Y = this.m_fntScaleY;
            // Each flip flag adds its own SpriteEffects bit; with both set, the text is flipped
            // horizontally and vertically.
            if ((this.m_fntFlg & FLG_GPH.FLIPH) != FLG_GPH.AUCUN)
            {
                spriteEffects |= SpriteEffects.FlipHorizontally;
            }
            if ((this.m_fntFlg & FLG_GPH.FLIPV) != FLG_GPH.AUCUN)
            {
                spriteEffects |= SpriteEffects.FlipVertically;
            }
            origin.X = this.m_fntOriginX;
            origin.Y = this.m_fntOriginY;
            // Additive blending uses a destination factor of One, so the text brightens whatever
            // lies behind it; otherwise the usual InverseSourceAlpha blend is used.
            if (this.m_fntAdditive)
            {
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
            }
            else
            {
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                this.m_fntSpriteBatch.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            }
            // The layer depth has no effect on ordering within this pass, because the batch is
            // Immediate and holds a single string.
            this.m_fntSpriteBatch.DrawString(this.m_fntFont, this.m_fntText, position, this.m_fntRGBA, this.m_fntRotationDisplay, origin, scale, spriteEffects, this.m_fntZDisplay);
            this.m_fntSpriteBatch.End();
        }
        private ContentManager m_fntContent;
        private SpriteBatch m_fntSpriteBatch;
        public SpriteFont m_fntFont;
        public string m_fntText;
        public float m_fntOriginX;
        public float m_fntOriginY;
        public Color m_fntRGBA;
        public FLG_GPH m_fntFlg;
        /// <summary>
        /// Changed only by the constructors and Ark_FntSetAdditive, and read by Ark_FntDisplay to
        /// choose the blend.
        /// </summary>
        private bool m_fntAdditive;
        private float m_fntZDisplay;
        private float m_fntRotationDisplay;
        /// <summary>
        /// These are stored, copied and exposed through m_gphVectX, m_gphVectY and m_gphSpeed;
        /// nothing in this class applies them to the position.
        /// </summary>
        public float m_fntVectX;
        public float m_fntVectY;
        public float m_fntSpeed;
        /// <summary>
        /// The base-class properties below forward to the m_fnt ones, so m_gphZ and m_gphRotation
        /// go through the divide-by-1000 and degree conversions too.
        /// </summary>
        public override float m_gphX
        {
            get
            {
                return this.m_fntX;
            }
            set
            {
                this.m_fntX = value;
            }
        }
        public override float m_gphY
        {
            get
            {
                return this.m_fntY;
            }
            set
            {
                this.m_fntY = value;
            }
        }
        public override float m_gphZ
        {
            get
            {
                return this.m_fntZ;
            }
            set
            {
                this.m_fntZ = value;
            }
        }
        public override float m_gphScaleX
        {
            get
            {
                return this.m_fntScaleX;
            }
            set
            {
                this.m_fntScaleX = value;
            }
        }
        public override float m_gphScaleY
        {
            get
            {
                return this.m_fntScaleY;
            }
            set
            {
                this.m_fntScaleY = value;
            }
        }
        public override float m_gphRotation
        {
            get
            {
                return this.m_fntRotation;
            }
            set
            {
                this.m_fntRotation = value;
            }
        }
        public override FLG_GPH m_gphFlg
        {
            get
            {
                return this.m_fntFlg;
            }
            set
            {
                this.m_fntFlg = value;
            }
        }
        public override uint m_gphRGBAHexa
        {
            get
            {
                return this.m_fntRGBAHexa;
            }
            set
            {
                this.m_fntRGBAHexa = value;
            }
        }
        public override float m_gphVectX
        {
            get
            {
                return this.m_fntVectX;
            }
            set
            {
                this.m_fntVectX = value;
            }
        }
        public override float m_gphVectY
        {
            get
            {
                return this.m_fntVectY;
            }
            set
            {
                this.m_fntVectY = value;
            }
        }
        public override float m_gphSpeed
        {
            get
            {
                return this.m_fntSpeed;
            }
            set
            {
                this.m_fntSpeed = value;
            }
        }
        /// <summary>
        /// Returns a new instance built by the copy constructor, which shares the font and sprite
        /// batch with this one.
        /// </summary>
        public override CLASS_GPH Ark_GphClone()
        {
            return new CLASS_FNT(this);
        }
        public override void Ark_GphSetAdditive(bool _additive)
        {
            this.Ark_FntSetAdditive(_additive);
        }
        public override void Ark_GphDisplay()
        {
            this.Ark_FntDisplay();
        }
    }
}
