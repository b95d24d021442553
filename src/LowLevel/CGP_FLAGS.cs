namespace LowLevel
{
	/* Tous les flags, soit complètement génériques, soit réservés à un seul type de gph */

	enum FLG_GEN
	{
		ACTIVE = 0x004,
		TOKILL = 0x008,
		GENREF = 0x010,

		ORIENT = 0x0000800,
		ORIENTSTART = 0x0001000,

		/// <summary>
		/// HOMING is a 4-bit mask that covers HOMI_T.
		/// </summary>
		HOMING = 0x00F0000,
		HOMI_T = 0x0010000,
		ACC_LIN = 0x0100000,

		SEQSENS = 0x0400000,
		ADDITIVE = 0x0800000,

		RECONCE = 0x2000000,
	}

	/// <summary>
	/// FLIPH, FLIPV and AUTOPLAY are read by CLASS_SPR when drawing; the numbers are bit masks to
	/// be combined with |.
	/// </summary>
	enum FLG_GPH
	{
		AUCUN = 0,

		FLIPH = 0x0000100,
		FLIPV = 0x0000200,

		AUTOPLAY = 0x1000000,
	}
}
