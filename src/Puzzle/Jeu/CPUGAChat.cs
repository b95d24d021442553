/*
 * Drives one player's character head through moods, with a flip animation when it changes face.
 * Callers request a mood with CPUGAChat_ChangeState, which only records it as pending.
 * CPUGAChat_Process runs once per tick and applies it. CPUGAChat_Display draws whichever sprite
 * the flip currently shows. HAPPY is a timed interruption: on entering it, the pending state is
 * set back to the previous mood so the head returns there. WIN and LOSE are never left once
 * reached.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using LowLevel;


namespace Puzzle.Jeu {
  /// <summary>
  /// Object that describes the speech bubble/character head for each player in the game
  /// </summary>
  class CPUGAChat {
    /// <summary>
    /// The sprite index is the state cast to int, so the sprite order must match the enum's
    /// numbering.
    /// </summary>
    CLASS_SPR[] m_sprChat;
    Vector3 m_sprChatPos;

    PU_GAME_CHAT_STATE m_state;
    PU_GAME_CHAT_STATE m_stateNext;
    /// <summary>
    /// The sprite drawn during a flip: the old face until the midpoint, then the new one.
    /// </summary>
    PU_GAME_CHAT_STATE m_stateFlip;
    /// <summary>
    /// Counts down from m_flipTimerStart to 0; nonzero means a flip is in progress.
    /// </summary>
    int m_flipTimer;
    int m_flipTimerStart;
    /// <summary>
    /// Ticks HAPPY stays shown, counted down in Process.
    /// </summary>
    int m_happyTimer;

    public CPUGAChat(ContentManager _content, SpriteBatch _spriteBatch) {
      m_sprChat = new CLASS_SPR[8];
      m_sprChat[0] = new CLASS_SPR("PU_Game/PUGA_chat_normal", _content, _spriteBatch);
      m_sprChat[0].m_sprAnmSpeed = 2.0f;
      m_sprChat[1] = new CLASS_SPR("PU_Game/PUGA_chat_proud", _content, _spriteBatch);
      m_sprChat[1].m_sprAnmSpeed = 2.0f;
      m_sprChat[2] = new CLASS_SPR("PU_Game/PUGA_chat_worried", _content, _spriteBatch);
      m_sprChat[2].m_sprAnmSpeed = 2.0f;
      m_sprChat[3] = new CLASS_SPR("PU_Game/PUGA_chat_panicked", _content, _spriteBatch);
      m_sprChat[3].m_sprAnmSpeed = 2.0f;
      m_sprChat[4] = new CLASS_SPR("PU_Game/PUGA_chat_angry", _content, _spriteBatch);
      m_sprChat[4].m_sprAnmSpeed = 2.0f;
      m_sprChat[5] = new CLASS_SPR("PU_Game/PUGA_chat_happy", _content, _spriteBatch);
      m_sprChat[5].m_sprAnmSpeed = 2.0f;
      m_sprChat[6] = new CLASS_SPR("PU_Game/PUGA_chat_win", _content, _spriteBatch);
      m_sprChat[6].m_sprAnmSpeed = 2.0f;
      m_sprChat[7] = new CLASS_SPR("PU_Game/PUGA_chat_lose", _content, _spriteBatch);
      m_sprChat[7].m_sprAnmSpeed = 2.0f;

      m_sprChatPos = Vector3.Zero;

      m_state = PU_GAME_CHAT_STATE.NORMAL;
      m_stateNext = m_state;
      m_flipTimer = 0;
      m_happyTimer = 0;
    }

    public void CPUGAChat_SetPos(float _x, float _y, float _z) {
      m_sprChatPos.X = _x;
      m_sprChatPos.Y = _y;
      m_sprChatPos.Z = _z;
    }

    /// <summary>
    /// Requests are ignored once LOSE is current or pending, or once WIN is pending or current.
    /// </summary>
    public void CPUGAChat_ChangeState(PU_GAME_CHAT_STATE _nextState) {
      if ((m_state != PU_GAME_CHAT_STATE.LOSE) &&
          (m_stateNext != PU_GAME_CHAT_STATE.LOSE)) {
        if (m_stateNext != PU_GAME_CHAT_STATE.WIN) {
          if (m_state == PU_GAME_CHAT_STATE.WIN) {
            return;
          }
          // While HAPPY, another HAPPY restarts the 60-tick timer; other moods are queued for when
          // it ends.
          if (m_state == PU_GAME_CHAT_STATE.HAPPY) {
            if (_nextState == PU_GAME_CHAT_STATE.HAPPY) {
              m_happyTimer = 60;
            }
            else {
              m_stateNext = _nextState;
            }
          }
          else {
            // A pending HAPPY is never overwritten by a later request.
            if (m_stateNext != PU_GAME_CHAT_STATE.HAPPY) {
              m_stateNext = _nextState;
              m_happyTimer = 60;
            }
          }
        }
      }
    }

    /// <summary>
    /// Entering HAPPY uses a zero-length flip, so it appears at once; other moods get a 20-tick
    /// flip on the outgoing sprite.
    /// </summary>
    void CPUGAChat_ReinitState() {
      m_sprChat[(int)m_state].m_sprFrmCur = 0;
      if (m_state == PU_GAME_CHAT_STATE.HAPPY) {
        m_flipTimer = 0;
      }
      else {
        m_flipTimer = 20;
      }
      m_flipTimerStart = m_flipTimer;
      m_sprChat[(int)m_stateFlip].Ark_SprSetEffectFlip(m_flipTimer, 0, 1.0f, 1.0f, 1.0f, false);
      m_sprChat[(int)m_stateFlip].m_sprEftFlipOn = true;
    }


    /// <summary>
    /// Transitions only start when no flip is running.
    /// </summary>
    public void CPUGAChat_Process() {
      if (m_flipTimer == 0) {
        if (m_stateNext != m_state) {
          switch (m_state) {
            case PU_GAME_CHAT_STATE.WORRIED:
            case PU_GAME_CHAT_STATE.ANGRY:
            case PU_GAME_CHAT_STATE.PROUD:
            case PU_GAME_CHAT_STATE.NORMAL:
            case PU_GAME_CHAT_STATE.PANICKED:
              // HAPPY shows immediately, and the pending state is set back to the current mood so
              // HAPPY returns there.
              if (m_stateNext == PU_GAME_CHAT_STATE.HAPPY) {
                m_stateFlip = m_state;
                m_stateNext = m_state;
                m_state = PU_GAME_CHAT_STATE.HAPPY;
              }
              else {
                m_stateFlip = m_state;
                m_state = m_stateNext;
              }
              CPUGAChat_ReinitState();
              break;
            // The pending state here is the mood to return to, so this case ends HAPPY after
            // m_happyTimer reaches 0.
            case PU_GAME_CHAT_STATE.HAPPY:
              if (m_happyTimer > 0) {
                m_happyTimer--;
              }
              if (m_happyTimer == 0) {
                m_stateFlip = m_state;
                m_state = m_stateNext;
                CPUGAChat_ReinitState();
              }
              break;
          }
        }
      }
      else {
        m_flipTimer--;
        // At the midpoint (20 >> 1 = 10), the outgoing sprite's flip stops and the incoming sprite
        // starts its own 20-tick flip.
        if (m_flipTimer == (m_flipTimerStart>>1)) {
          m_sprChat[(int)m_stateFlip].m_sprEftFlipOn = false;
          m_stateFlip = m_state;
          m_sprChat[(int)m_stateFlip].Ark_SprSetEffectFlip(20, 0, 1.0f, 1.0f, 1.0f, true);
          m_sprChat[(int)m_stateFlip].m_sprEftFlipOn = true;
        }
      }
    }


    /// <summary>
    /// During a flip it draws m_stateFlip at the shared position; otherwise it draws the current
    /// state's sprite.
    /// </summary>
    public void CPUGAChat_Display() {
      if (m_flipTimer > 0) {
        m_sprChat[(int)m_stateFlip].m_sprX = m_sprChatPos.X;
        m_sprChat[(int)m_stateFlip].m_sprY = m_sprChatPos.Y;
        m_sprChat[(int)m_stateFlip].m_sprZ = m_sprChatPos.Z;
        m_sprChat[(int)m_stateFlip].Ark_SprDisplayToZSort();
      }
      else {
        m_sprChat[(int)m_state].m_sprX = m_sprChatPos.X;
        m_sprChat[(int)m_state].m_sprY = m_sprChatPos.Y;
        m_sprChat[(int)m_state].m_sprZ = m_sprChatPos.Z;
        m_sprChat[(int)m_state].Ark_SprDisplayToZSort();
      }
    }

  }
}
