/*
 * Static helpers shared by the game: a single random generator that must be created before use,
 * and byte-order swaps for 16-bit, 32-bit and float values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Puzzle.Jeu;

namespace LowLevel {
  internal static class CLASS_TOOLS {
    /// <summary>
    /// Shared generator; it stays null until Ark_ToolsRandomInit runs.
    /// </summary>
    public static Random m_random; 

    public static void Ark_ToolsRandomInit()
    {				
      m_random = new Random();
    }

    /// <summary>
    /// Swaps the two bytes, so 0x1234 becomes 0x3412; the unsigned version below does the same.
    /// </summary>
    public static short Ark_ToolsConvertEndianInt16(short _value)
    {
      return ((short)(((_value & 0xFF00) >> 8) + ((_value & 0x00FF) << 8)));
    }
		
    public static ushort Ark_ToolsConvertEndianUInt16(ushort _value)
    {
      return ((ushort)(((_value & 0xFF00) >> 8) + ((_value & 0x00FF) << 8)));
    }

    /// <summary>
    /// Reverses all four bytes, so 0x11223344 becomes 0x44332211.
    /// </summary>
    public static int Ark_ToolsConvertEndianInt32(int _value)
    {
      return ((int)(((_value & 0xFF000000) >> 24) + ((_value & 0x00FF0000) >> 8) + 
                    ((_value & 0x0000FF00) << 8) + ((_value & 0x000000FF) << 24)));
    }
		
    public static uint Ark_ToolsConvertEndianUInt32(uint _value)
    {
      return ((uint)(((_value & 0xFF000000) >> 24) + ((_value & 0x00FF0000) >> 8) + 
                     ((_value & 0x0000FF00) << 8) + ((_value & 0x000000FF) << 24)));
    }

    /// <summary>
    /// Reverses the four bytes of the float's own byte order, swapping 0 with 3 and 1 with 2, then
    /// rebuilds a float from them.
    /// </summary>
    public static float Ark_ToolsConvertEndianFloat32(float _value) {
      byte[] valueToConvert = System.BitConverter.GetBytes(_value);
      byte remainder;

      remainder = valueToConvert[0];
      valueToConvert[0] = valueToConvert[3];
      valueToConvert[3] = remainder;

      remainder = valueToConvert[1];
      valueToConvert[1] = valueToConvert[2];
      valueToConvert[2] = remainder;

      return System.BitConverter.ToSingle(valueToConvert, 0);
    }

  }
}
