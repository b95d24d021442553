/*
 * Base for screen components: each starts with m_retour at AUCUN and must implement Display.
 */
using Microsoft.Xna.Framework;

namespace LowLevel
{
    public abstract class CLASS_GAMECOMPONENT : GameComponent
    {
        public PU_RETOUR m_retour;

        public CLASS_GAMECOMPONENT(Game game)
            : base(game)
        {
            m_retour = PU_RETOUR.AUCUN;
        }

        public abstract void Display();
    }
}
