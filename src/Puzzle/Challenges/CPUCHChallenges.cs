/*
 * Builds a fixed table of sixteen challenge definitions in static storage and exposes the one
 * picked by a static index. CPUCH_Initialisation must run before m_challenge is read with a
 * non-negative index, because m_challenges stays null until then. Callers choose a challenge by
 * setting m_challengeNum; a negative value means no challenge is active, and the property then
 * yields null.
 */
using LowLevel;

namespace Puzzle.Challenges
{
    class CPUCHChallenges
    {
        /// <summary>
        /// Filled only by CPUCH_Initialisation; an entry's array position is the number that
        /// m_challengeNum selects.
        /// </summary>
        public static CPUCHChallenge[] m_challenges;
        /// <summary>
        /// Set to 16 by CPUCH_Initialisation and used as the array length.
        /// </summary>
        public static int m_challengesNb;
        /// <summary>
        /// Defaults to 0 as a static int, so it must be set to a negative value to mean no
        /// challenge.
        /// </summary>
        public static int m_challengeNum;
        
        /// <summary>
        /// There is no upper-bound check, so an index at or above m_challengesNb throws
        /// IndexOutOfRangeException rather than returning null.
        /// </summary>
        public static CPUCHChallenge m_challenge
        {
            get
            {
                if(m_challengeNum >= 0)
                    return m_challenges[m_challengeNum];
                return null;
            }
        }
        
        /// <summary>
        /// Each call allocates a new array, so references that callers fetched earlier still point
        /// to the previous objects.
        /// </summary>
        public static void CPUCH_Initialisation()
        {
            // Adding a challenge means raising this count too, since each assignment below writes
            // to a fixed index.
            m_challengesNb = 16;
            
            m_challenges = new CPUCHChallenge[m_challengesNb];
            
            //-------------------------------------------------
            m_challenges[0] = new CPUCHChallenge(PU_CHALLENGE_TYPE.EXPLOSE_BRIQUE, 11, 7);
            
            //-------------------------------------------------
            m_challenges[1] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COMBO, 11, 2);
            
            //-------------------------------------------------
            m_challenges[2] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COLLECTE_BONUS, 12, 3);
            
            //-------------------------------------------------
            m_challenges[3] = new CPUCHChallenge(PU_CHALLENGE_TYPE.POINTS, 11, 10000);
            
            //-------------------------------------------------
            m_challenges[4] = new CPUCHChallenge(PU_CHALLENGE_TYPE.DEAD_0, 13, 0);
            
            //-------------------------------------------------
            m_challenges[5] = new CPUCHChallenge(PU_CHALLENGE_TYPE.EXPLOSE_BRIQUE, 12, 9);
            
            //-------------------------------------------------
            m_challenges[6] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COMBO, 11, 4);
            
            //-------------------------------------------------
            m_challenges[7] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COLLECTE_BONUS, 12, 5);
            
            //-------------------------------------------------
            m_challenges[8] = new CPUCHChallenge(PU_CHALLENGE_TYPE.POINTS, 12, 25000);
            
            //-------------------------------------------------
            m_challenges[9] = new CPUCHChallenge(PU_CHALLENGE_TYPE.CLEAR_BONUS, 12, 0);
            
            //-------------------------------------------------
            m_challenges[10] = new CPUCHChallenge(PU_CHALLENGE_TYPE.EXPLOSE_BRIQUE, 13, 10);
            
            //-------------------------------------------------
            m_challenges[11] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COMBO, 11, 10);
            
            //-------------------------------------------------
            m_challenges[12] = new CPUCHChallenge(PU_CHALLENGE_TYPE.COLLECTE_BONUS, 12, 8);
            
            //-------------------------------------------------
            m_challenges[13] = new CPUCHChallenge(PU_CHALLENGE_TYPE.POINTS, 13, 50000);
            
            //-------------------------------------------------
            m_challenges[14] = new CPUCHChallenge(PU_CHALLENGE_TYPE.NIVEAU_COMBO, 5, 5);
            
            //-------------------------------------------------
            m_challenges[15] = new CPUCHChallenge(PU_CHALLENGE_TYPE.POINTS_DEV, 11, 600000);
        }
    }
}
