// Stand-in for the sign-in and account SDK (NPA): how the account signed in.
namespace NPA
{
	public enum NPLoginType
	{
		NPLoginTypeNotLogined,
		NPLoginTypeGuest,
		NPLoginTypeGooglePlus,
		NPLoginTypeFacebook,
		NPLoginTypeGameCenter
	}
}
