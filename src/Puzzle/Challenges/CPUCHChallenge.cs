/*
 * Builds one challenge from a type, a starting level and a numeric parameter, and formats its
 * display text from them in the constructor.
 */
namespace Puzzle.Challenges
{
    class CPUCHChallenge
    {
        public PU_CHALLENGE_TYPE m_type;
        public short m_niveauStart;
        /// <summary>
        /// Number placed in the text for the counted types (blocks, pickups, combo size, score,
        /// chapter); the fixed texts ignore it.
        /// </summary>
        public int m_param;
        public string m_text;

        public CPUCHChallenge(PU_CHALLENGE_TYPE _type, short _niveauStart, int _param)
        {
            this.m_type = _type;
            this.m_niveauStart = _niveauStart;
            this.m_param = _param;

            // A type with no case here leaves m_text null.
            switch (this.m_type)
            {
                case PU_CHALLENGE_TYPE.EXPLOSE_BRIQUE:
                    this.m_text = string.Format("Blast {0} blocks at once", m_param);
                    break;
                case PU_CHALLENGE_TYPE.COLLECTE_BONUS:
                    this.m_text = string.Format("Coins, diamonds & treasures: get {0} at once", m_param);
                    break;
                case PU_CHALLENGE_TYPE.COMBO:
                    this.m_text = string.Format("Make a X{0} combo", m_param);
                    break;
                case PU_CHALLENGE_TYPE.POINTS:
                    this.m_text = string.Format("Score {0} points", m_param);
                    break;
                case PU_CHALLENGE_TYPE.POINTS_DEV:
                    this.m_text = "Beat the developers";
                    break;
                case PU_CHALLENGE_TYPE.CLEAR_BONUS:
                    this.m_text = "Make a Clear Bonus";
                    break;
                case PU_CHALLENGE_TYPE.DEAD_0:
                    this.m_text = "Die with 0 points";
                    break;
                case PU_CHALLENGE_TYPE.NIVEAU_COMBO:
                    this.m_text = string.Format("End chapter {0} with only one chain reaction", m_param);
                    break;
            }
        }
    }
}
