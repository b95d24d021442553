/*
 * Runs one puzzle session as a game component. The constructor picks Castle mode for requested
 * levels up to 5 and Arcade mode otherwise. Initialize loads the decor, path, cat, grid, pause
 * screen and score display in that order. Each Update dispatches on m_state to either the gameplay
 * step or the wait for the fade to end, and Display queues every element into the Z-sorted draw
 * list. During play, gamepad input becomes moves on the grid, and the grid's score, progress, tier
 * and dotted-line state then drive the path, the cat's mood, the speed sprite, the arcade
 * background rotation and the highscore text. Pressing Back while paused, or the grid reporting
 * QUIT, starts a fade-out and switches to FADE; when the fade ends, the chosen exit is copied into
 * m_retour.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using LowLevel;
using Puzzle.Challenges;


namespace Puzzle.Jeu
{
    public class PU_Game : CLASS_GAMECOMPONENT
    {

        //##
        // ATTRIBUTS
        //##
        private PUGA_STATE m_state;   // Etat actuel du jeu
        /// <summary>
        /// While true, the gameplay step stops right after the pause and exit handling, and Display
        /// adds the pause overlay on top.
        /// </summary>
        private bool m_pause;            // Affichage du jeu en pause
        /// <summary>
        /// Not published at once: it waits here until the fade-out has finished, then
        /// PU_GameProcessFade copies it into m_retour.
        /// </summary>
        private PU_RETOUR m_gameRetour;  // Choix en sortie du jeu

        /// <summary>
        /// Set from the level passed to the constructor. It chooses between the single per-level
        /// sprites and presets, and the five-sprite arcade rotation with highscore tracking.
        /// </summary>
        private bool m_modeCastle;       // Mode de jeu Castle ?

        /// <summary>
        /// With -1 the plain pause sprite is used and live highscore tracking is allowed; any other
        /// value loads the challenge pause sprite and its text.
        /// </summary>
        private int m_numChallenge;      // Numero du challenge (=-1 si pas challenge)
        /// <summary>
        /// The switches in this class handle levels 1 to 5 and 11 to 13; any other value falls
        /// through them and leaves those choices at their defaults.
        /// </summary>
        private short m_niveau;           // Niveau correspondant au jeu en cours
        /// <summary>
        /// In arcade mode it starts from the saved highscore. It is then raised to the live score
        /// each step while the score is above it, so its final value is the session's best.
        /// </summary>
        public long m_highScore;          // Meilleur score du niveau
        

        /// <summary>
        /// Owns the game rules. After each step this class reads its score, progress, tier,
        /// dotted-line state, state and exit choice.
        /// </summary>
        private CPUGAGrille m_grille;          // Grille contenant tous les elements
        /// <summary>
        /// Advanced every step from the grid's progress value.
        /// </summary>
        private CPUGAChemin m_chemin;          // Chemin lumineux de la planete vers le chat
        /// <summary>
        /// Its frame is set by hand every step from the current tier rather than animated.
        /// </summary>
        private CLASS_SPR m_speed;             // Sprite de vitesse pour les changements de palier

        private CLASS_SPR m_sprBg;             // Background du jeu
        /// <summary>
        /// Holds five sprites, all loaded in arcade mode. Only the current one, plus the outgoing
        /// one during a transition, is ever opaque or drawn.
        /// </summary>
        private CLASS_SPR[] m_sprBgArcade;     // Background du mode Arcade
        /// <summary>
        /// Index of the background that is fading out, or -1 when no transition is running. The
        /// rotation check only runs while it is -1.
        /// </summary>
        private int m_BgArcadeLast;
        /// <summary>
        /// Index in 0..4 of the background now shown. It is also used for the cloud array and the
        /// decor particle choice.
        /// </summary>
        private int m_BgArcadeCurrent;
        /// <summary>
        /// Drawn at Z 990, so it sits between the backgrounds at 998/999 and the grid.
        /// </summary>
        private CLASS_SPR m_sprBg2;            // Noir et clean (phase 1)
        private CLASS_SPR m_sprNuagesBas;      // Nuages au premier plan
        /// <summary>
        /// Parallel to m_sprBgArcade: the same index always selects the matching cloud layer, and
        /// both cross-fade together.
        /// </summary>
        private CLASS_SPR[] m_sprNuagesBasArcade;
        /// <summary>
        /// Created before the grid because the grid initialisation receives it. The mood is then
        /// set here each step.
        /// </summary>
        private CPUGAChat m_chat;              // Curseur d'avancement de la partie, fait partie des decors
        /// <summary>
        /// Kept only in arcade mode, so the decor generator can be killed when the background
        /// changes and restarted once the fade is done.
        /// </summary>
        private CLASS_GEN m_genDeco;           // Generateur pour les particules arcade

        /// <summary>
        /// Loaded in one of two variants depending on whether a challenge is active.
        /// </summary>
        private	     CLASS_SPR m_sprPause;             // Sprite de pause

        /// <summary>
        /// Makes the fireworks and sound fire at most once per session, on the first step the score
        /// passes the old highscore.
        /// </summary>
        private bool m_newHighscore;        // Vrai si un nouvel highscore a ete atteint
        /// <summary>
        /// Set true in trial mode. The highscore text then stays "---" and is never updated during
        /// play.
        /// </summary>
        public bool m_noHighscore;          // Faux si on active l'affichage du score

        // Textes
        private CLASS_FNT m_fntScore;          // Police pour le score
        /// <summary>
        /// Exists only in arcade mode; Display and the highscore update only touch it under the
        /// same arcade condition.
        /// </summary>
        private CLASS_FNT m_fntHighScore;      // Police pour le highscore
        /// <summary>
        /// Only created when a challenge is active, and only drawn under that same condition.
        /// </summary>
        private CLASS_FNT m_fntChallenge;      // Texte du challenge quand on est en pause

        // Sonores
        private Cue m_sndGachette;
        /// <summary>
        /// Both cues are started and paused at once in Initialize. Each step then only calls Resume
        /// or Pause on them, so they toggle without being created again.
        /// </summary>
        private Cue m_sndLaser;


  
        //##
        // METHODES
        //##
        public PU_Game(Game _game, short _niveau, int _numChallenge): base(_game)
        {
            // A new session starts in GAME with no exit chosen yet.
            m_state = PUGA_STATE.GAME;
            m_gameRetour = PU_RETOUR.AUCUN;

            m_niveau = _niveau;
            m_numChallenge = _numChallenge;

            // For example, level 3 gives Castle mode and level 11 gives Arcade mode.
            if (m_niveau <= 5)
            {
                m_modeCastle = true;
            }
            else
            {
                m_modeCastle = false;
            }

            // Si en mode essai, forcer le niveau 11
            if (Guide.IsTrialMode)
            {
                // This runs after the mode has already been chosen. Every later switch on the
                // level, such as backgrounds, music, speed and presets, sees 11.
                m_niveau = 11;
            }

            // Prepare tous les elements necessaires pour le mode Arcade
            if (!m_modeCastle)
            {
                // The arrays are only allocated for arcade. Castle code paths only use the single
                // sprite fields, never these arrays.
                m_sprBgArcade = new CLASS_SPR[5];
                m_sprNuagesBasArcade = new CLASS_SPR[5];
            }

            // A session never starts paused; the first step can still auto-pause if the Guide is
            // open or the pad is disconnected.
            m_pause = false;
        }


        //
        // Chargement
        //
        public override void Initialize()
        {
            // The order matters. InitDecors sets m_BgArcadeCurrent for the cloud and particle
            // choice, InitChat must run before InitGrille because the grid receives m_chat, and
            // InitInfos reads m_grille.m_score to draw the first score text.
            PU_GameInitDecors();
            PU_GameInitChemin();
            PU_GameInitChat();
            PU_GameInitGrille();
	        PU_GameInitPause();
	        PU_GameInitInfos();

            // Playing then pausing at once leaves a paused cue that the gameplay step resumes
            // while A is held.
            m_sndGachette = CLASS_SOUND.Ark_SndGetSound("SFX_GA_gachette");
            m_sndGachette.Play();
            m_sndGachette.Pause();

            m_sndLaser = CLASS_SOUND.Ark_SndGetSound("SFX_GA_laser");
            m_sndLaser.Play();
            m_sndLaser.Pause();

            // Music is chosen from the level; a level outside these cases starts no music here.
            switch (m_niveau)
            {
                case 1:
                case 2:
                    CLASS_SOUND.Ark_SndPlaySound("MUS_GA_1");
                    break;

                case 3:
                case 4:
                    CLASS_SOUND.Ark_SndPlaySound("MUS_GA_2");
                    break;

                case 5:
                    CLASS_SOUND.Ark_SndPlaySound("MUS_GA_3");
                    break;

                case 11:
                case 12:
                    CLASS_SOUND.Ark_SndPlaySound("MUS_AR_1");
                    break;

                case 13:
                    CLASS_SOUND.Ark_SndPlaySound("MUS_AR_2");
                    break;
            }




            // Called last so the base component initialises after all of this component's content
            // is loaded.
            base.Initialize();
        }


        //
        // Chargement des decors
        //
        private void PU_GameInitDecors()
        {
            // Holds the decor generator for Castle levels. It is only local, so that generator is
            // never killed by this class.
            CLASS_GEN gen;

            // Background du jeu
            switch (m_niveau)
            {
                // Castle levels load just their own background.
                case 1:
                    m_sprBg = new CLASS_SPR("PU_Game/PUGA_background_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 2:
                    m_sprBg = new CLASS_SPR("PU_Game/PUGA_background_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 3:
                    m_sprBg = new CLASS_SPR("PU_Game/PUGA_background_03", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 4:
                    m_sprBg = new CLASS_SPR("PU_Game/PUGA_background_04", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 5:
                    m_sprBg = new CLASS_SPR("PU_Game/PUGA_background_05", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;


                case 11:
                case 12:
                case 13:
                    // All five arcade backgrounds are loaded up front, so the rotation during play
                    // only changes alpha and Z and never loads content.
                    m_sprBgArcade[0] = new CLASS_SPR("PU_Game/PUGA_background_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprBgArcade[1] = new CLASS_SPR("PU_Game/PUGA_background_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprBgArcade[2] = new CLASS_SPR("PU_Game/PUGA_background_03", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprBgArcade[3] = new CLASS_SPR("PU_Game/PUGA_background_04", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprBgArcade[4] = new CLASS_SPR("PU_Game/PUGA_background_05", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;
            }


            // Centre of a 1280x720 screen at Z 999, the farthest layer used here; the frame is
            // recalculated to 1280x768.
            if (m_modeCastle)
            {
                // Set des coordonnees, adapte le sprite en full coordonnees
                m_sprBg.m_sprX = 640;
                m_sprBg.m_sprY = 360;
                m_sprBg.m_sprZ = 999;
                m_sprBg.Ark_SprRecalcAnim(1280, 768);

                // Effet de scroll lent
                m_sprBg.Ark_SprSetEffectScroll(0.4f, 0);
                // The slow horizontal scroll only runs while this flag is set.
                m_sprBg.m_sprEftScrollOn = true;
            }
            else
            {
                // All five get the same placement and scroll. Alpha is then cleared so nothing
                // shows until the current one is made opaque below.
                for (int i = 0; i < 5; i++)
                {
                    // Set des coordonnees, adapte le sprite en full coordonnees
                    m_sprBgArcade[i].m_sprX = 640;
                    m_sprBgArcade[i].m_sprY = 360;
                    m_sprBgArcade[i].m_sprZ = 999;
                    m_sprBgArcade[i].Ark_SprRecalcAnim(1280, 768);

                    // Effet de scroll lent
                    m_sprBgArcade[i].Ark_SprSetEffectScroll(0.4f, 0);
                    m_sprBgArcade[i].m_sprEftScrollOn = true;

                    // Mise a zero du canal alpha
                    m_sprBgArcade[i].m_sprRGBA.A = 0;
                }

                // Starts with no transition running, so the first gameplay step may compare the
                // tier against the current index straight away.
                m_BgArcadeLast = -1;
                // Starting index per arcade level: 11 gives 0, 12 gives 1, 13 gives 3. Any other
                // level keeps the default 0.
                switch (m_niveau)
                {
                    case 11:
                        m_BgArcadeCurrent = 0;
                        break;

                    case 12:
                        m_BgArcadeCurrent = 1;
                        break;

                    case 13:
                        m_BgArcadeCurrent = 3;
                        break;
                }

                // Only the starting background is made visible.
                m_sprBgArcade[m_BgArcadeCurrent].m_sprRGBA.A = 255;
            }

            // Noir et clean en phase 1 du jeu
            switch (m_niveau)
            {
                // Each Castle level has its own transparent overlay; the three arcade levels share
                // one.
                case 1:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 2:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 3:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_03", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 4:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_04", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 5:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_05", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 11:
                case 12:
                case 13:
                    m_sprBg2 = new CLASS_SPR("PU_Game/PUGA_background_transparent_infini", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;
            }

            // Z 990 keeps the overlay in front of the backgrounds at 998/999. It is centred like
            // them.
            m_sprBg2.m_sprX = 640;
            m_sprBg2.m_sprY = 360;
            m_sprBg2.m_sprZ = 990;


            // Nuages en bas
            switch (m_niveau)
            {
                // Cloud sprites follow the same split as the backgrounds: one per Castle level,
                // all five for arcade.
                case 1:
                    m_sprNuagesBas = new CLASS_SPR("PU_Game/PUGA_nuages_bas_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 2:
                    m_sprNuagesBas = new CLASS_SPR("PU_Game/PUGA_nuages_bas_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 3:
                    m_sprNuagesBas = new CLASS_SPR("PU_Game/PUGA_nuages_bas_03", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 4:
                    m_sprNuagesBas = new CLASS_SPR("PU_Game/PUGA_nuages_bas_04", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 5:
                    m_sprNuagesBas = new CLASS_SPR("PU_Game/PUGA_nuages_bas_05", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;

                case 11:
                case 12:
                case 13:
                    m_sprNuagesBasArcade[0] = new CLASS_SPR("PU_Game/PUGA_nuages_bas_01", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprNuagesBasArcade[1] = new CLASS_SPR("PU_Game/PUGA_nuages_bas_02", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprNuagesBasArcade[2] = new CLASS_SPR("PU_Game/PUGA_nuages_bas_03", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprNuagesBasArcade[3] = new CLASS_SPR("PU_Game/PUGA_nuages_bas_04", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    m_sprNuagesBasArcade[4] = new CLASS_SPR("PU_Game/PUGA_nuages_bas_05", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                    break;
            }

            if (m_modeCastle)
            {
                // Set des coordonnees, adapte le sprite en full coordonnees
                m_sprNuagesBas.m_sprX = 640;
                // Set near the bottom of the screen at Z 10, far in front of the backgrounds. The
                // frame is recalculated to 1280x120.
                m_sprNuagesBas.m_sprY = 686;
                m_sprNuagesBas.m_sprZ = 10;
                m_sprNuagesBas.Ark_SprRecalcAnim(1280, 120);

                // Effet de scroll lent
                m_sprNuagesBas.Ark_SprSetEffectScroll(0.6f, 0);
                // Scrolls at 0.6, faster than the backgrounds' 0.4, giving a parallax effect.
                m_sprNuagesBas.m_sprEftScrollOn = true;
            }
            else
            {
                // Placement and scroll match the Castle clouds. Alpha is cleared so only the
                // current set appears.
                for (int i = 0; i < 5; i++)
                {
                    // Set des coordonnees, adapte le sprite en full coordonnees
                    m_sprNuagesBasArcade[i].m_sprX = 640;
                    m_sprNuagesBasArcade[i].m_sprY = 686;
                    m_sprNuagesBasArcade[i].m_sprZ = 10;
                    m_sprNuagesBasArcade[i].Ark_SprRecalcAnim(1280, 120);

                    // Effet de scroll lent
                    m_sprNuagesBasArcade[i].Ark_SprSetEffectScroll(0.6f, 0);
                    m_sprNuagesBasArcade[i].m_sprEftScrollOn = true;

                    // Mise a zero du canal alpha
                    m_sprNuagesBasArcade[i].m_sprRGBA.A = 0;
                }

                // Uses m_BgArcadeCurrent, which the background block above sets, so that block
                // must run first.
                m_sprNuagesBasArcade[m_BgArcadeCurrent].m_sprRGBA.A = 255;
            }


            // Particules de fond
            switch (m_niveau)
            {
                // Each decor generator gets its own start point. Some are placed off-screen, such
                // as x 1400 or y -30 and 750.
                case 1: gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE1); gen.Ark_GenSetCoordXY(640, 750); break;
                case 2: gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE2); gen.Ark_GenSetCoordXY(640, 360); break;
                case 3: gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE3); gen.Ark_GenSetCoordXY(1400, 360); break;
                case 4: gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE4); gen.Ark_GenSetCoordXY(640, -30); break;
                case 5: gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE5); gen.Ark_GenSetCoordXY(640, 750); break;

                case 11: case 12: case 13:
                    // In arcade mode the generator follows the starting background index, not the
                    // level. Level 13 therefore starts the generator of index 3.
                    switch (m_BgArcadeCurrent)
                    {
                        case 0: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE1); m_genDeco.Ark_GenSetCoordXY(640, 750); break;
                        case 1: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE2); m_genDeco.Ark_GenSetCoordXY(640, 360); break;
                        case 2: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE3); m_genDeco.Ark_GenSetCoordXY(1400, 360); break;
                        case 3: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE4); m_genDeco.Ark_GenSetCoordXY(640, -30); break;
                        case 4: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE5); m_genDeco.Ark_GenSetCoordXY(640, 750); break;
                    }
                    break;
            }
        }


        //
        // Chargement du chemin
        //
        private void PU_GameInitChemin()
        {
            // Castle levels use the path preset for their level number.
            if (m_modeCastle)
            {
                m_chemin = CPUGAChemin.CPUGAChemin_CreateCheminPreset(m_niveau, ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                m_chemin.CPUGAChemin_SetPos(1130, 350, 8);
            }
            else
            {
                // Arcade uses preset 0 and places the path at y 380 instead of 350; the same
                // coordinates are used for both x and the third argument.
                m_chemin = CPUGAChemin.CPUGAChemin_CreateCheminPreset(0, ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                m_chemin.CPUGAChemin_SetPos(1130, 380, 8);
            }
        }


        //
        // Chargement du sprite du chat
        //
        private void PU_GameInitChat()
        {
            // Placed once here; its mood changes during play from the grid's dotted-line state.
            m_chat = new CPUGAChat(((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            m_chat.CPUGAChat_SetPos(200, 400, 700);
        }


        //
        // Chargement de la grille
        //
        private void PU_GameInitGrille()
        {
            // The tier preset is created, initialised and then handed to the grid, which exposes
            // it again as m_grille.m_paliers.
            CPUGAPaliers paliers;
            float speedStart = 0;

            if (m_modeCastle)
            {
                // Castle uses the preset of its level number. Arcade uses preset 6 in trial mode
                // and preset 0 otherwise.
                paliers = CPUGAPaliers.CPUGAPaliers_CreatePalierPreset(m_niveau);
            }
            else
            {
                if (Guide.IsTrialMode)
                {
                    paliers = CPUGAPaliers.CPUGAPaliers_CreatePalierPreset(6);
                }
                else
                {
                    paliers = CPUGAPaliers.CPUGAPaliers_CreatePalierPreset(0);
                }
            }

            // Levels 12 and 13 call Init with 3 and 7; every other level uses the parameterless
            // Init.
            switch (m_niveau)
            {
                case 12:
                    paliers.CPUGAPaliers_Init(3);
                    break;

                case 13:
                    paliers.CPUGAPaliers_Init(7);
                    break;

                default:
                    paliers.CPUGAPaliers_Init();
                    break;
            }


            // The grid loads its content before being initialised with the tiers, speed, level,
            // cat and challenge number.
            m_grille = new CPUGAGrille();
            m_grille.CPUGAGrille_Load(((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);

            // Starting speed per level. For example, levels 1 and 11 start at 0.07 and level 13 at
            // 0.18; an unlisted level keeps 0.
            switch (m_niveau)
            {
                case 1: speedStart = 0.07f; break;
                case 2: speedStart = 0.09f; break;
                case 3: speedStart = 0.10f; break;
                case 4: speedStart = 0.10f; break;
                case 5: speedStart = 0.12f; break;

                case 11: speedStart = 0.07f; break;
                case 12: speedStart = 0.12f; break;
                case 13: speedStart = 0.18f; break;
            }

            // Initialisation avec ou sans tuto
            if (m_niveau == 1)
            {
                // The last argument is true only for level 1.
                m_grille.CPUGAGrille_Initialisation(paliers, speedStart, m_niveau, m_chat, m_numChallenge, true);
            }
            else
            {
                m_grille.CPUGAGrille_Initialisation(paliers, speedStart, m_niveau, m_chat, m_numChallenge, false);
            }
        }


        //
        // Preparation des sprites de pause
        //
        private void PU_GameInitPause()
        {
            // Sprite si aucun challenge en cours
            if (m_numChallenge == -1)
            {
                // A session outside any challenge uses the plain pause sprite.
                m_sprPause = new CLASS_SPR("PU_Game/PUGA_pause", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            }
            // Sprite si un challenge est en cours
            else
            {
                // With a challenge, a different sprite is used and a text line is added at y 535,
                // at Z 1 so it sits in front of the pause sprite at Z 2.
                m_sprPause = new CLASS_SPR("PU_Game/PUGA_pause_challenge", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);

                // Texte du challenge
                m_fntChallenge = new CLASS_FNT("hop", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
                m_fntChallenge.m_fntX = 640;
                m_fntChallenge.m_fntY = 535;
                m_fntChallenge.m_fntZ = 1;
                m_fntChallenge.m_fntScaleX = m_fntChallenge.m_fntScaleY = 0.75f;
                m_fntChallenge.m_fntFont.Spacing = 0;
                // Uses the shared current challenge's text with a period appended.
                m_fntChallenge.Ark_FntSetText(CPUCHChallenges.m_challenge.m_text + ".");
            }

            // Set up for both variants: a 1280x720 frame centred on screen at Z 2.
            m_sprPause.Ark_SprRecalcAnim(1280, 720);
            m_sprPause.m_sprX = 640;
            m_sprPause.m_sprY = 360;
            m_sprPause.m_sprZ = 2;
        }

        //
        // Preparation des infos de jeu (vitesse, score, highscore, ...)
        //
        private void PU_GameInitInfos()
        {
            // Affichage de la vitesse actuelle du jeu
            m_speed = new CLASS_SPR("PU_Game/PUGA_speed", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            // Each frame is 316x72. AUTOPLAY is turned off because the gameplay step picks the
            // frame from the tier each step.
            m_speed.Ark_SprRecalcAnim(316, 72);
            m_speed.Ark_SprResetFlg(FLG_GPH.AUTOPLAY);
            m_speed.m_sprX = 200;
            m_speed.m_sprY = 207;
            m_speed.m_sprZ = 10;

            // Police pour le score
            m_fntScore = new CLASS_FNT("PU_Game/PUGA_font_score", ((GamePuzzle)Game).Content, ((GamePuzzle)Game).m_spriteBatch);
            // Placed at Z 9, just in front of the clouds and speed sprite at Z 10.
            m_fntScore.m_fntX = 200;
            m_fntScore.m_fntY = 107;
            m_fntScore.m_fntZ = 9;
            m_fntScore.m_fntRGBAHexa = 0xFFFFFFFF;
            // Negative spacing packs the digits tighter.
            m_fntScore.m_fntFont.Spacing = -10;
            // This format always shows at least eight digits, zero-padded, with spaces between
            // groups. A score of 1234 therefore appears with leading zeros.
            m_fntScore.Ark_FntSetText(m_grille.m_score.ToString("# #00 000 000"));

            // Mise a jour auto des effets sur le compteur de score
            CLASS_PARTICULE.m_partGenerator[6].m_genGphTarget = m_fntScore;
            CLASS_PARTICULE.m_partGenerator[4].m_genGphTarget = m_fntScore;
            CLASS_PARTICULE.m_partGenerator[37].m_genGphTarget = m_fntScore;
            CLASS_PARTICULE.m_partGenerator[38].m_genGphTarget = m_fntScore;
            CLASS_PARTICULE.m_partGenerator[24].m_genGphTarget = m_fntScore;

            // Highscore display only exists in arcade mode.
            if (!m_modeCastle)
            {
                // Affichage du highscore
                if (Guide.IsTrialMode)
                {
                    // In trial mode the highscore is neither displayed nor tracked during play.
                    m_noHighscore = true;
                }
                else
                {
                    m_noHighscore = false;
                }

                // Read from save data. This class only raises its in-memory copy and never writes
                // it back.
                m_highScore = CLASS_SAVE.m_saveData.m_savHighscore;
                m_newHighscore = false;

                // Built from the score font, so it shares its look; it is then moved to the top
                // right and scaled to 0.7.
                m_fntHighScore = new CLASS_FNT(m_fntScore);
                m_fntHighScore.m_fntX = 1143;
                m_fntHighScore.m_fntY = 95;
                m_fntHighScore.m_fntScaleX = 0.7f;
                m_fntHighScore.m_fntScaleY = 0.7f;

                // With no previous highscore (0 or below), or in trial mode, "---" is shown
                // instead of a number.
                if (m_highScore > 0 && !m_noHighscore)
                {
                    // This format has a single mandatory digit, so a highscore of 5000 shows
                    // without zero padding, unlike the score.
                    m_fntHighScore.Ark_FntSetText(m_highScore.ToString("# ### ### ##0"));
                }
                else
                {
                    m_fntHighScore.Ark_FntSetText("---");
                }
            }
        }


        //
        // Processus principal
        //
        private void PU_GameProcessGame()
        {
            // Used only for the new-highscore fireworks generator, which is not kept.
            CLASS_GEN gen;

            // moveg comes from the left-side directions and moved from the right-side ones. Both
            // go to the grid separately.
            PU_GAME_MOVE moveg = PU_GAME_MOVE.NONE;
            PU_GAME_MOVE moved = PU_GAME_MOVE.NONE;
            // A held direction fires only when its hold timer is a multiple of 7, such as 0, 7 or
            // 14, giving an auto-repeat every seven steps.
            const int gpadMask = 7;
            bool fast = false;
            // These snapshots are compared later in the step. The pause change triggers the volume
            // change, the hint start pauses SFX, and a score change re-renders the score text.
            bool pauseOld = m_pause;
            bool hintOld = CPUGAHints.m_hintsOn;
            long score = m_grille.m_score;

            // Pause automatique
            if(m_grille.m_state == PU_GAME_GRILLE_STATE.GAME)
            {
                // Auto-pause and the Start toggle only apply while the grid is in GAME. An open
                // Guide or a disconnected pad forces pause on every such step; they never clear
                // it.
                if (Guide.IsVisible || !CLASS_GAMEPAD.m_gpad.m_gpadConnected)
                {
                    m_pause = true;
                }
                else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.START] & GAMEPAD_STATE.PRESSED) != 0 && !CPUGAHints.m_hintsOn)
                {
                    // Start toggles pause both ways, but is ignored while a hint is showing.
                    m_pause = !m_pause;
                    CLASS_SOUND.Ark_SndPlaySound("SFX_GA_pause_hint");
                }
            }

            // Sortie de game
            if (m_pause && (CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.BACK] & GAMEPAD_STATE.PRESSED) != 0)
            {
                // Back only counts while paused. The music volume goes back to 1 before the empty
                // track plays, because pausing had halved it.
                m_gameRetour = PU_RETOUR.RETOUR;
                // The fade-out is started here. The exit value is only published once
                // PU_GameProcessFade sees the fade has ended.
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                CLASS_SOUND.Ark_SndSetVolumeCategory("Music", 1);
                CLASS_SOUND.Ark_SndSetVolumeCategory("MusicArcade", 1);
                if(m_modeCastle)
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                else
                    CLASS_SOUND.Ark_SndPlaySound("MUS_AR_vide");
                // From the next Update the gameplay step no longer runs. The rest of this step
                // still returns early because m_pause is set.
                m_state = PUGA_STATE.FADE;
            }


            // Changement de volume de la musique pour la pause
            if(pauseOld != m_pause)
            {
                // Acts only on the step where pause actually changed, so volume and SFX calls are
                // not repeated every frame.
                if (m_pause)
                {
                    // Music is halved on entering pause and all SFX in the category are paused.
                    CLASS_SOUND.Ark_SndSetVolumeCategory("Music", 0.5f);
                    CLASS_SOUND.Ark_SndSetVolumeCategory("MusicArcade", 0.5f);

                    // On pause tous les SFX actuellement en cours
                    CLASS_SOUND.Ark_SndPauseCategory("SFX");
                }
                else
                {
                    // Leaving pause only restores the music volume. The trigger and laser cues are
                    // set again by their own checks later in the step.
                    CLASS_SOUND.Ark_SndSetVolumeCategory("Music", 1);
                    CLASS_SOUND.Ark_SndSetVolumeCategory("MusicArcade", 1);
                }
            }



            // On ne process pas le reste en pause
            if(m_pause)
            {
                // Nothing below runs while paused: no input, grid, path, cat, tier sprite,
                // background rotation, highscore, quit check or score text.
                return;
            }


            // Aide de hint
            if(m_grille.m_state == PU_GAME_GRILLE_STATE.GAME)
            {
                // Y requests a hint, but only while the grid is in GAME.
                if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.Y] & GAMEPAD_STATE.PRESSED) != 0)
                {
                    CPUGAHints.CPUGAHints_StartHint(11);    // 11 car appel a ce stade
                }

                // Hints advance every step in GAME, whether or not Y was pressed.
                CPUGAHints.CPUGAHints_Process();

                // Si hint demarrer, pause du bruitage SFX
                if (hintOld != CPUGAHints.m_hintsOn && CPUGAHints.m_hintsOn)
                {
                    // SFX are paused once, on the step a hint turns on, not every step while it
                    // stays on.
                    CLASS_SOUND.Ark_SndPauseCategory("SFX");
                }

                // While a hint is showing, the rest of the step is skipped, so the grid is frozen
                // much like in pause.
                if (CPUGAHints.m_hintsOn)
                {
                    return;
                }
            }


            // Touches de mouvement de bateau
            // ########################################
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.LLEFT] & GAMEPAD_STATE.DOWN) != 0)
            {
                // The whole direction check is one else-if chain. Only one direction is read per
                // step, in the order left, right, up, down, and the right-side directions count
                // only when no left-side direction is held.
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.LLEFT] % gpadMask == 0)
                {
                    moveg = PU_GAME_MOVE.LEFT;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.LRIGHT] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.LRIGHT] % gpadMask == 0)
                {
                    moveg = PU_GAME_MOVE.RIGHT;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.LUP] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.LUP] % gpadMask == 0)
                {
                    moveg = PU_GAME_MOVE.UP;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.LDOWN] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.LDOWN] % gpadMask == 0)
                {
                    moveg = PU_GAME_MOVE.DOWN;
                }
            }

            // DUAL - Touches de mouvement de bateau
            // ########################################
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.RLEFT] & GAMEPAD_STATE.DOWN) != 0)
            {
                // A right-side direction fills moved instead of moveg, so the grid receives it as
                // the second move.
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.RLEFT] % gpadMask == 0)
                {
                    moved = PU_GAME_MOVE.LEFT;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.RRIGHT] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.RRIGHT] % gpadMask == 0)
                {
                    moved = PU_GAME_MOVE.RIGHT;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.RUP] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.RUP] % gpadMask == 0)
                {
                    moved = PU_GAME_MOVE.UP;
                }
            }
            else if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.RDOWN] & GAMEPAD_STATE.DOWN) != 0)
            {
                if (CLASS_GAMEPAD.m_gpad.m_gpadButtonsPressedTimer[(byte)GAMEPAD_BUTTON.RDOWN] % gpadMask == 0)
                {
                    moved = PU_GAME_MOVE.DOWN;
                }
            }

            // Vitesse rapide
            if ((CLASS_GAMEPAD.m_gpad.m_gpadButtons[(byte)GAMEPAD_BUTTON.A] & GAMEPAD_STATE.DOWN) != 0)
            {
                // Holding A requests fast play, and the trigger cue plays only while A is held.
                fast = true;

                if (m_sndGachette.IsPaused)
                {
                    m_sndGachette.Resume();
                }
            }
            else
            {
                // On release the cue is paused, not stopped, so the next press resumes it.
                if (!m_sndGachette.IsPaused)
                {
                    m_sndGachette.Pause();
                }
            }


            // Process
            if (!m_pause)
            {
                // The grid runs first so the path, the cat and the laser below all react to this
                // step's grid state.
                m_grille.CPUGAGrille_Process(moveg, moved, fast);

                // The path is moved from the grid's progress value every step.
                m_chemin.CPUGAChemin_Move(m_grille.m_scoreAvancement);

                // Changement de l'humeur du chat selon la situation sur la grille
                if (m_grille.m_pointillesState == 0)
                {
                    // Dotted-line states 0 to 4 map to normal, proud, worried, panicked and angry.
                    // Any other value leaves the mood unchanged.
                    m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.NORMAL);
                }
                else if (m_grille.m_pointillesState == 1)
                {
                    m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.PROUD);
                }
                else if (m_grille.m_pointillesState == 2)
                {
                    m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.WORRIED);
                }
                else if (m_grille.m_pointillesState == 3)
                {
                    m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.PANICKED);
                }
                else if (m_grille.m_pointillesState == 4)
                {
                    m_chat.CPUGAChat_ChangeState(PU_GAME_CHAT_STATE.ANGRY);
                }

                // Process du chat
                m_chat.CPUGAChat_Process();


                // SFX quand on a perdu
                if (m_grille.m_pointillesState == 4)
                {
                    // The laser cue runs only while the dotted-line state is 4 and is paused in
                    // every other state.
                    if (m_sndLaser.IsPaused)
                    {
                        m_sndLaser.Resume();
                    }
                }
                else
                {
                    if (!m_sndLaser.IsPaused)
                    {
                        m_sndLaser.Pause();
                    }
                }
            }


            // Process de l'affichage de la vitesse
            // ####################################
            m_speed.m_sprFrmCur = Math.Min(m_grille.m_paliers.m_palierCur, m_speed.m_sprFrmNb - 1);


            // Process du mode Arcade pour le changement de background
            // #######################################################
            if (!m_modeCastle)
            {
                // A new background is only picked when no cross-fade is running. A tier change
                // during a fade is handled once that fade ends.
                if (m_BgArcadeLast == -1)
                {
                    // The wanted background is (tier / 2) % 5, so it changes every two tiers and
                    // wraps after five. For example, tier 5 gives 2 and tier 10 gives 0.
                    if ((m_grille.m_paliers.m_palierCur / 2) % 5 != m_BgArcadeCurrent)
                    {
                        // Choix du contexte suivant
                        m_BgArcadeLast = m_BgArcadeCurrent;
                        // The old index is kept for the fade-out. The decor particles of the old
                        // background are killed at once, and new ones start only when the fade is
                        // over.
                        m_BgArcadeCurrent = (m_grille.m_paliers.m_palierCur / 2) % 5;

                        // Eliminer l'ancien particule + SFX de l'ancien decor
                        switch (m_BgArcadeCurrent)
                        {
                            // Only indices 0, 2 and 4 start new music; indices 1 and 3 keep
                            // whatever is playing.
                            case 0:
                                CLASS_SOUND.Ark_SndPlaySound("MUS_AR_1");
                                break;

                            case 2:
                                CLASS_SOUND.Ark_SndPlaySound("MUS_AR_2");
                                break;

                            case 4:
                                CLASS_SOUND.Ark_SndPlaySound("MUS_AR_3");
                                break;
                        }

                        // Background du fond
                        m_sprBgArcade[m_BgArcadeLast].Ark_SprSetEffectFadeOut(240);
                        // The outgoing background fades out over 240 and gets Z 998, while the
                        // incoming one is made opaque at Z 999.
                        m_sprBgArcade[m_BgArcadeLast].m_sprEftFadeOn = true;
                        m_sprBgArcade[m_BgArcadeLast].m_sprZ = 998;

                        // The incoming background is opaque from the first frame, so it is fully
                        // revealed as the outgoing one fades.
                        m_sprBgArcade[m_BgArcadeCurrent].m_sprRGBA.A = 255;
                        m_sprBgArcade[m_BgArcadeCurrent].m_sprZ = 999;


                        // Background des nuages
                        m_sprNuagesBasArcade[m_BgArcadeLast].Ark_SprSetEffectFadeOut(240);
                        // The clouds cross-fade like the backgrounds. Here too the outgoing sprite
                        // takes the lower Z of the pair, 10 against 11.
                        m_sprNuagesBasArcade[m_BgArcadeLast].m_sprEftFadeOn = true;
                        m_sprNuagesBasArcade[m_BgArcadeLast].m_sprZ = 10;

                        // The incoming clouds become opaque at once and sit at Z 11.
                        m_sprNuagesBasArcade[m_BgArcadeCurrent].m_sprRGBA.A = 255;
                        m_sprNuagesBasArcade[m_BgArcadeCurrent].m_sprZ = 11;

                        // Particules
                        m_genDeco.Ark_GenKill();
                    }
                }
                else
                {

                    // The transition ends once the outgoing background's fade flag reads false.
                    // Only the background is checked, not the clouds.
                    if (m_sprBgArcade[m_BgArcadeLast].m_sprEftFadeOn == false)
                    {
                        // Setting -1 stops Display drawing the outgoing pair and lets the next
                        // step check the tier again.
                        m_BgArcadeLast = -1;

                        // Particules
                        switch (m_BgArcadeCurrent)
                        {
                            // The new decor generator is chosen and placed the same way as in
                            // InitDecors, now for the new current index.
                            case 0: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE1); m_genDeco.Ark_GenSetCoordXY(640, 750); break;
                            case 1: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE2); m_genDeco.Ark_GenSetCoordXY(640, 360); break;
                            case 2: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE3); m_genDeco.Ark_GenSetCoordXY(1400, 360); break;
                            case 3: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE4); m_genDeco.Ark_GenSetCoordXY(640, -30); break;
                            case 4: m_genDeco = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.DECO_ARENE5); m_genDeco.Ark_GenSetCoordXY(640, 750); break;
                        }
                    }

                }

            }




            // Update highscore
            // #####################################
            if (!m_modeCastle && m_numChallenge == -1 && !m_noHighscore)
            {
                // Runs only in arcade mode, outside challenges and outside trial. Once the score
                // passes m_highScore, the highscore text follows the live score.
                if (m_grille.m_score > m_highScore)
                {
                    // Premier Highscore = feu d'artifice
                    if (!m_newHighscore)
                    {
                        // Fireworks fire at most once per session, on the first pass.
                        m_newHighscore = true;

                        // They are skipped when the old highscore was 0, so a first-ever score
                        // only updates the text. For example, with a saved 5000 and a score of
                        // 5200, the fireworks fire once.
                        if (m_highScore > 0)
                        {
                            gen = CLASS_PARTICULE.Ark_PartStartGenerator((int)PU_GENERATOR.COMMENT_NEW_HIGHSCORE);
                            gen.Ark_GenSetCoordXY(672, 360);

                            CLASS_SOUND.Ark_SndPlaySound("SFX_GA_new_highscore");
                        }
                    }
                    // From here on m_highScore equals the live score, so this check stays true as
                    // long as the score keeps rising.
                    m_highScore = m_grille.m_score;
                    m_fntHighScore.Ark_FntSetText(m_highScore.ToString("# ### ### ##0"));
                }
            }


            // Stop les SFX si pas en jeu
            if (m_grille.m_state != PU_GAME_GRILLE_STATE.GAME)
            {
                // These pauses repeat every step the grid is not in GAME, overriding the A-button
                // and dotted-line checks above.
                m_sndGachette.Pause();
                m_sndLaser.Pause();
            }


            // On quitte le jeu de maniere aleatoire, ex : on appuie sur B pendant que le bateau arrive au port :)
            if (m_grille.m_state == PU_GAME_GRILLE_STATE.QUIT)
            {
                // The grid decides which exit is taken. The music is reset to full volume and the
                // empty track is played, just like the Back exit.
                m_gameRetour = m_grille.m_retour;
                CLASS_MOD_FADE.Mod_FadeStartFadeOut(30);
                CLASS_SOUND.Ark_SndSetVolumeCategory("Music", 1);
                CLASS_SOUND.Ark_SndSetVolumeCategory("MusicArcade", 1);
                if(m_modeCastle)
                    CLASS_SOUND.Ark_SndPlaySound("MUS_vide");
                else
                    CLASS_SOUND.Ark_SndPlaySound("MUS_AR_vide");
                // Switches to FADE so the next Update waits for the fade instead of running
                // gameplay.
                m_state = PUGA_STATE.FADE;
            }


            // MAJ du texte du score s'il a changer de valeur
            if (m_grille.m_score != score)
            {
                // The score text is rebuilt only when the score changed during this step, compared
                // with the snapshot taken at the start.
                m_fntScore.Ark_FntSetText(m_grille.m_score.ToString("# #00 000 000"));
            }
        }


        //
        // Processus du fade in/out
        //
        private void PU_GameProcessFade()
        {
            // Called every Update while in FADE. m_retour stays unchanged until the fade module
            // reports the fade has ended.
            if(!CLASS_MOD_FADE.m_fadeIsFading)
            {
                // Publishing the exit here, not when it is chosen, keeps the caller from leaving
                // before the fade-out is complete.
                m_retour = m_gameRetour;
            }
        }


        //
        // Processus des jeu
        //
        public override void Update(GameTime gameTime)
        {
            // Process de l'etat en cours
            switch (m_state)
            {
                // Any other m_state value runs neither step, and only the base update runs.
                case PUGA_STATE.GAME: PU_GameProcessGame(); break;
                case PUGA_STATE.FADE: PU_GameProcessFade(); break;
            }

            // The base update runs after the state step whatever the state.
            base.Update(gameTime);
        }


        //
        // Affichage des jeu
        //
        public override void Display()
        {
            // Affichage des decors
            if (m_modeCastle)
            {
                // Every element is queued into the Z-sorted list, so depth comes from each m_sprZ
                // and not from the call order here.
                m_sprBg.Ark_SprDisplayToZSort();
                m_sprNuagesBas.Ark_SprDisplayToZSort();
            }
            else
            {
                // The outgoing background and cloud pair are drawn only during a cross-fade, while
                // m_BgArcadeLast is not -1.
                if (m_BgArcadeLast != -1)
                {
                    m_sprBgArcade[m_BgArcadeLast].Ark_SprDisplayToZSort();
                    m_sprNuagesBasArcade[m_BgArcadeLast].Ark_SprDisplayToZSort();
                }

                // The current arcade pair is always drawn.
                m_sprBgArcade[m_BgArcadeCurrent].Ark_SprDisplayToZSort();
                m_sprNuagesBasArcade[m_BgArcadeCurrent].Ark_SprDisplayToZSort();                
            }
            // The overlay is queued in both modes.
            m_sprBg2.Ark_SprDisplayToZSort();
            // The grid, path and cat draw themselves.
            m_grille.CPUGAGrille_Display();
            m_chemin.CPUGAChemin_Display();
            m_chat.CPUGAChat_Display();

            // Infos de jeu
            m_speed.Ark_SprDisplayToZSort();
            // The tier sprite and score text are queued every frame, paused or not.
            m_fntScore.Ark_FntDisplayToZSort();

            // The highscore font only exists in arcade mode, so it is only queued there.
            if (!m_modeCastle)
            {
                m_fntHighScore.Ark_FntDisplayToZSort();
            }


            // Hint
            CPUGAHints.CPUGAHints_Display();


            // Affichage pause
            if (m_pause)
            {
                // The pause overlay is queued at Z 2 on top of the scene, so the paused game stays
                // visible beneath it.
                m_sprPause.Ark_SprDisplayToZSort();

                // Affichage en plus du texte du challenge
                if (m_numChallenge != -1)
                {
                    // The challenge text is only queued when a challenge is active, the only case
                    // where its font was created.
                    m_fntChallenge.Ark_FntDisplayToZSort();
                }
            }
        }
    }
}
