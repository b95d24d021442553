/*
 * Draws a path image with a marker sprite that sits a given percentage of the way along a polyline
 * of waypoints. A static preset builder creates the path with a fixed number of waypoints, each
 * stored relative to the path sprite's origin, and then places the marker at 0 percent.
 * CPUGAChemin_Move turns the percentage into a segment and a fraction, interpolates between that
 * segment's two waypoints and adds the path sprite's position. CPUGAChemin_SetPos re-runs it so
 * the marker stays attached when the path moves, and CPUGAChemin_Display queues both sprites for
 * z-sorted drawing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using LowLevel;

namespace Puzzle.Jeu
{
    
    class CPUGAChemin
    {
        /// <summary>
        /// Waypoint offsets, already reduced by the path sprite's origin; Move adds the sprite's
        /// position back.
        /// </summary>
        Vector2[] m_etapes;
        int m_etapesNb;
        /// <summary>
        /// Last progress in percent, clamped to at most 100; SetPos reuses it to reposition the
        /// marker.
        /// </summary>
        float m_cheminAvancement;
        
        CLASS_SPR m_sprChemin;
        CLASS_SPR m_sprCheminMarqueur;
        
        /// <summary>
        /// Preset 0 uses the arcade images, while 1 to 5 share one marker image with different
        /// paths. Any other number returns null without loading content.
        /// </summary>
        public static CPUGAChemin CPUGAChemin_CreateCheminPreset(int _num_preset, ContentManager _content, SpriteBatch _spriteBatch)
        {
            CPUGAChemin _chemin;
            switch(_num_preset){
            case 1:
                _chemin = CPUGAChemin_CreateCheminPreset1(_content, _spriteBatch);
                break;
                
            case 2:
                _chemin = CPUGAChemin_CreateCheminPreset2(_content, _spriteBatch);
                break;
                
            case 3:
                _chemin = CPUGAChemin_CreateCheminPreset3(_content, _spriteBatch);
                break;
            
            case 4:
                _chemin = CPUGAChemin_CreateCheminPreset4(_content, _spriteBatch);
                break;
            
            case 5:
                _chemin = CPUGAChemin_CreateCheminPreset5(_content, _spriteBatch);
                break;
                
            case 0:
                _chemin = CPUGAChemin_CreateCheminPreset0(_content, _spriteBatch);
                break;
                
            default:
                return null;
            }
            
            // Move reads the waypoints, so it runs only after the preset has set them, leaving the
            // marker on the first waypoint.
            _chemin.CPUGAChemin_Move(0.0f);
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset1(ContentManager _content, SpriteBatch _spriteBatch)
        {
            // The count passed here must equal the number of SetEtape calls: a higher index
            // throws, and a waypoint that is never set stays at (0,0).
            CPUGAChemin _chemin = new CPUGAChemin(5, "PU_Game/PUGA_chemin_1", "PU_Game/PUGA_chemin_chat", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 160, 646);
            _chemin.CPUGAChemin_SetEtape(1, 219, 466);
            _chemin.CPUGAChemin_SetEtape(2, 96, 333);
            _chemin.CPUGAChemin_SetEtape(3, 222, 211);
            _chemin.CPUGAChemin_SetEtape(4, 153, 80);
            _chemin.CPUGAChemin_Move(0.0f);
            
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset2(ContentManager _content, SpriteBatch _spriteBatch)
        {
            CPUGAChemin _chemin = new CPUGAChemin(7, "PU_Game/PUGA_chemin_2", "PU_Game/PUGA_chemin_chat", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 129, 641);
            _chemin.CPUGAChemin_SetEtape(1, 215, 503);
            _chemin.CPUGAChemin_SetEtape(2, 47, 447);
            _chemin.CPUGAChemin_SetEtape(3, 193, 324);
            _chemin.CPUGAChemin_SetEtape(4, 113, 231);
            _chemin.CPUGAChemin_SetEtape(5, 219, 165);
            _chemin.CPUGAChemin_SetEtape(6, 131, 85);
            
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset3(ContentManager _content, SpriteBatch _spriteBatch)
        {
            CPUGAChemin _chemin = new CPUGAChemin(6, "PU_Game/PUGA_chemin_3", "PU_Game/PUGA_chemin_chat", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 160, 646);
            _chemin.CPUGAChemin_SetEtape(1, 219, 511);
            _chemin.CPUGAChemin_SetEtape(2, 74, 484);
            _chemin.CPUGAChemin_SetEtape(3, 236, 278);
            _chemin.CPUGAChemin_SetEtape(4, 137, 314);
            _chemin.CPUGAChemin_SetEtape(5, 153, 80);
            
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset4(ContentManager _content, SpriteBatch _spriteBatch)
        {
            CPUGAChemin _chemin = new CPUGAChemin(8, "PU_Game/PUGA_chemin_4", "PU_Game/PUGA_chemin_chat", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 59, 167);
            _chemin.CPUGAChemin_SetEtape(1, 71, 358);
            _chemin.CPUGAChemin_SetEtape(2, 59, 483);
            _chemin.CPUGAChemin_SetEtape(3, 116, 648);
            _chemin.CPUGAChemin_SetEtape(4, 180, 507);
            _chemin.CPUGAChemin_SetEtape(5, 168, 395);
            _chemin.CPUGAChemin_SetEtape(6, 189, 218);
            _chemin.CPUGAChemin_SetEtape(7, 136, 89);
            
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset5(ContentManager _content, SpriteBatch _spriteBatch)
        {
            CPUGAChemin _chemin = new CPUGAChemin(9, "PU_Game/PUGA_chemin_5", "PU_Game/PUGA_chemin_chat", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 160, 646);
            _chemin.CPUGAChemin_SetEtape(1, 131, 560);
            _chemin.CPUGAChemin_SetEtape(2, 156, 486);
            _chemin.CPUGAChemin_SetEtape(3, 183, 415);
            _chemin.CPUGAChemin_SetEtape(4, 156, 342);
            _chemin.CPUGAChemin_SetEtape(5, 123, 272);
            _chemin.CPUGAChemin_SetEtape(6, 159, 198);
            _chemin.CPUGAChemin_SetEtape(7, 193, 138);
            _chemin.CPUGAChemin_SetEtape(8, 153, 80);
            
            return _chemin;
        }
        
        static CPUGAChemin CPUGAChemin_CreateCheminPreset0(ContentManager _content, SpriteBatch _spriteBatch)
        {
            // Eleven waypoints give ten segments of 10 percent each; the last two are identical,
            // so from 90 to 100 percent the marker does not move.
            CPUGAChemin _chemin = new CPUGAChemin(11, "PU_Game/PUGA_chemin_arcade", "PU_Game/PUGA_chemin_curseur_arcade", _content, _spriteBatch);
            _chemin.CPUGAChemin_SetEtape(0, 32, 639);
            _chemin.CPUGAChemin_SetEtape(1, 32, 574);
            _chemin.CPUGAChemin_SetEtape(2, 32, 528);
            _chemin.CPUGAChemin_SetEtape(3, 32, 458);
            _chemin.CPUGAChemin_SetEtape(4, 32, 414);
            _chemin.CPUGAChemin_SetEtape(5, 32, 373);
            _chemin.CPUGAChemin_SetEtape(6, 32, 334);
            _chemin.CPUGAChemin_SetEtape(7, 32, 293);
            _chemin.CPUGAChemin_SetEtape(8, 32, 210);
            _chemin.CPUGAChemin_SetEtape(9, 32, 130);
            _chemin.CPUGAChemin_SetEtape(10, 32, 130);
            
            return _chemin;
        }
        
        
        
        /// <summary>
        /// Creates the waypoint array and both sprites; the waypoints must then be filled with
        /// SetEtape, which reads m_sprChemin's origin.
        /// </summary>
        public CPUGAChemin(int _etapesNb, string _ficChemin, string _ficCheminMarqueur, ContentManager _content, SpriteBatch _spriteBatch)
        {
            m_etapesNb = _etapesNb;
            m_etapes = new Vector2[m_etapesNb];
            
            for (int _etape=0; _etape<m_etapesNb; _etape++)
                m_etapes[_etape] = new Vector2(0, 0);
            
            m_sprChemin = new CLASS_SPR(_ficChemin, _content, _spriteBatch);
            m_sprChemin.Ark_SprRecalcAnim(m_sprChemin.m_texWidth, m_sprChemin.m_texHeight);
            
            m_sprCheminMarqueur = new CLASS_SPR(_ficCheminMarqueur, _content, _spriteBatch);
        }
        
        /// <summary>
        /// Calling Move with the stored progress rebuilds the marker position from the new sprite
        /// position and copies the new z.
        /// </summary>
        public void CPUGAChemin_SetPos(float _x, float _y, float _z)
        {
            m_sprChemin.m_sprX = _x;
            m_sprChemin.m_sprY = _y;
            m_sprChemin.m_sprZ = _z;
            
            CPUGAChemin_Move(m_cheminAvancement);
        }
        
        /// <summary>
        /// The offset uses the origin at the time of the call, so a later change to the path
        /// sprite's origin does not update stored waypoints. Indexes outside 0 to m_etapesNb-1
        /// throw.
        /// </summary>
        public void CPUGAChemin_SetEtape(int _etapeNum, float _etapeX, float _etapeY)
        {
            m_etapes[_etapeNum].X = _etapeX - m_sprChemin.m_sprOriginX;
            m_etapes[_etapeNum].Y = _etapeY - m_sprChemin.m_sprOriginY;
        }
        
        /// <summary>
        /// Example with 5 waypoints at 60 percent: u = 60*4/100 = 2.4, k1 = 2, k2 = 3 and the
        /// fraction is 0.4, so the marker sits 40 percent of the way from waypoint 2 to waypoint 3.
        /// Only the upper bound is clamped, so callers must pass 0 or more.
        /// </summary>
        public void CPUGAChemin_Move(float _cheminAvancement)
        {
            float _u; //pourcentage de parcours de l'étape
            int _k1, _k2; //id des étapes en cours
            
            //Limite au max
            if(_cheminAvancement<=100.0f)
            {
                m_cheminAvancement = _cheminAvancement;
            }
            else
            {
                m_cheminAvancement = 100.0f;
            }
            
            //Pourcentage global correspondant à une étape
            _u = (float)((m_cheminAvancement * (m_etapesNb-1))/100.0f);
            //K1 = Etape avant le pourcentage réel
            _k1 = (int)Math.Floor(_u);
            //K2 = Etape après le pourcentage réel
            _k2 = _k1 + 1;
            //U = Pourcentage réel de la distance parcourue pendant l'étape actuelle
            _u = (float)(_u - _k1);
            
            // At 100 percent u equals m_etapesNb-1, so k2 runs past the last index and this branch
            // puts the marker exactly on the last waypoint.
            if(_k2 < m_etapesNb)
            {
                m_sprCheminMarqueur.m_sprX = ((m_etapes[_k2].X - m_etapes[_k1].X) * _u + m_etapes[_k1].X) + m_sprChemin.m_sprX;
                m_sprCheminMarqueur.m_sprY = ((m_etapes[_k2].Y - m_etapes[_k1].Y) * _u + m_etapes[_k1].Y) + m_sprChemin.m_sprY;
            }
            else
            {
                m_sprCheminMarqueur.m_sprX = m_etapes[m_etapesNb - 1].X + m_sprChemin.m_sprX;
                m_sprCheminMarqueur.m_sprY = m_etapes[m_etapesNb - 1].Y + m_sprChemin.m_sprY;
            }
            // Recomputed on every move so the marker's z follows the path's z, one unit below it.
            m_sprCheminMarqueur.m_sprZ = m_sprChemin.m_sprZ - 1.0f;
        }
        
        /// <summary>
        /// Queues both sprites through the z-sort display call; call it after Move or SetPos so the
        /// marker position is current.
        /// </summary>
        public void CPUGAChemin_Display()
        {
            m_sprChemin.Ark_SprDisplayToZSort();
            m_sprCheminMarqueur.Ark_SprDisplayToZSort();
        }
    }
}
