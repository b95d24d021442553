/*
 * Runs one particle of a generator-driven emitter. The constructor fills the slot from a generator
 * and clones its graphic, Ark_BoulCreate re-arms the slot with the generator's ranges plus random
 * or shared draws, and Ark_BoulProcess advances it each frame through motion, speed ramp, scale
 * and alpha envelopes, animation and rotation. A particle is live while m_boulLife is above zero;
 * Ark_BoulEnd zeroes it, moves the graphic to X = -100 and reports the freed slot index to the
 * reference generator. The static m_boulRnd*Cur fields belong to the class, so every particle
 * whose generator sets the matching m_genRndMaskOnce bit takes the same value. Death, leaving the
 * screen limits and a repeating timer can each start a further recursive emission through
 * CLASS_PARTICULE.Ark_PartStartRecursif, aimed along the particle's heading.
 */
using System;
using Microsoft.Xna.Framework;

namespace LowLevel
{
    /// <summary>
    /// A reusable particle slot. Its alpha lives in the low byte of m_boulGph.m_gphRGBAHexa, and
    /// the code reads and writes it there with 0xff masks.
    /// </summary>
    class CLASS_BOUL
    {
        /// <summary>
        /// Slot index, -1 until Ark_BoulCreate sets it; Ark_BoulEnd uses it to lower the reference
        /// generator's m_genBoulCurMin.
        /// </summary>
        short m_boulIdx;
        /// <summary>
        /// Remaining frames. Ark_BoulProcess counts it down by one per call, and zero or less means
        /// the slot is free.
        /// </summary>
        int m_boulLife;
        /// <summary>
        /// Per-frame scale steps: growth toward the generator maximum, and shrinking toward the
        /// minimum once the remaining life is shorter than the shrink would take.
        /// </summary>
        float m_boulScaleIn;
        float m_boulScaleOut;
        /// <summary>
        /// Per-frame alpha steps: fading in toward m_genAlphaMax, and fading out toward zero near
        /// the end of life.
        /// </summary>
        short m_boulFadeIn;
        short m_boulFadeOut;
        /// <summary>
        /// Graphic obtained from Ark_GphClone of the generator's graphic; every per-particle
        /// position, scale, alpha, frame and rotation is written to it.
        /// </summary>
        public CLASS_GPH m_boulGph;
        /// <summary>
        /// Frame range for this particle. Playback advances up to, but not including, m_boulFrmStop
        /// and then jumps back to m_boulFrmLoop.
        /// </summary>
        short m_boulFrmStart;
        short m_boulFrmStop;
        short m_boulFrmLoop;
        short m_boulFrmCur;
        /// <summary>
        /// Frame delay and its counter. Ark_BoulPlayAnim steps one frame once the counter exceeds
        /// the delay, and a delay of -1 keeps Ark_BoulProcess from playing the animation at all.
        /// </summary>
        short m_boulAnmSpeed;
        short m_boulAnmSpeedCur;
        /// <summary>
        /// Copy of the generator's flags taken at creation; Ark_BoulProcess tests ORIENT against
        /// this copy.
        /// </summary>
        UInt32 m_boulFlg;
        /// <summary>
        /// Countdown to the next interval emission and the number of interval emissions left. A
        /// negative count is only decremented while positive, so it never reaches zero and emission
        /// then repeats for the particle's whole life.
        /// </summary>
        short m_boulRecInterTimerCur;
        short m_boulRecInterNbCur;
        /// <summary>
        /// Generator that last created this particle. Motion, speed, scale and alpha limits are
        /// read from it, while the end and interval emission settings are read from its m_genRef.
        /// </summary>
        CLASS_GEN m_boulGen;

        //------------

        //Global
        public static short m_boulRndBoulLifeCur;
        /// <summary>
        /// These statics are only read in this class, so whatever value they hold becomes the
        /// shared offset for every particle created with the matching mask bit.
        /// </summary>
        public static float m_boulRndCoordXCur;
        public static float m_boulRndCoordYCur;
        public static short m_boulRndAlphaCur;
        public static float m_boulRndScaleCur;
        public static short m_boulRndFrameCur;
        public static float m_boulRndAngleCur;
        public static float m_boulRndSpeedCur;

        /// <summary>
        /// The generator's frame range and animation delay are copied here once, and the graphic
        /// starts at the generator's minimum scale and alpha with no motion.
        /// </summary>
        public CLASS_BOUL(CLASS_GEN _generator, CLASS_GPH _graph, int _callback)
        {
            this.m_boulIdx = -1;
            this.m_boulLife = 0;
            this.m_boulScaleIn = 0;
            this.m_boulScaleOut = 0;
            this.m_boulFadeIn = 0;
            this.m_boulFadeOut = 0;
            this.m_boulFrmStart = 0;
            this.m_boulFrmStop = 0;
            this.m_boulFrmLoop = 0;
            this.m_boulFrmCur = 0;
            this.m_boulAnmSpeed = 0;
            this.m_boulAnmSpeedCur = 0;
            this.m_boulFlg = 0;
            this.m_boulRecInterTimerCur = 0;
            this.m_boulRecInterNbCur = 0;
            // The slot stays free at life 0 until Ark_BoulCreate overwrites these values.
            this.m_boulGph = _graph.Ark_GphClone();
            this.m_boulGph.m_gphX = 0;
            this.m_boulGph.m_gphY = 0;
            this.m_boulGph.m_gphScaleX = 1;
            this.m_boulGph.m_gphScaleY = 1;
            this.m_boulGph.m_gphRGBAHexa = 0xffffffff;
            this.m_boulGph.m_gphFrmCur = 0;
            this.m_boulGph.m_gphVectX = 0;
            this.m_boulGph.m_gphVectY = 0;
            this.m_boulGph.m_gphSpeed = 0;
            this.m_boulLife = 0;

            //Init une fois
            this.m_boulFrmStart = _generator.m_genFrmStart;
            this.m_boulFrmStop = _generator.m_genFrmStop;
            this.m_boulFrmLoop = _generator.m_genFrmLoop;
            this.m_boulFrmCur = _generator.m_genFrmCur;
            this.m_boulAnmSpeed = (short)_generator.m_genAnmSpeed;
            this.m_boulAnmSpeedCur = (short)_generator.m_genAnmSpeedCur;

            this.m_boulScaleIn = 0;
            this.m_boulFadeIn = 0;
            this.m_boulGph.m_gphSpeed = 0;

            this.m_boulGph.m_gphScaleX = _generator.m_genScaleXMin;
            this.m_boulGph.m_gphScaleY = _generator.m_genScaleYMin;
            // The low byte carries alpha and the other three bytes stay at 0xFF; for example,
            // m_genAlphaMin 128 gives 0xFFFFFF80.
            this.m_boulGph.m_gphRGBAHexa = (UInt32)(0xFFFFFF00 + _generator.m_genAlphaMin);
            this.m_boulGph.m_gphFrmCur = _generator.m_genFrmCur;
            this.m_boulGph.m_gphVectX = 0;
            this.m_boulGph.m_gphVectY = 0;
            this.m_boulGph.m_gphX = 0;
            this.m_boulGph.m_gphY = 0;
            // AUTOPLAY is subtracted only when it is set, which clears just that bit; frame
            // changes then come from Ark_BoulPlayAnim writing m_gphFrmCur.
            if ((this.m_boulGph.m_gphFlg & FLG_GPH.AUTOPLAY) != 0)
            {
                this.m_boulGph.m_gphFlg -= FLG_GPH.AUTOPLAY;
            }
        }

        /// <summary>
        /// Re-arms this particle for generator _generateur at (_coordX, _coordY), heading along
        /// _angle in degrees. For each field, a bit of m_genRndMaskOnce selects the shared static
        /// random value (the m_boulRnd*Cur fields) over a fresh draw, as MSK_RANDOM names the bits.
        /// </summary>
        public short Ark_BoulCreate(CLASS_GEN _generateur, float _coordX, float _coordY, float _angle, short _idx, short _numBoulCreate)
        {
            float l_angle = _angle;
            float l_valFinal;
            float l_valRad;
            short l_valInt16;
            float l_valFloat;
            // Length of one frame sequence, for example start 4 and stop 8 give 4; a negative
            // difference falls back to the graphic's whole frame count.
            short l_stopFrame = (short)(_generateur.m_genFrmStop - _generateur.m_genFrmStart);
            if (l_stopFrame < 0)
            {
                l_stopFrame = (short)this.m_boulGph.m_gphFrmNb;
            }

            // The callback gets 0 here on creation and 1 in Ark_BoulProcess on death.
            if (_generateur.m_genCallback != null)
            {
                _generateur.m_genCallback(0);
            }
            this.m_boulGen = _generateur;
            this.m_boulIdx = _idx;
            // Life is the generator base plus an integer extra in [0, m_genRndBoulLife), or plus
            // the shared value when the LIFE bit is set; base 60 with a random range of 20 gives
            // 60 to 79.
            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.LIFE) != 0)
            {
                this.m_boulLife = this.m_boulGen.m_genBoulLife + CLASS_BOUL.m_boulRndBoulLifeCur;
            }
            else
            {
                this.m_boulLife = this.m_boulGen.m_genBoulLife + (int)(_generateur.m_genRndBoulLife * CLASS_TOOLS.m_random.NextDouble());
            }

            this.m_boulScaleIn = this.m_boulGen.m_genScaleIn;
            this.m_boulScaleOut = this.m_boulGen.m_genScaleOut;
            this.m_boulFadeIn = this.m_boulGen.m_genFadeIn;
            this.m_boulFadeOut = this.m_boulGen.m_genFadeOut;

            // A random frame offset shifts the start, stop, loop and current frames together, so
            // particles can show different parts of the sheet.
            if (_generateur.m_genRndFrame > 0)
            {
                if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.FRAME) != 0)
                {
                    l_valInt16 = CLASS_BOUL.m_boulRndFrameCur;
                }
                else
                {
                    l_valInt16 = (short)(_generateur.m_genRndFrame * CLASS_TOOLS.m_random.NextDouble());
                    // When animating, the draw counts whole sequences: with a sequence length of
                    // 4, 16 frames and a draw of 2, the offset is 8, capped at 16 - 4 = 12 so the
                    // shifted sequence ends inside the sheet. A still particle (delay -1) takes
                    // the draw as a single frame index capped at the frame count. The shared value
                    // skips both caps.
                    if (_generateur.m_genAnmSpeed > -1)
                    {
                        l_valInt16 *= l_stopFrame;
                        if (l_valInt16 > this.m_boulGph.m_gphFrmNb - l_stopFrame)
                        {
                            l_valInt16 = (short)(this.m_boulGph.m_gphFrmNb - l_stopFrame);
                        }
                    }
                    else
                    {
                        if (l_valInt16 > this.m_boulGph.m_gphFrmNb)
                        {
                            l_valInt16 = (short)this.m_boulGph.m_gphFrmNb;
                        }
                    }
                }
                this.m_boulFrmStart = (short)(_generateur.m_genFrmStart + l_valInt16);
                this.m_boulFrmStop = (short)(_generateur.m_genFrmStop + l_valInt16);
                this.m_boulFrmLoop = (short)(_generateur.m_genFrmLoop + l_valInt16);
                this.m_boulFrmCur = (short)(_generateur.m_genFrmCur + l_valInt16);
            }
            else
            {
                this.m_boulFrmStart = this.m_boulGen.m_genFrmStart;
                this.m_boulFrmStop = this.m_boulGen.m_genFrmStop;
                this.m_boulFrmLoop = this.m_boulGen.m_genFrmLoop;
                this.m_boulFrmCur = this.m_boulGen.m_genFrmCur;
            }
            // The current frame is clamped into [0, frame count - 1] and the loop frame to at most
            // the last frame; start and stop keep their shifted values.
            if (this.m_boulFrmCur < 0)
            {
                this.m_boulFrmCur = 0;
            }
            if (this.m_boulFrmCur >= this.m_boulGph.m_gphFrmNb)
            {
                this.m_boulFrmCur = (short)(this.m_boulGph.m_gphFrmNb - 1);
            }
            if (this.m_boulFrmLoop >= this.m_boulGph.m_gphFrmNb)
            {
                this.m_boulFrmLoop = (short)(this.m_boulGph.m_gphFrmNb - 1);
            }
            this.m_boulGph.m_gphFrmCur = this.m_boulFrmCur;

            this.m_boulAnmSpeed = (short)this.m_boulGen.m_genAnmSpeed;
            this.m_boulAnmSpeedCur = (short)this.m_boulGen.m_genAnmSpeedCur;

            this.m_boulFlg = (UInt32)_generateur.m_genFlg;
            // A timer of 1 makes the first interval emission fire on the first Ark_BoulProcess
            // call that reaches the interval check.
            this.m_boulRecInterTimerCur = 1;

            // A non-negative speed step starts the particle at m_genSpeedMin so it can speed up,
            // and a negative step starts it at m_genSpeedMax so it can slow down. The random extra
            // is added in both cases, so the start can lie outside the range until a non-zero step
            // clamps it in Ark_BoulProcess.
            if (_generateur.m_genSpeedInc >= 0)
            {
                if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.SPEED) != 0)
                {
                    this.m_boulGph.m_gphSpeed = _generateur.m_genSpeedMin + CLASS_BOUL.m_boulRndSpeedCur;
                }
                else
                {
                    this.m_boulGph.m_gphSpeed = _generateur.m_genSpeedMin + (float)(_generateur.m_genRndSpeed * CLASS_TOOLS.m_random.NextDouble());
                }
            }
            else
            {
                if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.SPEED) != 0)
                {
                    this.m_boulGph.m_gphSpeed = _generateur.m_genSpeedMax + CLASS_BOUL.m_boulRndSpeedCur;
                }
                else
                {
                    this.m_boulGph.m_gphSpeed = _generateur.m_genSpeedMax + (float)(_generateur.m_genRndSpeed * CLASS_TOOLS.m_random.NextDouble());
                }
            }

            // Alpha starts at the minimum plus one fade-in step, capped at m_genAlphaMax, and then
            // gets the random or shared extra, capped at 255. For example, min 100, fade-in 20,
            // max 110 and extra 30 give 110 + 30 = 140.
            this.m_boulGph.m_gphRGBAHexa &= 0xffffff00;
            l_valInt16 = (short)(_generateur.m_genAlphaMin + this.m_boulFadeIn);
            if (l_valInt16 > _generateur.m_genAlphaMax)
            {
                l_valInt16 = _generateur.m_genAlphaMax;
            }
            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.ALPHA) != 0)
            {
                l_valInt16 += CLASS_BOUL.m_boulRndAlphaCur;
                if (l_valInt16 > 0xff)
                {
                    l_valInt16 = 0xff;
                }
                this.m_boulGph.m_gphRGBAHexa |= (UInt32)(l_valInt16 & 0xff);
            }
            else
            {
                l_valInt16 += (short)(_generateur.m_genRndAlpha * CLASS_TOOLS.m_random.NextDouble());
                if (l_valInt16 > 0xff)
                {
                    l_valInt16 = 0xff;
                }
                this.m_boulGph.m_gphRGBAHexa |= (UInt32)(l_valInt16 & 0xff);
            }

            // One scale draw is added to both axes, so X and Y grow by the same amount. Each axis
            // starts at its minimum plus one m_genScaleIn step, capped at that axis's maximum.
            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.SCALE) != 0)
            {
                l_valFinal = CLASS_BOUL.m_boulRndScaleCur;
            }
            else
            {
                l_valFinal = (float)(_generateur.m_genRndScale * CLASS_TOOLS.m_random.NextDouble());
            }
            l_valFloat = _generateur.m_genScaleXMin + _generateur.m_genScaleIn;
            if (l_valFloat > _generateur.m_genScaleXMax)
            {
                l_valFloat = _generateur.m_genScaleXMax;
            }
            this.m_boulGph.m_gphScaleX = l_valFloat + l_valFinal;

            l_valFloat = _generateur.m_genScaleYMin + _generateur.m_genScaleIn;
            if (l_valFloat > _generateur.m_genScaleYMax)
            {
                l_valFloat = _generateur.m_genScaleYMax;
            }
            this.m_boulGph.m_gphScaleY = l_valFloat + l_valFinal;

            // Next(-128, 128) yields -128..127, so the offset spans [-m_genRndCoordX/2,
            // m_genRndCoordX/2). With a spread of 64, a draw of -128 gives -32 and a draw of 127
            // gives 31.75.
            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.COORDX) != 0)
            {
                this.m_boulGph.m_gphX = _coordX + CLASS_BOUL.m_boulRndCoordXCur;
            }
            else
            {
                this.m_boulGph.m_gphX = _coordX + ((CLASS_TOOLS.m_random.Next(-128, 128) * _generateur.m_genRndCoordX) / 256f);
            }

            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.COORDY) != 0)
            {
                this.m_boulGph.m_gphY = _coordY + CLASS_BOUL.m_boulRndCoordYCur;
            }
            else
            {
                this.m_boulGph.m_gphY = _coordY + ((CLASS_TOOLS.m_random.Next(-128, 128) * _generateur.m_genRndCoordY) / 256f);
            }

            // The random angle, in [0, m_genRndAngle) degrees, is added to the heading.
            if ((_generateur.m_genRndMaskOnce & (short)MSK_RANDOM.ANGLE) != 0)
            {
                l_valRad = CLASS_BOUL.m_boulRndAngleCur;
            }
            else
            {
                l_valRad = (float)(_generateur.m_genRndAngle * CLASS_TOOLS.m_random.NextDouble());
            }

            // Homing: the heading comes from Atan2 toward the target, with Y negated because
            // screen Y points down. It is turned into degrees and shifted by half the random angle
            // range, so the random draw spreads the particles around the target.
            if (_generateur.m_genGphTarget != null && ((_generateur.m_genFlg & FLG_GEN.HOMI_T) != 0))
            {
                l_angle = MathHelper.ToDegrees((float)(Math.Atan2(-(_generateur.m_genGphTarget.m_gphY - this.m_boulGph.m_gphY), _generateur.m_genGphTarget.m_gphX - this.m_boulGph.m_gphX))) - (_generateur.m_genRndAngle) / 2f;
                l_valFloat = MathHelper.ToRadians((l_angle + l_valRad) % 360);
                this.m_boulGph.m_gphVectX = (float)(Math.Cos(l_valFloat));
                this.m_boulGph.m_gphVectY = (float)(-Math.Sin(l_valFloat));
            }
            else
            {
                // The heading becomes a unit vector with Y negated, so 90 degrees gives (0, -1),
                // pointing up the screen.
                l_valFloat = MathHelper.ToRadians((l_angle + l_valRad) % 360);
                this.m_boulGph.m_gphVectX = (float)(Math.Cos(l_valFloat));
                this.m_boulGph.m_gphVectY = (float)(-Math.Sin(l_valFloat));
            }

            // ORIENTSTART turns the sprite to its launch heading. Otherwise rotation restarts at
            // 0, and Ark_BoulProcess adds m_genBoulRotate each frame unless ORIENT is set.
            if ((_generateur.m_genFlg & FLG_GEN.ORIENTSTART) != 0)
            {
                this.m_boulGph.m_gphRotation = (l_angle + l_valRad) % 360;
            }
            else
            {
                this.m_boulGph.m_gphRotation = 0;
            }

            this.m_boulGph.m_gphZ = _generateur.m_genZ;
            if ((_generateur.m_genFlg & FLG_GEN.ADDITIVE) != 0)
            {
                this.m_boulGph.Ark_GphSetAdditive(true);
            }
            else
            {
                this.m_boulGph.Ark_GphSetAdditive(false);
            }

            // When the generator carries text, the graphic must be a CLASS_FNT, because the cast
            // throws otherwise.
            if (_generateur.m_genText != null)
            {
                ((CLASS_FNT)this.m_boulGph).m_fntText = _generateur.m_genText;
            }

            // RECONCE limits the start emission to the first particle of a burst (_numBoulCreate
            // 0). Without it, every particle created starts its own emission, passed this particle
            // and l_angle, the heading without the random spread.
            if ((_generateur.m_genFlg & FLG_GEN.RECONCE) != 0)
            {
                if (_generateur.m_genRecStartIdx >= 0 && _numBoulCreate == 0)
                {
                    CLASS_PARTICULE.Ark_PartStartRecursif(_generateur, _generateur.m_genRecStart, this, _generateur.m_genRecStartMask, l_angle);
                }
            }
            else
            {
                if (_generateur.m_genRecStartIdx >= 0)
                {
                    CLASS_PARTICULE.Ark_PartStartRecursif(_generateur, _generateur.m_genRecStart, this, _generateur.m_genRecStartMask, l_angle);
                }
            }

            if (_generateur.m_genRecInterIdx >= 0)
            {
                this.m_boulRecInterNbCur = _generateur.m_genRecInterNb;
            }

            // Always returns 0.
            return 0;
        }

        /// <summary>
        /// Frees the slot: life 0 makes Ark_BoulIsFree true and stops both processing and display.
        /// The reference generator's m_genBoulCurMin only decreases here, so it holds the lowest
        /// freed index.
        /// </summary>
        public void Ark_BoulEnd()
        {
            this.m_boulGph.m_gphX = -100;
            this.m_boulGph.m_gphY = 0;
            this.m_boulLife = 0;
            if (this.m_boulGen.m_genRef.m_genBoulCurMin > this.m_boulIdx)
            {
                this.m_boulGen.m_genRef.m_genBoulCurMin = this.m_boulIdx;
            }
        }

        /// <summary>
        /// A slot is free at zero or negative life, so a slot that has never been created is free
        /// too.
        /// </summary>
        public bool Ark_BoulIsFree()
        {
            if (this.m_boulLife <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always true; Ark_BoulDisplay decides visibility from life instead.
        /// </summary>
        public bool Ark_BoulIsDisplayable()
        {
            return true;
        }

        /// <summary>
        /// Adds _inc to the delay counter and steps one frame once the counter exceeds
        /// m_boulAnmSpeed, so with a delay of 2 and _inc 1 the frame changes every third call. The
        /// end is m_boulFrmStop, or the frame count when stop is negative or past the sheet.
        /// Reaching the end jumps to m_boulFrmLoop, so stop 5 with loop 2 plays 2, 3, 4, 2 and so
        /// on.
        /// </summary>
        public void Ark_BoulPlayAnim(short _inc)
        {
            int l_valInt;
            this.m_boulAnmSpeedCur += _inc;

            if (this.m_boulAnmSpeedCur > this.m_boulAnmSpeed)
            {
                this.m_boulAnmSpeedCur = 0;
                if ((this.m_boulFrmStop < 0) || (this.m_boulFrmStop >= this.m_boulGph.m_gphFrmNb))
                {
                    l_valInt = this.m_boulGph.m_gphFrmNb;
                }
                else
                {
                    l_valInt = this.m_boulFrmStop;
                }
                this.m_boulFrmCur++;
                if (this.m_boulFrmCur >= l_valInt)
                {
                    this.m_boulFrmCur = this.m_boulFrmLoop;
                }
            }
            this.m_boulGph.m_gphFrmCur = this.m_boulFrmCur;
        }

        /// <summary>
        /// Advances a live particle one frame and does nothing once life is zero. Motion and the
        /// envelopes are applied first. The death and screen-limit checks then end the particle
        /// before the interval emission and before it is counted in m_genBoulCount.
        /// </summary>
        public void Ark_BoulProcess()
        {
            if (this.m_boulLife > 0)
            {
                this.m_boulLife--;
                if (this.m_boulLife < 0)
                {
                    this.m_boulLife = 0;
                }

                // Gravity is added to the direction vector, not the position, so it is scaled by
                // m_gphSpeed and bends the heading over time; the vector is not renormalised.
                if (this.m_boulGen.m_genGravForce > 0)
                {
                    this.m_boulGph.m_gphVectX += this.m_boulGen.m_genGravVectX;
                    this.m_boulGph.m_gphVectY += this.m_boulGen.m_genGravVectY;
                }
                this.m_boulGph.m_gphX += (this.m_boulGph.m_gphVectX * this.m_boulGph.m_gphSpeed);
                this.m_boulGph.m_gphY += (this.m_boulGph.m_gphVectY * this.m_boulGph.m_gphSpeed);

                // Speed ramps by m_genSpeedInc and clamps at m_genSpeedMax when rising or at
                // m_genSpeedMin when falling; a zero step leaves speed unchanged.
                if (this.m_boulGen.m_genSpeedInc > 0)
                {
                    this.m_boulGph.m_gphSpeed += this.m_boulGen.m_genSpeedInc;
                    if (this.m_boulGph.m_gphSpeed > this.m_boulGen.m_genSpeedMax)
                    {
                        this.m_boulGph.m_gphSpeed = this.m_boulGen.m_genSpeedMax;
                    }
                }
                else
                {
                    if (this.m_boulGen.m_genSpeedInc < 0)
                    {
                        this.m_boulGph.m_gphSpeed += this.m_boulGen.m_genSpeedInc;
                        if (this.m_boulGph.m_gphSpeed < this.m_boulGen.m_genSpeedMin)
                        {
                            this.m_boulGph.m_gphSpeed = this.m_boulGen.m_genSpeedMin;
                        }
                    }
                }

                // Shrinking starts when the frames needed to go from maximum to minimum scale
                // exceed the remaining life. A range of 1.0 with m_boulScaleOut 0.1 needs 10
                // frames, so shrinking begins once life drops below 10; until then the axis grows
                // by m_boulScaleIn up to its maximum.
                if (this.m_boulScaleOut > 0 && ((this.m_boulGen.m_genScaleXMax - this.m_boulGen.m_genScaleXMin) / this.m_boulScaleOut > this.m_boulLife))
                {
                    this.m_boulGph.m_gphScaleX -= this.m_boulScaleOut;
                    if (this.m_boulGph.m_gphScaleX < this.m_boulGen.m_genScaleXMin)
                    {
                        this.m_boulGph.m_gphScaleX = this.m_boulGen.m_genScaleXMin;
                    }
                }
                else
                {
                    if (this.m_boulGph.m_gphScaleX < this.m_boulGen.m_genScaleXMax)
                    {
                        this.m_boulGph.m_gphScaleX += this.m_boulScaleIn;
                        if (this.m_boulGph.m_gphScaleX > this.m_boulGen.m_genScaleXMax)
                        {
                            this.m_boulGph.m_gphScaleX = this.m_boulGen.m_genScaleXMax;
                        }
                    }
                }

                // Same rule for Y, using the Y range.
                if (this.m_boulScaleOut > 0 && ((this.m_boulGen.m_genScaleYMax - this.m_boulGen.m_genScaleYMin) / this.m_boulScaleOut > this.m_boulLife))
                {
                    this.m_boulGph.m_gphScaleY -= this.m_boulScaleOut;
                    if (this.m_boulGph.m_gphScaleY < this.m_boulGen.m_genScaleYMin)
                    {
                        this.m_boulGph.m_gphScaleY = this.m_boulGen.m_genScaleYMin;
                    }
                }
                else
                {
                    if (this.m_boulGph.m_gphScaleY < this.m_boulGen.m_genScaleYMax)
                    {
                        this.m_boulGph.m_gphScaleY += this.m_boulScaleIn;
                        if (this.m_boulGph.m_gphScaleY > this.m_boulGen.m_genScaleYMax)
                        {
                            this.m_boulGph.m_gphScaleY = this.m_boulGen.m_genScaleYMax;
                        }
                    }
                }

                short l_posX;
                short l_posY;
                // The fade-out test uses integer division: alpha 200 with m_boulFadeOut 10 gives
                // 20, so fading starts once life is 20 or less. Otherwise alpha fades in up to
                // m_genAlphaMax. Only the low byte is replaced, so the colour bytes are kept.
                short l_alpha = (short)(this.m_boulGph.m_gphRGBAHexa & 0xff);
                if (this.m_boulFadeOut > 0 && ((l_alpha / this.m_boulFadeOut) >= this.m_boulLife))
                {
                    l_alpha -= this.m_boulFadeOut;
                    if (l_alpha < 0)
                    {
                        l_alpha = 0;
                    }
                    this.m_boulGph.m_gphRGBAHexa = (UInt32)((this.m_boulGph.m_gphRGBAHexa & 0xffffff00) + l_alpha);
                }
                else
                {
                    if (l_alpha < this.m_boulGen.m_genAlphaMax)
                    {
                        l_alpha += this.m_boulFadeIn;
                        if (l_alpha > this.m_boulGen.m_genAlphaMax)
                        {
                            l_alpha = this.m_boulGen.m_genAlphaMax;
                        }
                        this.m_boulGph.m_gphRGBAHexa = (UInt32)((this.m_boulGph.m_gphRGBAHexa & 0xffffff00) + l_alpha);
                    }
                }
                
                // PLAY OU NON??
                if (this.m_boulAnmSpeed != -1)
                {
                    // A delay of -1 keeps a still frame; any other delay advances the counter by
                    // one tick per call.
                    Ark_BoulPlayAnim(1);
                }

                // ORIENT points the sprite along its current heading. Without it, the sprite
                // keeps spinning by a fixed amount each frame.
                if ((this.m_boulFlg & (UInt32)FLG_GEN.ORIENT) != 0)
                {
                    this.m_boulGph.m_gphRotation = MathHelper.ToDegrees((float)Math.Atan2(-this.m_boulGph.m_gphVectY, this.m_boulGph.m_gphVectX));
                }
                else
                {
                    this.m_boulGph.m_gphRotation += this.m_boulGen.m_genBoulRotate;
                }
                // Position is truncated to short for the limit test. With a right limit of 100, an
                // X of 100.7 becomes 100 and does not count as outside.
                l_posX = (short)this.m_boulGph.m_gphX;
                l_posY = (short)this.m_boulGph.m_gphY;
                // Death, from life running out or alpha below 1, calls the callback with 1, starts
                // the end emission along the current heading and then frees the slot.
                if ((this.m_boulLife == 0) || ((this.m_boulGph.m_gphRGBAHexa & 0xff) < 1))
                {
                    if (this.m_boulGen.m_genCallback != null)
                    {
                        this.m_boulGen.m_genCallback(1);
                    }
                    if (this.m_boulGen.m_genRef.m_genRecEndIdx >= 0)
                    {
                        CLASS_PARTICULE.Ark_PartStartRecursif(this.m_boulGen, this.m_boulGen.m_genRef.m_genRecEnd, this, this.m_boulGen.m_genRef.m_genRecEndMask, MathHelper.ToDegrees((float)Math.Atan2(-this.m_boulGph.m_gphVectY, this.m_boulGph.m_gphVectX)));
                    }
                    Ark_BoulEnd();
                    return;
                }
                // Leaving the generator's screen limits also starts the end emission and frees the
                // slot, but without calling the callback.
                if (((l_posY > this.m_boulGen.m_genScrLimitDown) || (l_posY < this.m_boulGen.m_genScrLimitUp)) || ((l_posX < this.m_boulGen.m_genScrLimitLeft) || (l_posX > this.m_boulGen.m_genScrLimitRight)))
                {
                    if (this.m_boulGen.m_genRef.m_genRecEndIdx >= 0)
                    {
                        CLASS_PARTICULE.Ark_PartStartRecursif(this.m_boulGen, this.m_boulGen.m_genRef.m_genRecEnd, this, this.m_boulGen.m_genRef.m_genRecEndMask, MathHelper.ToDegrees((float)Math.Atan2(-this.m_boulGph.m_gphVectY, this.m_boulGph.m_gphVectX)));
                    }
                    Ark_BoulEnd();
                    return;
                }

                // The interval emission fires each time the countdown reaches zero and then rearms
                // with m_genRecInterFreq; it stops once the remaining count reaches 0.
                if (this.m_boulRecInterNbCur != 0 && this.m_boulGen.m_genRef.m_genRecInterIdx >= 0)
                {
                    this.m_boulRecInterTimerCur--;
                    if (this.m_boulRecInterTimerCur == 0)
                    {
                        this.m_boulRecInterTimerCur = this.m_boulGen.m_genRecInterFreq;
                        CLASS_PARTICULE.Ark_PartStartRecursif(this.m_boulGen, this.m_boulGen.m_genRef.m_genRecInter, this, this.m_boulGen.m_genRef.m_genRecInterMask, MathHelper.ToDegrees((float)Math.Atan2(-this.m_boulGph.m_gphVectY, this.m_boulGph.m_gphVectX)));

                        if (this.m_boulRecInterNbCur > 0)
                        {
                            this.m_boulRecInterNbCur--;
                        }
                    }
                }
                // Reached only by particles that are still alive after this step.
                this.m_boulGen.m_genBoulCount++;
            }
        }

        /// <summary>
        /// Queues the graphic for depth-sorted drawing only while the particle is alive.
        /// </summary>
        public void Ark_BoulDisplay()
        {
            if (this.m_boulLife > 0)
            {
                this.m_boulGph.Ark_GphDisplayToZSort();
            }
        }


    }
}
