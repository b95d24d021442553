namespace LowLevel
{
	/* Masques des valeurs aléatoires */
	enum MSK_RANDOM
	{
		LIFE = 0x001,
		COORDX = 0x002,
		COORDY = 0x004,
		ANGLE = 0x008,
		SPEED = 0x010,
		SCALE = 0x020,
		ALPHA = 0x040,
		FRAME = 0x080,
	}

	/* Masques des valeurs transmises en récursif */
	enum MSK_RECURS
	{
		GEN = 0x001,
		COORD = 0x002,
		ANGLE = 0x004,
		SCALE = 0x008,
		ALPHA = 0x010,
		FLAG = 0x020,
		SPEED = 0x040,
		FRAME = 0x080,
	}

	/* Valeurs de retour des écrans */
	public enum PU_RETOUR
	{
		AUCUN = 0,
		RETOUR = 1,
		LOSE = 2,
		WIN = 3,
		TI_CASTLE = 4,
		TI_ARCADE = 5,
		TI_CHALLENGE = 6,
		TI_CREDITS = 7,
		TI_PURCHASE = 8,
		HOWTO = 9,
		CA_GAME = 10,
		AR_GAME = 11,
		CH_GAME = 12,
	}

	enum TYPE_GEN
	{
		FONT = 13,
	}
}
