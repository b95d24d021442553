/*
 * Abstract base for anything drawable, holding position, depth, scale, rotation, flags, colour, a
 * movement vector and speed that each subclass must store itself, plus cloning, additive blending
 * and immediate drawing. The frame index and frame count are virtual auto-properties with their
 * own storage, so a subclass may keep them as they are. Display goes two ways: Ark_GphDisplay
 * draws at once, while Ark_GphDisplayToZSort draws nothing and hands the object to
 * CLASS_ZSORT.Ark_ZSortAdd.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



/////////////////////////////////////////////////////////////////////////////
//
// COMPONENT CLASS : CLASS_GPH
//  
// Classe GPH, Gere la base des affichages.
//
/////////////////////////////////////////////////////////////////////////////
namespace LowLevel
{
    abstract class CLASS_GPH
    {
        public abstract float   m_gphX              { get; set; }
        public abstract float   m_gphY              { get; set; }
        public abstract float   m_gphZ              { get; set; }
        public abstract float   m_gphScaleX         { get; set; }
        public abstract float   m_gphScaleY         { get; set; }
        public abstract float   m_gphRotation       { get; set; }
        public abstract FLG_GPH m_gphFlg            { get; set; }
        public abstract UInt32  m_gphRGBAHexa       { get; set; }
        public abstract float   m_gphVectX          { get; set; }
        public abstract float   m_gphVectY          { get; set; }
        public abstract float   m_gphSpeed          { get; set; }
        /// <summary>
        /// Unlike the abstract members above, these two keep a value without an override, so a
        /// subclass with no animation frames need not implement them.
        /// </summary>
        public virtual  int     m_gphFrmCur        { get; set; }
        public virtual  int     m_gphFrmNb         { get; set; }

        /////////////////////////////////////////////////////////////////////
        // CLONE AN GPH
        /////////////////////////////////////////////////////////////////////
        public abstract CLASS_GPH Ark_GphClone();


        /////////////////////////////////////////////////////////////////////
        // PUT ADDITIVE ON AN GPH
        /////////////////////////////////////////////////////////////////////
        public abstract void Ark_GphSetAdditive (bool _additive);

        /////////////////////////////////////////////////////////////////////
        // DISPLAY
        /////////////////////////////////////////////////////////////////////
        public abstract void Ark_GphDisplay();

        /////////////////////////////////////////////////////////////////////
        // DISPLAY TO ZSORT
        /////////////////////////////////////////////////////////////////////
        public void Ark_GphDisplayToZSort()
        {
            // The instance itself is passed, not a clone made with Ark_GphClone.
            CLASS_ZSORT.Ark_ZSortAdd(this);
        }


    } // class CLASS_GPH
} // namespace
