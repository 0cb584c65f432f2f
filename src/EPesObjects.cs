/*
 * Lists the kinds of game data objects, each as its own single-bit value from 0x1 up to 0x1000000,
 * so several kinds can be OR-ed together into one mask.
 */
using System.Runtime.CompilerServices;

namespace PesLib
{
	public enum EPesObjects
	{
		PesCountry = 0x1,
		PesLeague = 0x2,
		PesTeam = 0x4,
		PesPlayer = 0x8,
		PesStadium = 0x10,
		PesReferee = 0x20,
		PesTournament = 0x40,
		PesColor = 0x80,
		PesTactics = 0x100,
		PesSponsor = 0x200,
		PesRole = 0x400,
		PesBall = 0x800,
		PesAdboard = 0x1000,
		PesShoes = 0x2000,
		PesGrass = 0x4000,
		PesNet = 0x8000,
		PesJerseyFont = 0x10000,
		PesShortsFont = 0x20000,
		PesKit = 0x40000,
		PesReward = 0x80000,
		PesManager = 0x100000,
		PesMarket = 0x200000,
		PesFixtures = 0x400000,
		PesMowingPattern = 0x800000,
		PesWeather = 0x1000000
	}
}
