// Stand-in for the sign-in and account SDK (NPA): country codes, numbered like the game's VALRITOCountry.
namespace NPA
{
	public enum NPCountry
	{
		ETC = -1,
		Australia,
		Brunei,
		China,
		Guam,
		HongKong,
		Indonesia,
		Japan,
		Korea
	}
}
