/*
 * Checks sprite and font effects against the shared harness's graphics device. A fade is stepped
 * past its length to confirm it stops exactly on its limit. Additive blending is checked by
 * drawing onto a gray render target and reading the pixels back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using LowLevel;
using static Puzzle.Tests.GameHarness;

namespace Puzzle.Tests
{
    public class SpriteTests
    {
        [Fact]
        public void FadeEndsOnItsLimitFromAnyAlpha()
        {
            CLASS_SPR spr = new CLASS_SPR("PU_fade", TheGame.Content, TheGame.m_spriteBatch);
            spr.m_sprRGBA.A = 100;
            // The fade starts from alpha 100 rather than 255. Forty steps of a 30-step fade-out
            // must leave alpha at 0 and switch the effect off.
            spr.Ark_SprSetEffectFadeOut(30);
            spr.m_sprEftFadeOn = true;
            for (int i = 0; i < 40; i++)
            {
                spr.Ark_SprProcessEffect();
            }
            Assert.False(spr.m_sprEftFadeOn);
            Assert.Equal(0, spr.m_sprRGBA.A);

            spr.m_sprRGBA.A = 100;
            // A fade-in from the same middle value must end at exactly 255.
            spr.Ark_SprSetEffectFadeIn(30);
            spr.m_sprEftFadeOn = true;
            for (int i = 0; i < 40; i++)
            {
                spr.Ark_SprProcessEffect();
            }
            Assert.Equal(255, spr.m_sprRGBA.A);
        }

        [Fact]
        public void AdditiveSpriteAndTextAddToWhatIsBeneath()
        {
            GraphicsDevice device = TheGame.GraphicsDevice;
            CLASS_SPR spr = new CLASS_SPR("PU_Particules/PUPA_brique", TheGame.Content, TheGame.m_spriteBatch) { m_sprX = 100, m_sprY = 100 };
            CLASS_FNT fnt = new CLASS_FNT("PU_Game/PUGA_font_score", TheGame.Content, TheGame.m_spriteBatch) { m_fntX = 300, m_fntY = 80 };
            fnt.m_fntText = "GREAT!";
            spr.m_sprRGBA = Color.Red;
            fnt.m_fntRGBA = Color.Red;
            spr.Ark_GphSetAdditive(true);
            fnt.Ark_GphSetAdditive(true);

            // On this 640 by 200 target, the sprite at x=100 falls in the left 200 columns and the
            // text at x=300 falls in the rest, which the loop separates with i % 640.
            RenderTarget2D cible = new RenderTarget2D(device, 640, 200);
            device.SetRenderTarget(cible);
            device.Clear(Color.Gray);
            spr.Ark_SprDisplay();
            fnt.Ark_FntDisplay();
            device.SetRenderTarget(null);
            Color[] pixels = new Color[640 * 200];
            cible.GetData(pixels);

            // Both drawn in red, and nothing beneath them darkened
            bool sprite = false, texte = false;
            int sombres = 0;
            for (int i = 0; i < pixels.Length; i++)
            {
                // Red raises R above gray. Additive red adds nothing to G, so any pixel whose G is
                // below gray means the blend darkened what was beneath.
                if (pixels[i].R > Color.Gray.R + 20)
                {
                    sprite |= i % 640 < 200;
                    texte |= i % 640 >= 200;
                }
                if (pixels[i].G < Color.Gray.G)
                {
                    sombres++;
                }
            }
            Assert.True(sprite && texte);
            Assert.Equal(0, sombres);
        }
    }
}
