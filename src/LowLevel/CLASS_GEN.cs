namespace LowLevel
{
    // ******************************************************************************
    // ** CLASS GENERATOR
    // **
    // ******************************************************************************
    class CLASS_GEN
    {
        // ******************************************************************************

        public delegate void CALLBACK(short _type);

        // ******************************************************************************

        public CLASS_GEN m_genRef;                    // Pointeur de generateur originel les generateurs sont pas clones pour leur recursion

        public int m_genSprHandler;                   // Pointeur sur une sprite associée au générateur pour l'effet d'ombre par exemple

        // ** MANAGER

        public short m_genType;                       // Type de generateur

        // ** LOCALISATION

        public float m_genCoordX;                     // Position du point d'ou sortent les particules (ecran)
        public float m_genCoordY;                     // Position du point d'ou sortent les particules (ecran)

        public float m_genCoordZ;                     // Z du generateur pour le z sorting

        // ** DIRECTION

        public float m_genAngStart;                   // Premier angle en eme de degres ou ce situe le premier point
        public float m_genAngStop;                    // Angle de fin d'emission exemple 10 et 350 crée un effet d'angle ouvert et 90 et 80 un effet cirulaire tournant , a -1 aucun stop
        public float m_genAngInc;                     // Cause la rotation de l'angle de depart.
        public float m_genAngCur;
        public float m_genAngEcart;                   // Ecart entre chaque particule odnée

        // ** VITESSE

        public short m_genBoulItNb;                   // Nombebre de particules (bouletes) générees a chaque appel de la boucle de job

        // ** TIMER

        public short m_genFreq;                       // Fréquence de l'emit en nb d'iteration du programme
        public short m_genFreqCur;

        public short m_genTimeActif;                  // Temps pendant lequel l'emitter est actif ( =End_Time dans l'editeur.. ) -1 = au lieu de 65536 ....
        public short m_genTimePause;                  // Temps pendant lequel l'emitter pause le jeu
        public short m_genTimeCur;

        public short m_genIterStart;                  // Nombre d'iteration qu'il faut atttendre entre le process de l'emitter et l'emission effective.

        public short m_genBoulCount;                  // Nombre de particules actives pour ce generateur
        public short m_genBoulNbMax;                  // Nombre de particules maximum autorisees pour ce generateur

        public short m_genBoulCurMin;
        public short m_genBoulCurMax;

        public float m_genZ;                          // Niveau de profondeur des particules de ce générateur

        // ** COLLISION

        public FLG_GEN m_genFlg;                      // Flag de fonctionnement des generateurs de particules

        // ** BOULETTE

        public CLASS_BOUL[] m_genBoul;                // Tableau des particules (bouletes) du generateur

        // ** EFFECTEUR

        public short m_genBoulLife;                   // Temps de vie en iteration d'appel de Ark_GenProcessEmitter pour chacune des particules

        public float m_genBoulRotate;                 // Effecteur de rotation constant en deg par iteration ( float pour plus de precision du mouvement )

        public short m_genScrLimitLeft;               // Limite en pixel d'écran
        public short m_genScrLimitRight;              // Limite en pixel d'écran
        public short m_genScrLimitUp;                 // Limite en pixel d'écran
        public short m_genScrLimitDown;               // Limite en pixel d'écran

        public float m_genGravVectX;                  // Effecteur de gravité en x vy  .. boulette.accel ajoute gravité au vecteur de vitesse
        public float m_genGravVectY;                  // avec cette effecteur on peu s'affranchir du vecteur vitesse pour simuler une force exterieure à axe de poussée variable
        public float m_genGravAngle;                  // Angle en degrés de la force d'accélération
        public float m_genGravForce;                  // Force d'accélération

        public CLASS_GPH m_genGphTarget;              // Image cible pour le zoom
        public float m_genSpeedMin;                   // Autre effecteur d'acceleration de mouvement
        public float m_genSpeedMax;                   // Autre effecteur d'acceleration de mouvement
        public float m_genSpeedInc;                   // Autre effecteur d'acceleration de mouvement

        public float m_genScaleXMin;                  // Effecteur de points de deformation horizontale
        public float m_genScaleXMax;                  // Effecteur de points de deformation horizontale
        public float m_genScaleYMin;                  // Effecteur de points de deformation verticale
        public float m_genScaleYMax;                  // Effecteur de points de deformation verticale

        public float m_genScaleIn;                    // Effecteur de taille acceleration a l'entree
        public float m_genScaleOut;                   // Effecteur de taille acceleration a la sortie

        public short m_genAlphaMin;                   // Transparence à la creation
        public short m_genAlphaMax;                   // Transparence à la sortie

        public short m_genFadeIn;                     // Nb de frames d'apparition
        public short m_genFadeOut;                    // Nb de frames de disparition

        public short m_genFrmStart;                   // Frame de depart de l'animation
        public short m_genFrmStop;                    // Frame maxi du parcours d'animation
        public short m_genFrmLoop;                    // Frame de retour si on atpont la frame maxi des boulettes (frameCur < frmLoop => lifeCur = 0)
        public short m_genFrmCur;                     // Frame courante valeur maximale autorisee de frame courante es boulettes

        public float m_genAnmSpeed;                   // Vitesse d'animation x.x frames par iteration timer
        public float m_genAnmSpeedCur;                // Accumulateur de vitesse pour incrementer correctement la sprite

        // ** RANDOM

        public short m_genRndFreq;                    // Randomisation de la Frequence/s
        public short m_genRndBoulLife;                // Randomisation de la Vie Des Boulettes

        public float m_genRndCoordX;                  // Randomisation du point d'emission en x
        public float m_genRndCoordY;                  // Randomisation du point d'emission en y

        public short m_genRndAlpha;                   // Randomisation de la transparence a la creation
        public float m_genRndScale;                   // Randomisation de la taille a la creation
        public short m_genRndFrame;                   // Randomisation de la Frame de depart d'animization
        public float m_genRndAngle;                   // Randomisation du point de départ de l'animisation
        public float m_genRndSpeed;                   // Randomisation de la vitesse de mouvement

        public short m_genRndMaskOnce;                // Generateur NON randomized
        
        // ** RECURSION

        public short m_genRecStartIdx;                // Generateur en cas de boulette en début de vie , recupéré pour la référence., recalculé à chaque fois pour permettre la pondération de fréquence de déclenchement des generateurs et leur chaînage en boucle
        public CLASS_GEN m_genRecStart;              // Pointeur de generateur de départ
        public ushort m_genRecStartMask;             // Masque de realisation aléatoire du generateur de depart

        public short m_genRecEndIdx;                  // Pondération overridée par le générateur de fin de vie especiale
        public CLASS_GEN m_genRecEnd;                // Pointeur de generateur de fin de vie
        public ushort m_genRecEndMask;               // Masque de realisation aléatoire du generateur de fin

        // ** INTERMEDIAIRE

        public short m_genRecInterIdx;                // Généréateut inter les deux precedents = nuage de fumée pour les explosions par exemple se charge de relancer un généreateur intermédiaire
        public CLASS_GEN m_genRecInter;              // Pointeur de generateur intermediaire
        public ushort m_genRecInterMask;             // Masque de realisation aléatoire du generateur de fin
        public short m_genRecInterFreq;               // Frequence d'emission du generateur de fumée

        public short m_genRecInterNb;
        public short m_genRecInterNbCur;

        // ** CHAINE/TEXTE

        public string m_genText;

        // ** CALLBACK

        public CALLBACK m_genCallback;


        //*----------------------
        // * Constructeur
        //*----------------------
        public CLASS_GEN(CLASS_GPH _graph, short _boulNbMax)
        {
            // A fresh generator is its own reference, so particle slots and the min/max search
            // window live on itself until Ark_GenClone points it elsewhere.
            m_genRef = this;

            m_genType = 1;

            m_genCoordX = 1000;
            m_genCoordY = 200;
            m_genCoordZ = 0;

            m_genAngStart = 10;
            m_genAngStop = 0;
            m_genAngInc = 0;
            m_genAngCur = 10;
            m_genAngEcart =0;

            m_genBoulItNb = 5;
            
            m_genFreq = 20;
            m_genFreqCur = 0;

            // -1 means no active/pause cycle: Ark_GenProcessGenerator then emits on frequency
            // alone, forever.
            m_genTimeActif = -1;
            m_genTimePause = -1;
            m_genTimeCur = 0;

            m_genIterStart = 0;

            m_genBoulCount = 0;
            m_genBoulNbMax = 2000;

            m_genBoulCurMin = 0;
            m_genBoulCurMax = 0;

            m_genFlg = FLG_GEN.ACC_LIN;

            m_genScrLimitLeft = 0;
            m_genScrLimitRight = 0;
            m_genScrLimitUp = 0;
            m_genScrLimitDown = 0;

            m_genGravVectX = 0;
            m_genGravVectY = 0;
            m_genGravAngle = 0;
            m_genGravForce = 0;

            m_genBoulLife = 600;
            m_genBoulRotate = 0;

            m_genSpeedMin = 1;
            m_genSpeedMax = 1;
            m_genSpeedInc = 0;

            m_genScaleXMin = 1;
            m_genScaleXMax = 1;
            m_genScaleYMin = 1;
            m_genScaleYMax = 1;

            m_genScaleIn = 0;
            m_genScaleOut = 0;

            m_genAlphaMin = 255;
            m_genAlphaMax = 255;
            m_genFadeIn = 0;
            m_genFadeOut = 0;

            m_genFrmStart = 0;
            // A negative stop frame makes Ark_GenCreateBoul use the graphic's full frame count as
            // the animation span.
            m_genFrmStop = -1;
            m_genFrmLoop = 0;
            m_genFrmCur = 0;

            m_genAnmSpeed = 5;
            m_genAnmSpeedCur = 0;

            m_genRndFreq = 0;
            m_genRndBoulLife = 0;
            m_genRndCoordX = 0;
            m_genRndCoordY = 0;
            m_genRndAlpha = 0;
            m_genRndScale = 0;
            m_genRndFrame = 0;
            m_genRndAngle = 0;
            m_genRndSpeed = 0;

            m_genRndMaskOnce = 0;

            m_genRecStartIdx  = 0;
            m_genRecStart = null;
            m_genRecStartMask = 0;

            m_genRecEndIdx = 0;
            m_genRecEnd = null;
            m_genRecEndMask = 0;

            m_genRecInterIdx = 0;
            m_genRecInter = null;
            m_genRecInterMask = 0;
            m_genRecInterFreq = 0;

            m_genRecInterNb = 0;
            m_genRecInterNbCur = 0;

            m_genCallback = null;

            m_genGphTarget = null;

            m_genText = null;

            // Passing -1 skips allocation, leaving m_genBoul null until Ark_GenInitBoul is called;
            // m_genBoulNbMax then keeps the default 2000.
            if (_boulNbMax != -1)
            {
                m_genBoulNbMax = _boulNbMax;

                m_genBoul = new CLASS_BOUL[m_genBoulNbMax]; // attention a le creer a poste supplementaire A POSTERIORI

                for (int cur = 0; cur < m_genBoulNbMax; cur++)
                {
                    m_genBoul[cur] = new CLASS_BOUL(this, _graph, 0);
                }
            }
        }

        //*----------------------
        // * Methode d'allocation des particles du genérateur si ce dernier n'a pas été utilisé en mode standalone
        // * operation necessaire pour la duplication lors de la récursion des générateurs en effets specifiques (si un generateur initial en boulette en fond de vie est un multiple de lui même il faut les creer après
        // * LE CHARGEMENT DES FICHIERS)
        //*----------------------
        public void Ark_GenInitBoul(CLASS_GPH _graph)
        {
            // Replaces any existing particle array; call this only while the generator has no live
            // particles, since the old slots are dropped.
            m_genBoul = new CLASS_BOUL[m_genBoulNbMax]; // attention a le creer a poste supplementaire A POSTERIORI

            for (int cur = 0; cur < m_genBoulNbMax; cur++)
            {
                m_genBoul[cur] = new CLASS_BOUL(this, _graph, 0);
            }
        }

        //*----------------------
        // * Methode de duplication du generateur lors de la recheche d'un generateur actif/inactif pour récursion
        // * Simulation d'un suppport de clonage
        //*----------------------
        public void Ark_GenClone(CLASS_GEN _genRef)
        {
            // The clone emits into the reference's particle slots, not its own: Ark_GenCreateBoul
            // always indexes m_genRef.m_genBoul and moves the reference's min/max window.
            m_genRef = _genRef;
            //rien ne saurait dépendre d'autres variables particulieres comme les lignes du tracer d effet

            m_genType = _genRef.m_genType;

            m_genCoordX = _genRef.m_genCoordX;
            m_genCoordY = _genRef.m_genCoordY;
            m_genCoordZ = _genRef.m_genCoordZ;
            
            m_genAngStart = _genRef.m_genAngStart;
            m_genAngStop = _genRef.m_genAngStop; 
            m_genAngInc = _genRef.m_genAngInc; 
            m_genAngCur = _genRef.m_genAngCur;
            m_genAngEcart = _genRef.m_genAngEcart;
            
            m_genBoulItNb = _genRef.m_genBoulItNb;

            m_genFreq = _genRef.m_genFreq;
            m_genFreqCur = _genRef.m_genFreqCur;
            
            m_genTimeActif = _genRef.m_genTimeActif;
            m_genTimePause = _genRef.m_genTimePause;
            m_genTimeCur = _genRef.m_genTimeCur;

            m_genIterStart = _genRef.m_genIterStart;

            m_genBoulCount = _genRef.m_genBoulCount;
            m_genBoulNbMax = _genRef.m_genBoulNbMax;

            m_genBoulCurMin = _genRef.m_genBoulCurMin;
            m_genBoulCurMax = _genRef.m_genBoulCurMax;

            m_genZ = _genRef.m_genZ;

            m_genFlg = _genRef.m_genFlg;

            m_genBoulLife = _genRef.m_genBoulLife;
            m_genBoulRotate = _genRef.m_genBoulRotate;

            m_genScrLimitLeft = _genRef.m_genScrLimitLeft;
            m_genScrLimitRight = _genRef.m_genScrLimitRight;
            m_genScrLimitUp = _genRef.m_genScrLimitUp;
            m_genScrLimitDown = _genRef.m_genScrLimitDown;

            m_genGravVectX = _genRef.m_genGravVectX;
            m_genGravVectY = _genRef.m_genGravVectY;
            m_genGravAngle = _genRef.m_genGravAngle;
            m_genGravForce = _genRef.m_genGravForce;
            
            m_genGphTarget = _genRef.m_genGphTarget;

            m_genSpeedMin = _genRef.m_genSpeedMin;
            m_genSpeedMax = _genRef.m_genSpeedMax;
            m_genSpeedInc = _genRef.m_genSpeedInc;
            
            m_genScaleXMin = _genRef.m_genScaleXMin;
            m_genScaleXMax = _genRef.m_genScaleXMax;
            m_genScaleYMin = _genRef.m_genScaleYMin;
            m_genScaleYMax = _genRef.m_genScaleYMax;
            
            m_genScaleIn = _genRef.m_genScaleIn;
            m_genScaleOut = _genRef.m_genScaleOut;

            m_genAlphaMin = _genRef.m_genAlphaMin;
            m_genAlphaMax = _genRef.m_genAlphaMax;
            m_genFadeIn = _genRef.m_genFadeIn;
            m_genFadeOut = _genRef.m_genFadeOut;

            m_genFrmStart = _genRef.m_genFrmStart;
            m_genFrmStop = _genRef.m_genFrmStop;
            m_genFrmLoop = _genRef.m_genFrmLoop;
            m_genFrmCur = _genRef.m_genFrmCur;

            m_genAnmSpeed = _genRef.m_genAnmSpeed;
            m_genAnmSpeedCur = _genRef.m_genAnmSpeedCur;

            m_genRndFreq = _genRef.m_genRndFreq;
            m_genRndBoulLife = _genRef.m_genRndBoulLife;
            m_genRndCoordX = _genRef.m_genRndCoordX;
            m_genRndCoordY = _genRef.m_genRndCoordY;
            m_genRndAlpha = _genRef.m_genRndAlpha;
            m_genRndScale = _genRef.m_genRndScale;
            m_genRndFrame = _genRef.m_genRndFrame;
            m_genRndAngle = _genRef.m_genRndAngle;
            m_genRndSpeed = _genRef.m_genRndSpeed;

            m_genRndMaskOnce = _genRef.m_genRndMaskOnce;

            m_genRecStartIdx =  _genRef.m_genRecStartIdx;
            // Recursion targets are shared references, not copies, so every clone chains into the
            // same start, end and intermediate generators.
            m_genRecStart = _genRef.m_genRecStart;
            m_genRecStartMask = _genRef.m_genRecStartMask;

            m_genRecEndIdx = _genRef.m_genRecEndIdx;
            m_genRecEnd = _genRef.m_genRecEnd;
            m_genRecEndMask = _genRef.m_genRecEndMask;

            m_genRecInterIdx = _genRef.m_genRecInterIdx;
            m_genRecInter = _genRef.m_genRecInter;
            m_genRecInterMask = _genRef.m_genRecInterMask;
            m_genRecInterFreq = _genRef.m_genRecInterFreq;
            m_genRecInterNb = _genRef.m_genRecInterNb;
            m_genRecInterNbCur = _genRef.m_genRecInterNbCur;     

            m_genText = _genRef.m_genText;

            m_genCallback = _genRef.m_genCallback;
        }

        //*----------------------
        // * Methode de reinitialisation des generateurs recurssifs
        // * necessaire de reinitializer une fois tous les generateurs prets le tableau ayant ete divise : ne peut pas exister a priori dans le constructeur  
        //*----------------------
        public void Ark_GenInitRecursif(CLASS_GEN[] _genTab)
        {
            // Indices outside 0..m_partGeneratorNb-1 (including -1) mean no chained generator;
            // _genTab must hold at least m_partGeneratorNb entries.
            if ((m_genRecStartIdx > -1) && (m_genRecStartIdx < CLASS_PARTICULE.m_partGeneratorNb))
            {
                m_genRecStart = _genTab[m_genRecStartIdx];
            }
            else
            {
                m_genRecStart = null;
            }
            if ((m_genRecEndIdx > -1) && (m_genRecEndIdx < CLASS_PARTICULE.m_partGeneratorNb))
            {
                m_genRecEnd = _genTab[m_genRecEndIdx];
            }
            else
            {
                m_genRecEnd = null;
            }
            if ((m_genRecInterIdx > -1) && (m_genRecInterIdx < CLASS_PARTICULE.m_partGeneratorNb))
            {
                m_genRecInter = _genTab[m_genRecInterIdx];
            }
            else
            {
                m_genRecInter = null;
            }
        }

        //*----------------------
        // * Methode CREATE de BOULET
        // *----------------------
        public short Ark_GenCreateBoul(short _boulCreateNb)
        {
            return Ark_GenCreateBoul(_boulCreateNb, m_genCoordX, m_genCoordY);
        }

        public short Ark_GenCreateBoul(short _boulCreateNb, float _x, float _y)
        {
            short cur = 0;
            float angle;

            // Random offsets are drawn once per call and stored in CLASS_BOUL statics, so every
            // particle of one burst shares them; they must be set before the creation loop reads
            // them.
            CLASS_BOUL.m_boulRndBoulLifeCur = (short)(m_genRndBoulLife * CLASS_TOOLS.m_random.NextDouble());
            CLASS_BOUL.m_boulRndAlphaCur = (short)(m_genRndAlpha * CLASS_TOOLS.m_random.NextDouble());
            // Next(-128, 128) / 256 gives a factor in [-0.5, 0.5), so the spread is centred: with
            // m_genRndCoordX = 40 the offset falls in [-20, 20).
            CLASS_BOUL.m_boulRndCoordXCur = m_genRndCoordX * CLASS_TOOLS.m_random.Next(-128, 128) / 256.0f;
            CLASS_BOUL.m_boulRndCoordYCur = m_genRndCoordY * CLASS_TOOLS.m_random.Next(-128, 128) / 256.0f;
            CLASS_BOUL.m_boulRndSpeedCur = (float)(m_genRndSpeed * CLASS_TOOLS.m_random.NextDouble());
            CLASS_BOUL.m_boulRndScaleCur = (float)(m_genRndScale * CLASS_TOOLS.m_random.NextDouble());
            CLASS_BOUL.m_boulRndAngleCur = (float)(m_genRndAngle * CLASS_TOOLS.m_random.NextDouble());
            CLASS_BOUL.m_boulRndFrameCur = (short)(m_genRndFrame * CLASS_TOOLS.m_random.NextDouble());

            short diffFrm;
            diffFrm = (short)(m_genFrmStop - m_genFrmStart);

            // Start 2, stop 6 gives a span of 4; a stop below the start falls back to the whole
            // strip of the first particle's graphic.
            if (diffFrm < 0)
            {
                diffFrm = (short)(m_genRef.m_genBoul[0].m_boulGph.m_gphFrmNb);
            }

            // ajustage frame
            if (m_genAnmSpeed > -1.0f) // si il ya l'anim n ecst pas une image fixe
            {
                // Scales the 0..m_genRndFrame draw by the span, then clamps so start plus span
                // stays inside the strip: with 10 frames and a span of 4 the offset is capped at
                // 6.
                CLASS_BOUL.m_boulRndFrameCur = (short)(CLASS_BOUL.m_boulRndFrameCur * diffFrm);

                if (CLASS_BOUL.m_boulRndFrameCur > ((m_genRef.m_genBoul[0].m_boulGph.m_gphFrmNb) - diffFrm))
                {
                    CLASS_BOUL.m_boulRndFrameCur = (short)(m_genRef.m_genBoul[0].m_boulGph.m_gphFrmNb - diffFrm);
                }
            }

            // Consecutive particles in one burst fan out by m_genAngEcart from the current
            // emission angle.
            angle = m_genAngCur;

            // The search starts at m_genBoulCurMin, so slots below it are assumed busy; a burst
            // that fills up returns the slot index after the last created one.
            for (short i = m_genRef.m_genBoulCurMin; i < m_genRef.m_genBoulNbMax; i++)
            {
                if (m_genRef.m_genBoul[i].Ark_BoulIsFree() == true)
                {
                    m_genRef.m_genBoul[i].Ark_BoulCreate(this, _x, _y, angle, i, cur);
                    cur++;
                    if (cur == _boulCreateNb)
                    {
                        m_genRef.m_genBoulCurMin = (short)(i + 1);
                        if (m_genRef.m_genBoulCurMin > m_genRef.m_genBoulCurMax)
                        {
                            m_genRef.m_genBoulCurMax = m_genRef.m_genBoulCurMin;
                        }
                        return i;
                    }
                    angle += m_genAngEcart;
                }
            }

            // When the array runs out, fewer than _boulCreateNb particles are made and the window
            // is pinned to the end, so later calls find no free slot until something lowers
            // m_genBoulCurMin.
            m_genRef.m_genBoulCurMin = m_genRef.m_genBoulNbMax;
            m_genRef.m_genBoulCurMax = m_genRef.m_genBoulCurMin;

            return m_genRef.m_genBoulNbMax;
        }

        //*----------------------
        // * Methode KILL
        // *----------------------
        public void Ark_GenKill()
        {
            // Only flags the kill; Ark_GenProcessGenerator clears ACTIVE once the particle count
            // reaches zero, so live particles finish their life.
            m_genFlg |= FLG_GEN.TOKILL;
        }

        public void Ark_GenKillBoulette()
        {
            if (m_genBoulNbMax > 0)
            {
                // Only slots below m_genBoulCurMax can be live, so the loop stops there.
                for (int cur = 0; cur < m_genBoulCurMax; cur++)
                {
                    m_genBoul[cur].Ark_BoulEnd();
                }
            }
        }

        //*----------------------
        // * Methode SET XY EMITTER
        // *----------------------
        public void Ark_GenSetCoordXY(float _coordX, float _coordY)
        {
            m_genCoordX = _coordX;
            m_genCoordY = _coordY;
        }

        //*----------------------
        // * Methode de DECLENCHEUR EMITTEUR
        // *----------------------
        public void Ark_GenProcessGenerator()
        {
            // si il n'est pas actif on ne fait rien
            if ((m_genFlg & FLG_GEN.ACTIVE) == 0)
            {
                return;
            }

            // si it faut supprimer on ne fait plus rien
            if ((m_genFlg & FLG_GEN.TOKILL) != 0)
            {
                // m_genBoulCount is rebuilt by Ark_GenProcessBoulette, which resets it to zero
                // each pass; run that before this so the count is current.
                if (m_genBoulCount == 0) 
                {
                    // on desactive le generateur
                    if ((m_genFlg & FLG_GEN.ACTIVE) != 0)
                    {
                        // Flags are removed by subtraction, which is only correct because each is
                        // tested present first.
                        m_genFlg -= FLG_GEN.ACTIVE;
                    }
                    if ((m_genFlg & FLG_GEN.TOKILL) != 0)
                    {
                        m_genFlg -= FLG_GEN.TOKILL;
                    }
                }
                return;
            }

            // With SEQSENS set the generator is in its active phase; when the timer runs out it
            // switches to the pause length, or is killed if there is no pause.
            if (m_genTimeActif != -1)
            {
                // Si on avance dans l'emission tps de vie actif ou tps de vie de pause
                if ((m_genFlg & FLG_GEN.SEQSENS) != 0)
                {
                    // s'il n'y a pas de fin de vie on ne tient pas compte du timer actif / pause
                    if (m_genTimeCur != -1)
                    {
                        m_genTimeCur--;
                        if (m_genTimeCur <= 0)
                        {
                            // si pas de tps d'actif mais un tps de pause alors switch
                            if (m_genTimePause >= 0)
                            {
                                m_genFlg -= FLG_GEN.SEQSENS;
                                m_genTimeCur = m_genTimePause;
                            }
                            else
                            {
                                Ark_GenKill();
                                return;
                            }
                        }
                    }

                    m_genFreqCur--;
                    if (m_genFreqCur <= 0)
                    {
                        // A timer of -1 starts the active phase on the first emission.
                        if (m_genTimeCur == -1)
                        {
                            m_genTimeCur = m_genTimeActif;
                        }

                        // A negative stop angle lets the angle turn freely; otherwise it wraps
                        // inside the start/stop range, in the direction given by the sign of
                        // m_genAngInc.
                        if (m_genAngStop < 0)
                        {
                            m_genAngCur += m_genAngInc;
                        }
                        else
                        {
                            m_genAngCur += m_genAngInc;
                            if (m_genAngInc > 0)
                            {
                                if (m_genAngStart < m_genAngStop)
                                {
                                    if (m_genAngCur > m_genAngStop)
                                    {
                                        m_genAngCur = m_genAngStart;
                                    }
                                }
                                else
                                {
                                    if (m_genAngCur > m_genAngStart)
                                    {
                                        m_genAngCur = m_genAngStop;
                                    }
                                }
                            }
                            else
                            {
                                if (m_genAngInc < 0)
                                {
                                    if (m_genAngStart < m_genAngStop)
                                    {
                                        if (m_genAngCur < m_genAngStart)
                                        {
                                            m_genAngCur = m_genAngStop;
                                        }
                                    }
                                    else
                                    {
                                        if (m_genAngCur < m_genAngStop)
                                        {
                                            m_genAngCur = m_genAngStart;
                                        }
                                    }
                                }
                            }
                        }
                        // Next delay: with m_genFreq 20 and m_genRndFreq 10 this is 20 to 29
                        // iterations, truncated to a short.
                        m_genFreqCur = (short)(m_genFreq + (m_genRndFreq * CLASS_TOOLS.m_random.NextDouble()));
                        Ark_GenCreateBoul(m_genBoulItNb);
                    }
                }
                else
                {
                    // si on a termine lactif on passe dans la pause
                    m_genTimeCur--;
                    if (m_genTimeCur <= 0)
                    {
                        m_genFlg |= FLG_GEN.SEQSENS;
                        m_genTimeCur = m_genTimeActif;
                    }
                }
            }
            else
            {
                // Same angle stepping and emission as the timed path, without any active/pause
                // phases.
                m_genFreqCur--;
                if (m_genFreqCur <= 0)
                {
                    if (m_genAngStop < 0)
                    {
                        m_genAngCur += m_genAngInc;
                    }
                    else
                    {
                        m_genAngCur += m_genAngInc;
                        if (m_genAngInc > 0)
                        {
                            if (m_genAngStart < m_genAngStop)
                            {
                                if (m_genAngCur > m_genAngStop)
                                {
                                    m_genAngCur = m_genAngStart;
                                }
                            }
                            else
                            {
                                if (m_genAngCur > m_genAngStart)
                                {
                                    m_genAngCur = m_genAngStop;
                                }
                            }
                        }
                        else
                        {
                            if (m_genAngInc < 0)
                            {
                                if (m_genAngStart < m_genAngStop)
                                {
                                    if (m_genAngCur < m_genAngStart)
                                    {
                                        m_genAngCur = m_genAngStop;
                                    }
                                }
                                else
                                {
                                    if (m_genAngCur < m_genAngStop)
                                    {
                                        m_genAngCur = m_genAngStart;
                                    }
                                }
                            }
                        }
                    }
                    m_genFreqCur = (short)(m_genFreq + (m_genRndFreq * CLASS_TOOLS.m_random.NextDouble()));
                    Ark_GenCreateBoul(m_genBoulItNb);
                }
            }
        }

        //*----------------------
        // * Methode APPEL PERIODIQUE des EFFECTEURS PARTICULES
        // *----------------------
        public void Ark_GenProcessBoulette()
        {
            // Reset here so particle processing can count the live particles again during the
            // loop.
            m_genBoulCount = 0;

            if (m_genBoulNbMax > 0)
            {
                for(int cur = 0; cur < m_genBoulCurMax; cur++)
                {
                    m_genBoul[cur].Ark_BoulProcess();
                }
            }
        }

        //*----------------------
        // * Methode APPEL PERIODIQUE DISPLAY PARTICULES
        // *----------------------
        public void Ark_GenDisplay()
        {
            for (int cur = 0; cur < m_genBoulCurMax; cur++)
            {
                if (m_genBoul[cur].Ark_BoulIsDisplayable() == true)
                {
                    m_genBoul[cur].Ark_BoulDisplay();
                }
            }
        }
    }
}
