/*
 * Builds and steps through a sequence of difficulty stages ("paliers") for the puzzle game, one
 * sequence per game preset. The static CPUGAPaliers_CreatePalierPreset picks a private builder by
 * number. Each builder sizes a new object, fills every stage with a speed-increment value, a score
 * threshold, an optional hint number, per-brick-type percentages and "new item" flags, then calls
 * CPUGAPaliers_Init to cache the percentage total of stage 0. During play, CPUGAPaliers_NextPalier
 * advances m_palierCur and refreshes that cached total. Reads go through m_palier, which stays on
 * the last stage once the counter runs past it.
 */
namespace Puzzle.Jeu
{
    internal class CPUGAPaliers
    {
        /// <summary>
        /// One entry per stage, sized by the constructor. Each entry owns two 11-slot arrays
        /// indexed by the integer value of PU_GAME_BRIQUE_TYPE: a float weight per brick type and a
        /// bool new-item flag per brick type.
        /// </summary>
        private STRUCT_PALIER[] m_paliers;

        /// <summary>
        /// Stage count given to the constructor; it is the length of m_paliers. It is public and
        /// never re-checked, so changing it after construction desynchronises it from the array
        /// length.
        /// </summary>
        public int m_paliersNb;
        /// <summary>
        /// Zero-based index of the current stage. It is not clamped: NextPalier keeps incrementing
        /// it past m_paliersNb - 1, and only the m_palierCurLimite accessor clamps it for array
        /// reads. Writing it directly leaves m_palierTotalPourcent stale until CPUGAPaliers_Init or
        /// CPUGAPaliers_NextPalier runs.
        /// </summary>
        public int m_palierCur; // Le palier courant.
        /// <summary>
        /// Cached sum of the current stage's 11 brick-type percentages, filled by
        /// CPUGAPaliers_GetTotalPourcent. The values are not normalised to 100, so this total can
        /// be larger. For example, RUSH stage 0 gives 4 × 25 + 8 + 8 = 116.
        /// </summary>
        public float m_palierTotalPourcent; // Le pourcentage totale pour le palier en cours. (de couleur du More Dots).

        //============================================================================
        /**
         * Renvoi le palier limite (une fois tous les paliers terminés le joueur reste a ce niveau.
         * @method palierCurLimite [private, int] retour du niveau limite.
         * @return Le niveau limite.
         */
        private int m_palierCurLimite
        {
            // Clamps the counter to the last valid index so reads past the end stay on the final
            // stage. With 4 stages, m_palierCur 2 gives 2, while 4 or 7 both give 3. It assumes at
            // least one stage; with m_paliersNb 0 the result is -1, which no array index accepts.
            get { return m_palierCur >= m_paliersNb ? m_paliersNb - 1 : m_palierCur; }
        }
        //============================================================================
        /**
         * Retourne la structure du palier courant.
         * @method m_palier [public STRUCT_PALIER] la structure.
         * @return La structure du palier courant.
         */
        public STRUCT_PALIER m_palier
        {
            // Every per-stage read (new-item flags, percentage totals) goes through this clamped
            // index. Once the player has passed every stage, the last stage's settings keep
            // applying for as long as play continues.
            get { return m_paliers[m_palierCurLimite]; }
        }
        //============================================================================
        /**
         * Retourne le pourcentage d'avancement du palier en cours.
         * @method m_pourcentStep [public float] de l'avancement.
         * @return Le pourcentage d'avancement.
         */
        public float m_pourcentStep
        {
            // Fraction of the whole sequence that one stage represents, computed in float. With 4
            // stages it is 0.25; with 10 stages it is 0.1. A count of 0 yields float infinity
            // rather than an exception.
            get { return 1.0f / m_paliersNb; }
        }
        //============================================================================
        /**
         * Retourne le pourcentage d'avancement du passage de niveau
         * @method m_pourcentAvancement [public float] le pourcentage
         * @return Le pourcentage.
         */
        public float m_pourcentAvancement
        {
            // Uses the raw, unclamped counter, so it reports how many stages have been completed.
            // With 4 stages and m_palierCur 2, it gives 0.25 × 2 × 100 = 50. With m_palierCur
            // equal to m_paliersNb, it gives 100.
            get { return m_pourcentStep * m_palierCur * 100.0f; }
        }
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres de NORMAL MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset1()
        {
            // Four stages, indices 0 to 3. Every SetPalier and percentage call below must use an
            // index in that range, or the array access throws.
            CPUGAPaliers paliers = new CPUGAPaliers(4);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- C'est parti
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 250);
            // Stage 0 needs a score of 250 with speed step 0.02 and no hint, because the
            // three-argument overload passes -1. Only the four N_ colours get weight, so the total
            // is 4 × 25 = 100; every other type keeps the 0 set by the constructor.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);

            //------------------------------------------------------- La "+"
            paliers.CPUGAPaliers_SetPalier(1, 0.02f, 500, 1);
            // Stage 1 (score 500, step 0.02, hint 1) lowers each colour to 22.5 and adds B_SILVER
            // at 10. The total is 22.5 × 4 + 10 = 100.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 10.0f);
            // The flag is set only in stage 1's array. CPUGAPaliers_GetNewItemState reports true
            // for B_SILVER only while stage 1 is current, or until CPUGAPaliers_SetNewItemState
            // clears it.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, true);

            //------------------------------------------------------- La "G"
            paliers.CPUGAPaliers_SetPalier(2, 0.01f, 1250);
            // Stage 2 (score 1250, step 0.01, no hint) splits 10 points between B_SILVER and
            // B_GOLD at 5 each, giving a total of 90 + 5 + 5 = 100.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 22.50f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 5.0f);
            // B_GOLD is flagged as new only in stage 2; stage 3 below gives it weight but leaves
            // its flag false.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, true);

            //------------------------------------------------------- La "+" | "G"
            paliers.CPUGAPaliers_SetPalier(3, 0.01f, 2000, 2);
            // Final stage 3 (score 2000, step 0.01, hint 2) moves to 21 per colour and 8 each for
            // silver and gold: 84 + 16 = 100. As the last index, it stays in force once
            // m_palierCur passes 3.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 21.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 21.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 21.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 21.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // The Init call above ran while the constructor's m_palierCur was still 0, so the
            // object is returned with stage 0's total (100) already cached.
            return paliers;
        }
        //============================================================================
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres de RUSH MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset2()
        {
            // Six stages, indices 0 to 5. Unlike the previous preset, stage 0 here already
            // includes bonus types, so totals start above 100.
            CPUGAPaliers paliers = new CPUGAPaliers(6);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- C'est parti
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 5000);
            // Stage 0 needs 5000 with step 0.02 and no hint. The four colours at 25 plus B_SILVER
            // and B_GOLD at 8 each give a total of 116.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);

            //------------------------------------------------------- La "P"
            paliers.CPUGAPaliers_SetPalier(1, 0.01f, 2500, 3);
            // Stage 1 uses a lower threshold of 2500 than stage 0, with step 0.01 and hint 3.
            // Silver and gold rise to 15, and P_ECLAIR appears at 5: 100 + 30 + 5 = 135. No
            // new-item flag is set for P_ECLAIR here.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 15.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_GOLD, 15.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 5.0f);

            //------------------------------------------------------- La "U"
            paliers.CPUGAPaliers_SetPalier(2, 0.02f, 5000, 4);
            // Stage 2 (score 5000, step 0.02, hint 4) drops silver and gold back to 8 while
            // keeping P_ECLAIR at 5, for a total of 100 + 16 + 5 = 121.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 5.0f);
            
            //------------------------------------------------------- La "PU"
            paliers.CPUGAPaliers_SetPalier(3, 0.02f, 7000);
            // Stage 3 (score 7000, step 0.02, no hint) differs from stage 2 only in P_ECLAIR at 6,
            // for a total of 122.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);

            //------------------------------------------------------- La "RU"
            paliers.CPUGAPaliers_SetPalier(4, 0.01f, 8500);
            // Stage 4 (score 8500, step 0.01) gives 9 each to silver, gold, B_DIAMOND and
            // P_ECLAIR: 100 + 36 = 136.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 9.0f);
            // Stage 4 is the only stage in this preset with a new-item flag, and it is for
            // B_DIAMOND.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_DIAMOND, true);
            //------------------------------------------------------- La "RUSH TIME"
            paliers.CPUGAPaliers_SetPalier(5, 0.01f, 10000);
            // Last stage 5 (score 10000, step 0.01) uses 10 for each of the four bonus types,
            // giving 140. It remains current after m_palierCur goes past 5.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_SILVER, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_GOLD, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 116 cached by the Init call above.
            return paliers;
        }
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres de CLASSIC MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset3()
        {
            // Five stages, indices 0 to 4.
            CPUGAPaliers paliers = new CPUGAPaliers(5);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- toutes couleurs + bonus
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 6000);
            // Stage 0 needs 6000 with step 0.02. Four bonus types at 5 each join the colours: 100
            // + 20 = 120.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_GOLD, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 5.0f);

            //------------------------------------------------------- + power bricks
            paliers.CPUGAPaliers_SetPalier(1, 0.02f, 7000, 5);
            // Stage 1 (score 7000, step 0.02, hint 5) raises each of the four bonus types to 6,
            // for a total of 124.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_GOLD, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);

            //------------------------------------------------------- +bonus 
            paliers.CPUGAPaliers_SetPalier(2, 0.02f, 8000);
            // Stage 2 (score 8000, step 0.02) adds B_TREASURE at 2. The total is 100 + 7 + 7 + 5 +
            // 2 + 7 = 128.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_TREASURE, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);
            // B_TREASURE is flagged new in stage 2 only; stages 3 and 4 raise its weight but leave
            // its flag false.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_TREASURE, true);

            //------------------------------------------------------- + power bricks
            paliers.CPUGAPaliers_SetPalier(3, 0.02f, 9000, 6);
            // Stage 3 (score 9000, step 0.02, hint 6) has a total of 100 + 8 + 8 + 5 + 3 + 8 =
            // 132.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_TREASURE, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 8.0f);

            //------------------------------------------------------- panic time !
            paliers.CPUGAPaliers_SetPalier(4, 0.02f, 20000);
            // Last stage 4 needs 20000 with step 0.02. Its total is 100 + 9 + 9 + 5 + 4 + 9 = 136,
            // and it stays in force after the counter passes index 4.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_TREASURE, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 9.0f);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 120 cached.
            return paliers;
        }
        //============================================================================

        /// <summary>
        /// Remplit les paliers des parametres de TIMED MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset4()
        {
            // Seven stages, indices 0 to 6. Every stage of this preset uses five colours,
            // including N_VIOLETTE, at 20 each.
            CPUGAPaliers paliers = new CPUGAPaliers(7);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- toutes couleurs + bonus
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 5000);
            // Stage 0 needs 5000 with step 0.02. Five colours at 20 plus silver, gold and P_ECLAIR
            // at 5 each give 100 + 15 = 115.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_GOLD, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 5.0f);

            //------------------------------------------------------- + virgules
            paliers.CPUGAPaliers_SetPalier(1, 0.01f, 6000);
            // Stage 1 (score 6000, step 0.01, no hint) raises the three bonus types to 6 and adds
            // P_TIMER at 5: 100 + 18 + 5 = 123.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_GOLD, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_TIMER, 5.0f);
            // P_TIMER is flagged new in stage 1 only.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_TIMER, true);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(2, 0.02f, 7000, 7);
            // Stage 2 (score 7000, step 0.02, hint 7) puts all four bonus types at 7, for a total
            // of 128.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_TIMER, 7.0f);

            //------------------------------------------------------- + power bricks
            paliers.CPUGAPaliers_SetPalier(3, 0.01f, 8000);
            // Stage 3 (score 8000, step 0.01) puts all four bonus types at 8, for a total of 132.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);

            //------------------------------------------------------- Tremblement de terre !
            paliers.CPUGAPaliers_SetPalier(4, 0.02f, 10000, 8);
            // Stage 4 (score 10000, step 0.02, hint 8) puts all four bonus types at 9, for a total
            // of 136.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_TIMER, 9.0f);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(5, 0.01f, 10000);
            // Stage 5 has the same score of 10000 as stage 4 but step 0.01, with the four bonus
            // types at 10, for a total of 140.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_SILVER, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_GOLD, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_TIMER, 10.0f);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(6, 0.01f, 10000);
            // Last stage 6 (score 10000, step 0.01) uses 11 per bonus type for a total of 144. It
            // remains current once the counter passes 6.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_SILVER, 11.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_GOLD, 11.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 11.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_TIMER, 11.0f);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 115 cached.
            return paliers;
        }
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres de PASSION MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset5()
        {
            // Eight stages, indices 0 to 7, each with five colours at 20 plus six bonus types.
            CPUGAPaliers paliers = new CPUGAPaliers(8);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- toutes couleurs + bonus lent
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 10000);
            // Stage 0 needs 10000 with step 0.02. Six bonus types at 4 each give 100 + 24 = 124.
            // No new-item flags are set anywhere in this preset.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_SILVER, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_GOLD, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.B_TREASURE, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.P_TIMER, 4.0f);

            //------------------------------------------------------- toutes couleurs + bonus lent
            paliers.CPUGAPaliers_SetPalier(1, 0.02f, 12000, 9);
            // Stage 1 (score 12000, step 0.02, hint 9) raises all six bonus types to 5, for a
            // total of 130.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_GOLD, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_TREASURE, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.P_TIMER, 5.0f);

            //------------------------------------------------------- + bonus lent
            paliers.CPUGAPaliers_SetPalier(2, 0.02f, 14000);
            // Stage 2 (score 14000, step 0.02) keeps the four B_ types at 5 and sets the two P_
            // types to 6: 100 + 20 + 12 = 132.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_TREASURE, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.P_TIMER, 6.0f);

            //------------------------------------------------------- + power bricks
            paliers.CPUGAPaliers_SetPalier(3, 0.01f, 16000);
            // Stage 3 (score 16000, step 0.01) has B_ types at 6 and P_ types at 7: 100 + 24 + 14
            // = 138.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_TREASURE, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_TIMER, 7.0f);

            //------------------------------------------------------- FEVER TIME !
            paliers.CPUGAPaliers_SetPalier(4, 0.01f, 20000, 10);
            // Stage 4 (score 20000, step 0.01, hint 10) has B_ types at 6 and P_ types at 8: 100 +
            // 24 + 16 = 140.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_TREASURE, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);

            //------------------------------------------------------- + power bricks et timer
            paliers.CPUGAPaliers_SetPalier(5, 0.01f, 20000);
            // Stage 5 (score 20000, step 0.01) has B_ types at 7 and P_ types at 9: 100 + 28 + 18
            // = 146.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_SILVER, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_GOLD, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_TREASURE, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 9.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_TIMER, 9.0f);

            //------------------------------------------------------- + power bricks et timer
            paliers.CPUGAPaliers_SetPalier(6, 0.01f, 20000);
            // Stage 6 (score 20000, step 0.01) has B_ types at 7 and P_ types at 10: 100 + 28 + 20
            // = 148.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_SILVER, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_GOLD, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_TREASURE, 7.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_TIMER, 10.0f);


            //------------------------------------------------------- + power bricks et timer
            paliers.CPUGAPaliers_SetPalier(7, 0.01f, 20000);
            // Last stage 7 (score 20000, step 0.01) has B_ types at 8 and P_ types at 11: 100 + 32
            // + 22 = 154. It stays current after the counter passes 7.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_SILVER, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_TREASURE, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 11.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.P_TIMER, 11.0f);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 124 cached.
            return paliers;
        }
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres de NORMAL MODE.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPreset0()
        {
            // Ten stages, indices 0 to 9. None uses the four-argument SetPalier, so every stage
            // keeps the hint value -1.
            CPUGAPaliers paliers = new CPUGAPaliers(10);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- C'est parti
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 250);
            // Stage 0 needs 250 with step 0.02. Four colours at 25 give a total of 100.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);

            //------------------------------------------------------- La "+" 
            paliers.CPUGAPaliers_SetPalier(1, 0.02f, 500);
            // Stage 1 (score 500, step 0.02) adds B_SILVER at 10, for a total of 110.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 10.0f);
            // B_SILVER is flagged new only in stage 1.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, true);

            //------------------------------------------------------- + de bonus 
            paliers.CPUGAPaliers_SetPalier(2, 0.01f, 2000);
            // Stage 2 (score 2000, step 0.01) has silver 5 and gold 8: 100 + 13 = 113.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, true);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(3, 0.01f, 5000);
            // Stage 3 (score 5000, step 0.01) adds P_ECLAIR at 10, for a total of 123.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);
            // P_ECLAIR is flagged new in stage 3. Stage 4 sets its weight to 7 but does not copy
            // the flag, so it reads false there.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(4, 0.02f, 7000);
            // Stage 4 (score 7000, step 0.02) has silver 5, gold 8 and eclair 7: 100 + 20 = 120.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(5, 0.01f, 6000);
            // Stage 5 needs a lower 6000 than stage 4, with step 0.01. Silver 2, gold 4, diamond 6
            // and eclair 7 give 100 + 19 = 119.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_SILVER, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_GOLD, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);
            // B_DIAMOND is flagged new only in stage 5.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(6, 0.02f, 7000);
            // Stage 6 (score 7000, step 0.02) matches stage 5 except eclair at 10, giving 122.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_SILVER, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_GOLD, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(7, 0.01f, 5000);
            // Stage 7 (score 5000, step 0.01) switches to five colours at 20. B_SILVER is never
            // set here and keeps its constructor 0, so it drops out. The total is 100 + 3 + 3 + 6
            // = 112.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_GOLD, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);
            // N_VIOLETTE, first weighted in this stage, is flagged new for stage 7 only.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(8, 0.01f, 6000);
            // Stage 8 (score 6000, step 0.01) adds P_TIMER at 8 and lowers eclair to 2: 100 + 3 +
            // 3 + 2 + 8 = 116.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.B_GOLD, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);
            // P_TIMER is flagged new only in stage 8.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_TIMER, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(9, 0.02f, 10000);
            // Last stage 9 (score 10000, step 0.02) leaves silver and gold unset at 0 and adds
            // B_TREASURE. The total is 100 + 5 + 5 + 8 + 8 = 126, and this stage stays current
            // past index 9.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_TREASURE, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);
            // B_TREASURE is flagged new in stage 9. Since that is the final stage, the flag keeps
            // reading true after the counter passes 9, until CPUGAPaliers_SetNewItemState clears
            // it.
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_TREASURE, true);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 100 cached.
            return paliers;
        }
        //============================================================================
        /// <summary>
        /// Remplit les paliers des parametres du mode DEMO.
        /// </summary>
        private static CPUGAPaliers CPUGAPaliers_CreatePalierPresetDemo()
        {
            // Ten stages with the same weights and flags as preset 0 and no hints; the differences
            // are in the score thresholds and, for stage 9, the threshold only.
            CPUGAPaliers paliers = new CPUGAPaliers(10);

            //-------------------------------------------------------------------------
            //------------------------------------------------------- C'est parti
            paliers.CPUGAPaliers_SetPalier(0, 0.02f, 100);
            // Stage 0 needs only 100 with step 0.02, and its weight total is 100.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(0, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);

            //------------------------------------------------------- La "+" 
            paliers.CPUGAPaliers_SetPalier(1, 0.02f, 300);
            // Stage 1 needs 300 (step 0.02), with B_SILVER at 10 for a total of 110.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, 10.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(1, PU_GAME_BRIQUE_TYPE.B_SILVER, true);

            //------------------------------------------------------- + de bonus 
            paliers.CPUGAPaliers_SetPalier(2, 0.01f, 300);
            // Stage 2 also needs 300 but uses step 0.01. Silver 5 and gold 8 give 113.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(2, PU_GAME_BRIQUE_TYPE.B_GOLD, true);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(3, 0.01f, 3000);
            // Stage 3 (score 3000, step 0.01) adds P_ECLAIR at 10 for a total of 123, and flags it
            // new below.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(3, PU_GAME_BRIQUE_TYPE.P_ECLAIR, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(4, 0.02f, 3000);
            // Stage 4 keeps the 3000 threshold with step 0.02. Its total is 120, and P_ECLAIR's
            // flag is false here.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_SILVER, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.B_GOLD, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(4, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(5, 0.01f, 6000);
            // Stage 5 (score 6000, step 0.01) has silver 2, gold 4, diamond 6 and eclair 7 for
            // 119, with B_DIAMOND flagged new.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_SILVER, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_GOLD, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(5, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 7.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(5, PU_GAME_BRIQUE_TYPE.B_DIAMOND, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(6, 0.02f, 7000);
            // Stage 6 (score 7000, step 0.02) raises eclair to 10 for a total of 122.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_BLEUE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_JAUNE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_ROSE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.N_VERTE, 25.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_SILVER, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_GOLD, 4.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 6.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(6, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 10.0f);

            //------------------------------------------------------- + de bonus
            paliers.CPUGAPaliers_SetPalier(7, 0.01f, 5000);
            // Stage 7 (score 5000, step 0.01) uses five colours at 20 and leaves silver at 0, for
            // a total of 112, with N_VIOLETTE flagged new.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_GOLD, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(7, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 6.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(7, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(8, 0.01f, 6000);
            // Stage 8 (score 6000, step 0.01) adds P_TIMER at 8 for a total of 116, with P_TIMER
            // flagged new.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.B_GOLD, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 3.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 2.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(8, PU_GAME_BRIQUE_TYPE.P_TIMER, true);

            //------------------------------------------------------- + de power bricks
            paliers.CPUGAPaliers_SetPalier(9, 0.02f, 20000);
            // Last stage 9 needs 20000 with step 0.02. Its total is 126 with B_TREASURE flagged
            // new, and it stays current past index 9.
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_BLEUE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_JAUNE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_ROSE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_VERTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.N_VIOLETTE, 20.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_DIAMOND, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_TREASURE, 5.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.P_ECLAIR, 8.0f);
            paliers.CPUGAPaliers_SetPalierPourcentTypeBrique(9, PU_GAME_BRIQUE_TYPE.P_TIMER, 8.0f);
            paliers.CPUGAPaliers_SetPalierNewItemOnTypeBrique(9, PU_GAME_BRIQUE_TYPE.B_TREASURE, true);

            //------------------------------------------------------- Fin de la methode.
            paliers.CPUGAPaliers_Init();
            // Returned with stage 0's total of 100 cached.
            return paliers;
        }

        //============================================================================
        /**
         * Permet de remplir les niveaux du jeu
         * @method CPUGAPaliers_CreatePalierPreset [public CPUGAPaliers_CreatePalierPreset] Créer un niveau du jeu
         * @param _num_preset [int] le numéro du niveau a générer.
         */
        public static CPUGAPaliers CPUGAPaliers_CreatePalierPreset(int _num_preset)
        {
            // Maps a preset number to its builder. Each call builds a fresh object, so flags
            // cleared through CPUGAPaliers_SetNewItemState on an earlier object do not carry over.
            switch (_num_preset)
            {
                //NORMAL_MODE
                case 1:
                    // Preset 1: four stages, weight totals all 100.
                    return CPUGAPaliers_CreatePalierPreset1();
                //RUSH_MODE
                case 2:
                    // Preset 2: six stages, stage 0 total 116.
                    return CPUGAPaliers_CreatePalierPreset2();
                //CLASSIC_MODE
                case 3:
                    // Preset 3: five stages, stage 0 total 120.
                    return CPUGAPaliers_CreatePalierPreset3();
                //TIMED_MODE
                case 4:
                    // Preset 4: seven stages with five colours.
                    return CPUGAPaliers_CreatePalierPreset4();
                //MARATHON_MODE
                case 5:
                    // Preset 5: eight stages, stage 0 total 124.
                    return CPUGAPaliers_CreatePalierPreset5();
                //NORMAL_MODE
                case 0:
                    // Preset 0: ten stages, no hints.
                    return CPUGAPaliers_CreatePalierPreset0();
                //DEMO_FACILE
                case 6:
                    // Preset 6: the ten-stage builder with lower early score thresholds.
                    return CPUGAPaliers_CreatePalierPresetDemo();

                // Any number other than 0 to 6, including negatives, falls through to here.
                default:
                    // The caller receives null instead of an object and must check for it before
                    // reading any member.
                    return null;
            }
        }
        //============================================================================
        /**
         * Constructeur de la classe CPUGAPaliers
         * @method CPUGAPaliers [public CPUGAPaliers] construction de la classe.
         * @param _paliersNb [int] le nombre de palier a creer.
         */
        public CPUGAPaliers(int _paliersNb)
        {
            // Stored before the array is created, because the allocation below uses it as the
            // length.
            m_paliersNb = _paliersNb;
            // Starts at stage 0. The builders rely on this, since their final Init call caches
            // stage 0's total without setting the index.
            m_palierCur = 0;
            // A count of 0 produces an empty array; the loop below then does nothing.
            m_paliers = new STRUCT_PALIER[m_paliersNb];
            int palier = 0;
            while (palier < m_paliersNb)
            {
                // Each stage gets its own arrays, so weights and flags written for one stage never
                // appear in another. The 11 slots must cover every integer value of
                // PU_GAME_BRIQUE_TYPE passed to the setters, or those calls throw.
                m_paliers[palier].palPourcentTypeBrique = new float[11];
                m_paliers[palier].palnewItemOnTypeBrique = new bool[11];
                int i = 0;
                // Every slot starts at weight 0 and flag false. A type that a builder never
                // mentions therefore contributes nothing to the total and never reads as new.
                while (i < 11)
                {
                    m_paliers[palier].palPourcentTypeBrique[i] = 0f;
                    m_paliers[palier].palnewItemOnTypeBrique[i] = false;
                    i++;
                }
                palier++;
            }
        }
        //============================================================================
        /**
         * Permet d'initier le pourcentage total du niveau courrant.
         * @method CPUGAPaliers_Init [public void] 
         * @param _palier [int] le niveau courrant.
         */
        public void CPUGAPaliers_Init(int _palier)
        {
            // Sets the index before recomputing, because the total is always taken from whatever
            // stage m_palier currently resolves to. Passing a value at or above m_paliersNb still
            // works, because the sum is taken from the last stage.
            m_palierCur = _palier;
            CPUGAPaliers_Init();
        }
        //============================================================================
        /**
         * Permet de créer les pourcentages des boulettes du niveau courrant.
         * @method CPUGAPaliers_Init [public void] 
         */
        public void CPUGAPaliers_Init()
        {
            // Must run after all percentages of the current stage are set; weights changed later
            // are not reflected until this runs again or NextPalier is called.
            m_palierTotalPourcent = CPUGAPaliers_GetTotalPourcent();
        }
        //============================================================================
        /**
         * Permet de crée un nouveau palier pour le niveau de jeu en cours
         * @method CPUGAPaliers_SetPalier [public void] Créer un palier pour le niveau de jeu en cours.
         * @param _num [int] le numéro du palier a crée sur le niveau en cours.
         * @param _vitesseIncNextPalier [float] le multiplicateur de vitesse pour passer au palier suivant.
         * @param _scoreNextPalier [int] le score pour passer au palier suivant.
         */
        public void CPUGAPaliers_SetPalier(int _num, float _vitesseIncNextPalier, int _scoreNextPalier)
        {
            // The -1 passed as the hint is what every stage built through this overload stores in
            // palShowHint.
            CPUGAPaliers_SetPalier(_num, _vitesseIncNextPalier, _scoreNextPalier, -1);
        }
        //============================================================================
        /**
         * Permet de crée un nouveau palier pour le niveau de jeu en cours avec un hint en méme temps.
         * @method CPUGAPaliers_SetPalier [public void] Créer un palier pour le niveau de jeu en cours.
         * @param _num [int] le numéro du palier a crée sur le niveau en cours.
         * @param _vitesseIncNextPalier [float] le multiplicateur de vitesse pour passer au palier suivant.
         * @param _scoreNextPalier [int] le score pour passer au palier suivant.
         * @param _hint [short] le numéro du hint permettant de l'afficher au passage du palier suivant.
         */
        public void CPUGAPaliers_SetPalier(int _num, float _vitesseIncNextPalier, int _scoreNextPalier, short _hint)
        {
            // Writes three fields and leaves both arrays untouched, so this can be called before
            // or after the percentage setters for the same stage. _num must be between 0 and
            // m_paliersNb - 1.
            m_paliers[_num].palVitesseIncNextPalier = _vitesseIncNextPalier;
            m_paliers[_num].palScoreNextPalier = _scoreNextPalier;
            // The short parameter accepts the small integer literals used by the builders, such as
            // 1 to 10, without a cast.
            m_paliers[_num].palShowHint = _hint;
        }
        //============================================================================
        /**
         * Permet de modifier le pourcentage de boulettes d'un palier de jeu donné.
         * @method CPUGAPaliers_SetPalierPourcentTypeBrique [public void] Modifie le pourcentage de boulettes à générer d'un niveau de jeu donné.
         * @param _numPalier [int] le niveau de jeu à modifier.
         * @param _typeBrique [PU_GAME_BRIQUE_TYPE] le type de boulette à modifier pour le niveau de jeu donné.
         * @param _pourcent [float] le pourcentage de ce type de boulette à créé.
         */
        public void CPUGAPaliers_SetPalierPourcentTypeBrique(int _numPalier, PU_GAME_BRIQUE_TYPE _typeBrique, float _pourcent)
        {
            // Overwrites rather than adds, so a repeated call for the same stage and type keeps
            // only the last value. Negative values are stored as-is and would lower the total.
            m_paliers[_numPalier].palPourcentTypeBrique[(int)_typeBrique] = _pourcent;
        }
        //============================================================================
        /**
         * Permet de modifier si un nouveau item peut apparaitre dans un niveau de boulettes donné.
         * @method CPUGAPaliers_SetPalierNewItemOnTypeBrique [public void] Modifie le passage d'un nouveau item dans un niveau donné de boulettes.
         * @param _numPalier [int] le niveau à modifier à venir.
         * @param _typeBrique [PU_GAME_BRIQUE_TYPE] le type de boulette à modifier.
         * @param _on [bool] si le nouvel item passe.
         */
        public void CPUGAPaliers_SetPalierNewItemOnTypeBrique(int _numPalier, PU_GAME_BRIQUE_TYPE _typeBrique, bool _on)
        {
            // Targets the stage given by _numPalier, not the current one, so builders can fill any
            // stage regardless of m_palierCur.
            m_paliers[_numPalier].palnewItemOnTypeBrique[(int)_typeBrique] = _on;
        }
        //============================================================================
        /**
         * Permet de connaitre la présence d'un nouvel item sur le niveau de jeu.
         * @method CPUGAPaliers_GetNewItemState [public bool] savoir la présence d'un nouvel item de jeu.
         * @param _typeBrique [PU_GAME_BRIQUE_TYPE] le type d'item a verifier sa présence.
         * @return true si cet item est nouveau pour le joueur.
         */
        public bool CPUGAPaliers_GetNewItemState(PU_GAME_BRIQUE_TYPE _typeBrique)
        {
            // Reads the flag of the clamped current stage. With 10 stages and m_palierCur at 12,
            // this reads from stage 9.
            return m_palier.palnewItemOnTypeBrique[(int)_typeBrique];
        }
        //============================================================================
        /**
         * Permet de montrer un nouvel item.
         * @method CPUGAPaliers_SetNewItemState [public void] montrer un nouvel item de jeu.
         * @param _typeBrique [PU_GAME_BRIQUE_TYPE] le type d'item a verifier sa présence.
         * @param _on [bool] permet de montrer cet item au joueur.
         */
        public void CPUGAPaliers_SetNewItemState(PU_GAME_BRIQUE_TYPE _typeBrique, bool _on)
        {
            // m_palier returns the stage entry, whose bool array is the same array object stored
            // in m_paliers, so the write persists in that stage. Clearing a flag here stops it
            // from reading true again while that stage stays current.
            m_palier.palnewItemOnTypeBrique[(int)_typeBrique] = _on;
        }
        //============================================================================
        /**
         * Permet de connaître le pourcentage total à créer pour le niveau de jeu en cours.
         * @method CPUGAPaliers_GetTotalPourcent [private float] connaître le pourcentage total du niveau en cours.
         * @return le pourcentage de boulettes totales à crée du niveau de jeu courrant.
         */
        private float CPUGAPaliers_GetTotalPourcent()
        {
            // Sums the weights of the clamped current stage only; other stages do not affect the
            // result.
            float retour = 0f;

            // Walks all 11 slots, including types the builder never set. Those slots hold 0 and
            // add nothing.
            for (int i = 0; i < 11; i++)
            {
                // For TIMED stage 1, the sum is 5 × 20 + 6 + 6 + 6 + 5 = 123.
                retour += m_palier.palPourcentTypeBrique[i];
            }

            // The result is the raw sum, not a percentage out of 100. Callers store it in
            // m_palierTotalPourcent.
            return retour;
        }
        //============================================================================
        /**
         * Permet de passer au prochain niveau de jeu.
         * @method CPUGAPaliers_NextPalier [public bool] passage au prochain niveau de jeu.
         * @return true si un nouveau palier a été atteint.
         */
        public bool CPUGAPaliers_NextPalier()
        {
            // Increments without a bound, so the counter can exceed the last index. Reads stay
            // valid because they go through m_palierCurLimite.
            m_palierCur++;
            // Refreshed on every call, even past the end. There it equals the last stage's total
            // again, so the cache never goes out of range.
            m_palierTotalPourcent = CPUGAPaliers_GetTotalPourcent();
            // True only while the new counter is still a real index. With 4 stages starting at 0,
            // the first three calls (counter 1, 2, 3) return true. The fourth call (counter 4,
            // clamped to 3) returns false, as does every later call.
            if (m_palierCur == m_palierCurLimite)
                return true;

            // Reached once the sequence is exhausted. The caller can use this to tell that no new
            // stage was entered, even though the counter moved and m_pourcentAvancement kept
            // rising.
            return false;
        }
    }
}
