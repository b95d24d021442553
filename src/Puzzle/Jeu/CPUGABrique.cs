/*
 * Holds one cell of a puzzle grid (type, grid position, state bits) and draws it as a sprite.
 * Sprites for every brique type are loaded once into static reference arrays; each instance then
 * copies them in CPUGABrique_Load, so Load must run before any display or disappear call.
 * CPUGABrique_MoveTo sets the grid position at once, and CPUGABrique_Process then slides a
 * separate visual position toward it each tick. CPUGABrique_Disappear starts a vanishing animation
 * and particles, and Process clears the brique when that animation reaches its last frame. The
 * static CPUGABrique_ProcessAnim advances the shared reference frames, which CPUGABrique_Display
 * copies into each instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using LowLevel;

namespace Puzzle.Jeu
{
    // Classe des briques du jeu
    class CPUGABrique
    {
        /// <summary>
        /// Built once and shared by every instance; each instance draws from its own copies of
        /// these, but takes its frame number from here.
        /// </summary>
        static CLASS_SPR[] m_sprBriquesRef; // Les graphismes référence
        static CLASS_SPR m_sprBriqueDisparitionRef; // Effet de disparition référence

        /// <summary>
        /// Indexed by the numeric value of PU_GAME_BRIQUE_TYPE, so one copy exists per possible
        /// type even though only m_type's entry is drawn.
        /// </summary>
        CLASS_SPR[] m_sprBriques; // Les graphismes
        CLASS_SPR m_sprBriqueDisparition; // Effet de disparition
        /// <summary>
        /// AUCUNE marks an empty cell: Display draws nothing for it and Delete resets to it.
        /// </summary>
        public PU_GAME_BRIQUE_TYPE m_type; // Le type
        /// <summary>
        /// In grid units (X is the column, Y is the row), not pixels; fractional values are never
        /// stored here, only in m_movePosCur.
        /// </summary>
        public Vector2 m_grillePos; // La position sur la grille
        /// <summary>
        /// Cleared to 0 by the constructor, CreateBrique and Delete, so a reused brique starts with
        /// no bits set.
        /// </summary>
        public int m_stateFlg; // État
        // Bits of m_stateFlg, as PU_GAME_BRIQUE_STATE numbers them
        public const int PU_GAME_BRIQUE_FLAG_ACTIVE = (int)PU_GAME_BRIQUE_STATE.ACTIVE;
        public const int PU_GAME_BRIQUE_FLAG_MOVING_GRILLE = (int)PU_GAME_BRIQUE_STATE.MOVE;
        public const int PU_GAME_BRIQUE_FLAG_TRAITEMENT = (int)PU_GAME_BRIQUE_STATE.DISAPPEAR;
        public const int PU_GAME_BRIQUE_FLAG_DISP_RECURS = (int)PU_GAME_BRIQUE_STATE.SCORE_COMPTE;

        /// <summary>
        /// Destination, current position and per-tick step of a slide, all in grid units; they only
        /// matter while the moving bit is set.
        /// </summary>
        Vector2 m_movePosDest; // Destinaton lors du déplacement
        Vector2 m_movePosCur; // Position en cours lors du déplacement
        Vector2 m_moveVect; // Vecteur de déplacement

        /// <summary>
        /// Shared by all instances: m_briqueAnim picks which normal-colour reference sprite is
        /// animating, and m_briqueAnimTimer counts pause ticks between colours.
        /// </summary>
        static int m_briqueAnim = 0, m_briqueAnimTimer = 0; // Anim des briques

        // Constructeur
        public CPUGABrique()
        {
            // The array is created empty here; CPUGABrique_Load fills it, so Display or Disappear
            // before Load would index null entries.
            m_sprBriques = new CLASS_SPR[(int)PU_GAME_BRIQUE.TYPE_NB];
            m_type = PU_GAME_BRIQUE_TYPE.AUCUNE;
            m_stateFlg = 0;
            m_grillePos.X = 0;
            m_grillePos.Y = 0;
        }

        // Charger les graphismes d'une brique
        public void CPUGABrique_Load(ContentManager _content, SpriteBatch _spriteBatch)
        {
            // The null test makes the content loading happen only on the first instance's call;
            // later instances reuse the same reference sprites.
            if (m_sprBriquesRef == null)
            {
                // Every normal, bonus and power type gets a reference sprite at animation speed 5
                // with AUTOPLAY passed to Ark_SprResetFlg; their frames are advanced only by
                // explicit Ark_SprAnimPlay calls in CPUGABrique_ProcessAnim.
                m_sprBriquesRef = new CLASS_SPR[(int)PU_GAME_BRIQUE.TYPE_NB];
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_BLEUE] = new CLASS_SPR("PU_Game/PUGA_brique_bleue", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_BLEUE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_BLEUE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_JAUNE] = new CLASS_SPR("PU_Game/PUGA_brique_jaune", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_JAUNE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_JAUNE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_ROSE] = new CLASS_SPR("PU_Game/PUGA_brique_rose", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_ROSE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_ROSE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VERTE] = new CLASS_SPR("PU_Game/PUGA_brique_verte", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VERTE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VERTE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VIOLETTE] = new CLASS_SPR("PU_Game/PUGA_brique_violette", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VIOLETTE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.N_VIOLETTE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_SILVER] = new CLASS_SPR("PU_Game/PUGA_brique_bonus_silver", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_SILVER].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_SILVER].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_GOLD] = new CLASS_SPR("PU_Game/PUGA_brique_bonus_gold", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_GOLD].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_GOLD].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND] = new CLASS_SPR("PU_Game/PUGA_brique_bonus_diamond", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE] = new CLASS_SPR("PU_Game/PUGA_brique_bonus_treasure", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR] = new CLASS_SPR("PU_Game/PUGA_brique_power_eclair", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR].m_sprAnmSpeed = 5;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_TIMER] = new CLASS_SPR("PU_Game/PUGA_brique_power_timer", _content, _spriteBatch);
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_TIMER].m_sprAnmSpeed = 5f;
                m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_TIMER].Ark_SprResetFlg(FLG_GPH.AUTOPLAY);

                // Restart the colour cycle with the first normal type and no pause pending.
                m_briqueAnim = 0;
                m_briqueAnimTimer = 0;
            }

            // Loaded separately with its own null test, at speed 2 rather than 5.
            if (m_sprBriqueDisparitionRef == null)
            {
                m_sprBriqueDisparitionRef = new CLASS_SPR("PU_Game/PUGA_brique_disparition", _content, _spriteBatch);
                m_sprBriqueDisparitionRef.m_sprAnmSpeed = 2f;
            }

            // Copier la brique
            for (int i = 0; i < (int)PU_GAME_BRIQUE.TYPE_NB; i++)
            {
                // Each instance gets its own sprite object so it can carry its own screen position
                // and tint, while the frame still comes from the shared reference at draw time.
                m_sprBriques[i] = new CLASS_SPR(m_sprBriquesRef[i]);
                // Every brique sprite and the vanishing effect use the same depth, 900, in the
                // Z-sorted display.
                m_sprBriques[i].m_sprZ = 900f;
            }
            m_sprBriqueDisparition = new CLASS_SPR(m_sprBriqueDisparitionRef);
            m_sprBriqueDisparition.m_sprZ = 900f;
        }

        // Modifier la position d'une brique
        public void CPUGABrique_SetPos(float _x, float _y)
        {
            // While sliding, the visual position and destination are moved by the same delta as
            // the grid position, so the slide keeps its remaining distance. Example: grid (3,2),
            // current (3,0.5), destination (3,2); SetPos(4,2) gives delta (1,0), so current
            // becomes (4,0.5) and destination (4,2).
            if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) != 0)
            {
                m_movePosCur.X += (_x - m_grillePos.X);
                m_movePosCur.Y += (_y - m_grillePos.Y);
                m_movePosDest.X += (_x - m_grillePos.X);
                m_movePosDest.Y += (_y - m_grillePos.Y);
            }

            m_grillePos.X = _x;
            m_grillePos.Y = _y;
        }

        // Obtenir les coordonnées à l'écran
        public Vector2 CPUGABrique_GetScreenPos(float _xRef, float _yRef)
        {
            Vector2 pos = Vector2.Zero;
            // Grid cell times cell size plus the grid's screen origin: grid (3,2) gives (_xRef +
            // 3*PX_LARGEUR, _yRef + 2*PX_HAUTEUR).
            pos.X = _xRef + m_grillePos.X * (int)PU_GAME_BRIQUE.PX_LARGEUR;
            pos.Y = _yRef + (m_grillePos.Y * (int)PU_GAME_BRIQUE.PX_HAUTEUR);
            return pos;
        }

        // Créér une brique
        public void CPUGABrique_CreateBrique(float _x, float _y, PU_GAME_BRIQUE_TYPE _type)
        {
            // SetPos runs before the flags are cleared, so if a slide was in progress its
            // positions are shifted once and then the moving bit is dropped.
            CPUGABrique_SetPos(_x, _y);
            m_type = _type;
            m_stateFlg = 0;

        }

        // Déplacer une brique vers une position
        public void CPUGABrique_MoveTo(int _ligne, int _colonne, float _speed)
        {
            // Note the argument order: the row goes to Y and the column to X.
            m_movePosDest.X = _colonne;
            m_movePosDest.Y = _ligne;

            // Si pas déjà en train de bouger, mettre à la position actuelle
            if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) == 0)
            {
                // A brique already sliding keeps its current visual position, so a new target
                // makes it turn from wherever it is drawn rather than jump back.
                m_movePosCur.X = m_grillePos.X;
                m_movePosCur.Y = m_grillePos.Y;
            }

            // Calcul du vecteur de déplacement
            m_moveVect.X = (m_movePosDest.X - m_movePosCur.X) > 0 ? _speed : ((m_movePosDest.X - m_movePosCur.X) < 0 ? -_speed : 0);
            m_moveVect.Y = (m_movePosDest.Y - m_movePosCur.Y) > 0 ? _speed : ((m_movePosDest.Y - m_movePosCur.Y) < 0 ? -_speed : 0);

            // Valider le déplacement
            m_grillePos.X = m_movePosDest.X;
            // The logical grid position jumps straight to the target; only the drawn position lags
            // behind through m_movePosCur.
            m_grillePos.Y = m_movePosDest.Y;

            // Mettre l'état de déplacement
            m_stateFlg |= PU_GAME_BRIQUE_FLAG_MOVING_GRILLE;
        }

        // Faire disparaître une brique
        public void CPUGABrique_Disappear()
        {
            // Restarts the vanishing animation at its first frame and sets the vanishing bit,
            // which Process and Display test.
            CLASS_GEN gen;
            Vector2 genSource = Vector2.Zero;
            Vector2 genDest = Vector2.Zero;

            // The animation is restarted at its current speed with frame 0 as the start.
            m_sprBriqueDisparition.Ark_SprSetAnim(m_sprBriqueDisparition.m_sprAnmSpeed, 0, 0, -1, -1);
            m_stateFlg |= PU_GAME_BRIQUE_FLAG_TRAITEMENT;

            // Particle effects depend on the type; the two power types and AUCUNE take the default
            // branch and get no particles, though the animation and bit above still apply.
            switch (m_type)
            {
                // All five normal colours share one generator.
                case PU_GAME_BRIQUE_TYPE.N_BLEUE:
                case PU_GAME_BRIQUE_TYPE.N_JAUNE:
                case PU_GAME_BRIQUE_TYPE.N_ROSE:
                case PU_GAME_BRIQUE_TYPE.N_VERTE:
                case PU_GAME_BRIQUE_TYPE.N_VIOLETTE:
                    gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_N_DISP);
                    // The generator starts at the sprite's coordinates from the last Display call.
                    gen.Ark_GenSetCoordXY(m_sprBriques[(int)m_type].m_sprX, m_sprBriques[(int)m_type].m_sprY);
                    // The frame is set from the type's numeric value.
                    gen.m_genFrmCur = (short)m_type;
                    // A random value from 0 to 9 goes into the current frequency counter.
                    gen.m_genFreqCur = (short)CLASS_TOOLS.m_random.Next(10);
                    break;
                // Each bonus type starts its own generator and sizes the particle speed from the
                // distance between the start point and the generator's target graphic.
                case PU_GAME_BRIQUE_TYPE.B_SILVER:
                    gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_B_SILVER_DISP);
                    gen.Ark_GenSetCoordXY(m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_SILVER].m_sprX, m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_SILVER].m_sprY);
                    genSource.X = gen.m_genCoordX;
                    genSource.Y = gen.m_genCoordY;
                    genDest.X = gen.m_genGphTarget.m_gphX;
                    genDest.Y = gen.m_genGphTarget.m_gphY;
                    // Distance divided by life gives the speed needed to cover it in one lifetime:
                    // a distance of 300 with a life of 60 gives 5 per tick.
                    gen.m_genSpeedMin = Vector2.Distance(genSource, genDest) / gen.m_genBoulLife;
                    gen.m_genFreqCur = (short)CLASS_TOOLS.m_random.Next(10);
                    break;
                case PU_GAME_BRIQUE_TYPE.B_GOLD:
                    gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_B_GOLD_DISP);
                    gen.Ark_GenSetCoordXY(m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_GOLD].m_sprX, m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_GOLD].m_sprY);
                    genSource.X = gen.m_genCoordX;
                    genSource.Y = gen.m_genCoordY;
                    genDest.X = gen.m_genGphTarget.m_gphX;
                    genDest.Y = gen.m_genGphTarget.m_gphY;
                    gen.m_genSpeedMin = Vector2.Distance(genSource, genDest) / gen.m_genBoulLife;
                    gen.m_genFreqCur = (short)CLASS_TOOLS.m_random.Next(10);
                    break;
                case PU_GAME_BRIQUE_TYPE.B_DIAMOND:
                    gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_B_DIAMOND_DISP);
                    gen.Ark_GenSetCoordXY(m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND].m_sprX, m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND].m_sprY);
                    genSource.X = gen.m_genCoordX;
                    genSource.Y = gen.m_genCoordY;
                    genDest.X = gen.m_genGphTarget.m_gphX;
                    genDest.Y = gen.m_genGphTarget.m_gphY;
                    gen.m_genSpeedMin = Vector2.Distance(genSource, genDest) / gen.m_genBoulLife;
                    gen.m_genFreqCur = (short)CLASS_TOOLS.m_random.Next(10);
                    break;
                case PU_GAME_BRIQUE_TYPE.B_TREASURE:
                    gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.BRIQUE_B_TREASURE_DISP);
                    gen.Ark_GenSetCoordXY(m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE].m_sprX, m_sprBriques[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE].m_sprY);
                    genSource.X = gen.m_genCoordX;
                    genSource.Y = gen.m_genCoordY;
                    genDest.X = gen.m_genGphTarget.m_gphX;
                    genDest.Y = gen.m_genGphTarget.m_gphY;
                    gen.m_genSpeedMin = Vector2.Distance(genSource, genDest) / gen.m_genBoulLife;
                    gen.m_genFreqCur = (short)CLASS_TOOLS.m_random.Next(10);
                    break;
                default: break;
            }
        }

        // Enlèver la brique
        public void CPUGABrique_Delete()
        {
            // Clearing every bit and the type turns the cell empty; Display then draws nothing for
            // it.
            m_stateFlg = 0;
            m_type = PU_GAME_BRIQUE_TYPE.AUCUNE;
        }

        // Faire l'anim des briques
        public void CPUGABrique_ProcessAnim()
        {
            // Only one normal colour animates at a time: it plays through its frames, and when it
            // wraps from its last frame back to 0, a 30-tick pause starts before the next colour
            // takes over.
            bool theEnd = false;

            if (m_briqueAnimTimer == 0)
            {
                // Recorded before playing, so a wrap to frame 0 can be told apart from simply
                // being on frame 0.
                if (m_sprBriquesRef[m_briqueAnim].m_sprFrmCur == m_sprBriquesRef[m_briqueAnim].m_sprFrmNb - 1)
                {
                    theEnd = true;
                }
                m_sprBriquesRef[m_briqueAnim].Ark_SprAnimPlay();
                if (m_sprBriquesRef[m_briqueAnim].m_sprFrmCur == 0)
                {
                    if (theEnd)
                        m_briqueAnimTimer = 30;
                }
            }
            else
            {
                // Counts the pause down; the tick that reaches 0 moves to the next colour, which
                // starts playing on the following call.
                m_briqueAnimTimer--;
                if (m_briqueAnimTimer == 0)
                {
                    m_briqueAnim++;
                    // Colours cycle through indices 0 to NORMAL_MAX, then back to 0.
                    if (m_briqueAnim > (int)PU_GAME_BRIQUE_TYPE.NORMAL_MAX)
                        m_briqueAnim = 0;
                }
            }

            // Bonus and power reference sprites advance on every call, with no pause between
            // cycles.
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_SILVER].Ark_SprAnimPlay();
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_GOLD].Ark_SprAnimPlay();
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_DIAMOND].Ark_SprAnimPlay();
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.B_TREASURE].Ark_SprAnimPlay();
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_ECLAIR].Ark_SprAnimPlay();
            m_sprBriquesRef[(int)PU_GAME_BRIQUE_TYPE.P_TIMER].Ark_SprAnimPlay();
        }

        // Processus des briques
        public void CPUGABrique_Process()
        {
            // Déplacement des briques
            if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) != 0)
            {
                // Deplacement en X
                m_movePosCur.X += m_moveVect.X;
                // Each axis is clamped at the destination, so a step that does not divide the
                // distance evenly still stops exactly on it.
                if (m_moveVect.X > 0 && m_movePosCur.X > m_movePosDest.X)
                    m_movePosCur.X = m_movePosDest.X;
                if (m_moveVect.X < 0 && m_movePosCur.X < m_movePosDest.X)
                    m_movePosCur.X = m_movePosDest.X;

                // Deplacement en Y
                m_movePosCur.Y += m_moveVect.Y;
                if (m_moveVect.Y > 0 && m_movePosCur.Y > m_movePosDest.Y)
                    m_movePosCur.Y = m_movePosDest.Y;
                if (m_moveVect.Y < 0 && m_movePosCur.Y < m_movePosDest.Y)
                    m_movePosCur.Y = m_movePosDest.Y;

                // Si fini de se déplacer, on arrête
                if(m_movePosCur.X == m_movePosDest.X && m_movePosCur.Y == m_movePosDest.Y)
                {
                    // Clears only the moving bit, and only because this branch runs when that bit
                    // is set; subtraction would corrupt the flags if it ran with the bit clear. The
                    // vanishing bit is never tested while the moving bit is set, so a brique told to
                    // disappear mid-slide finishes the slide first.
                    m_stateFlg -= PU_GAME_BRIQUE_FLAG_MOVING_GRILLE;
                }
            }

            // Disparition des briques
            else if((m_stateFlg & PU_GAME_BRIQUE_FLAG_TRAITEMENT) != 0)
            {
                // Si fini, on supprime la brique
                if(m_sprBriqueDisparition.m_sprFrmCur == m_sprBriqueDisparition.m_sprFrmNb - 1)
                {
                    // The vanishing bit is only checked while not sliding; the brique is emptied
                    // once the effect sprite shows its last frame.
                    CPUGABrique_Delete();
                }
            }
        }

        // Affichage des briques
        public void CPUGABrique_Display(float _xRef, float _yRef)
        {
            // Uses the logical grid position; during a slide the position is replaced further down
            // with the in-between one.
            Vector2 pos = CPUGABrique_GetScreenPos(_xRef, _yRef);

            // The vanishing effect takes priority over the brique sprite and is drawn at the grid
            // position, not the sliding one.
            if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_TRAITEMENT) != 0)
            {
                m_sprBriqueDisparition.m_sprX = pos.X;
                m_sprBriqueDisparition.m_sprY = pos.Y;
                m_sprBriqueDisparition.Ark_SprDisplayToZSort();
            }
            else
            {
                switch (m_type)
                {
                    case PU_GAME_BRIQUE_TYPE.AUCUNE:
                        break;
                    default:
                        if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_MOVING_GRILLE) != 0)
                        {
                            // Same pixel formula as GetScreenPos, but from the fractional sliding
                            // position.
                            pos.X = _xRef + m_movePosCur.X * (int)PU_GAME_BRIQUE.PX_LARGEUR;
                            pos.Y = _yRef + (m_movePosCur.Y * (int)PU_GAME_BRIQUE.PX_HAUTEUR);
                        }

                        m_sprBriques[(int)m_type].m_sprX = pos.X;
                        m_sprBriques[(int)m_type].m_sprY = pos.Y;
                        // The sprite's own alpha is kept in the low byte, and the three upper
                        // bytes are set to FF when the active bit is set or to 77 otherwise.
                        if ((m_stateFlg & PU_GAME_BRIQUE_FLAG_ACTIVE) != 0)
                            m_sprBriques[(int)m_type].m_sprRGBAHexa = 0xFFFFFF00u + m_sprBriques[(int)m_type].m_sprRGBA.A;
                        else
                            m_sprBriques[(int)m_type].m_sprRGBAHexa = 0x77777700u + m_sprBriques[(int)m_type].m_sprRGBA.A;
                        // Copying the shared reference frame keeps every brique of the same type
                        // on the same animation frame.
                        m_sprBriques[(int)m_type].m_sprFrmCur = m_sprBriquesRef[(int)m_type].m_sprFrmCur;
                        m_sprBriques[(int)m_type].Ark_SprDisplayToZSort();
                        break;
                }
            }
        }
    }
}
