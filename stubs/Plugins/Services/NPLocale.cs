// Stand-in for the sign-in and account SDK (NPA): the locales it knows.
namespace NPA
{
	public enum NPLocale
	{
		KO_KR,
		EN_US,
		JA_JP,
		ZH_CN,
		ZH_TW
	}
}
