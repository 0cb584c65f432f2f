namespace PesLib
{
	/// <summary>
	/// Enumerations for competition types, confederations, regions, player roles, team types, kit
	/// slots and bit masks, where several use explicit numbering that callers may rely on.
	/// </summary>
	public enum ECompetitonType
	{
		/// <summary>
		/// Numbering starts at 1, so this enum has no zero member and the later members run from 2
		/// to 8.
		/// </summary>
		Playoff = 1,
		Group_stage,
		Knockout,
		League,
		League_2_seasons,
		Qualification_1,
		Qualification_2,
		Partctice
	}

	public enum EConfederation
	{
		None,
		FIFA,
		UEFA,
		AFC,
		CONMEBOL,
		CAF,
		CONCACAF,
		OFC
	}

	public enum ERegion
	{
		None,
		Asia,
		Europe,
		Africa,
		North_America,
		South_America,
		Oceania
	}

	public enum ERole
	{
		Goalkeeper,
		Central_Back,
		Left_Back,
		Right_Back,
		Defensive_Midfielder,
		Central_Midfielder,
		Left_Midfielder,
		Right_Midfielder,
		Attacking_Midfielder,
		Left_Wing_Forward,
		Right_Wing_Forwards,
		Supporting_Striker,
		Central_Forward
	}

	public enum ETeamType
	{
		Club,
		International,
		Fake
	}

	public enum KitDefName
	{
		_Def_Player_1st,
		_Def_Player_2nd,
		_Def_Player_3rd,
		_Def_Player_4th,
		_Def_Player_5th,
		_Def_Player_6th,
		_Def_Player_7th,
		_Def_Player_8th,
		_Def_Player_9th,
		/// <summary>
		/// Kit slots sit in blocks of 16: player kits from 0, goalkeeper kits from 16, CL player
		/// kits from 32, and the CL goalkeeper kit at 48.
		/// </summary>
		_Def_Goalkeeper_1st = 16,
		_Def_Goalkeeper_2nd,
		_CL_Player_1st = 32,
		_CL_Player_2nd,
		_CL_Player_3rd,
		_CL_Player_4th,
		_CL_Player_5th,
		_CL_Player_6th,
		_CL_Player_7th,
		_CL_Player_8th,
		_CL_Player_9th,
		_CL_Goalkeeper_1st = 48
	}

	public enum bitmask
	{
		/// <summary>
		/// Each bitN member has its low N bits set, that is 2^N − 1, so bit4 = 0xF = 15 masks a
		/// 4-bit field.
		/// </summary>
		bit1 = 0x1, bit2 = 0x3, bit3 = 0x7, bit4 = 0xF,
		bit5 = 0x1F, bit6 = 0x3F, bit7 = 0x7F, bit8 = 0xFF,
		bit9 = 0x1FF, bit10 = 0x3FF, bit11 = 0x7FF,
		bit20 = 0xFFFFF,
		bit28 = 0xFFFFFFF
	}
}
