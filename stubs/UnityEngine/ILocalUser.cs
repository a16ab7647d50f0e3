// Stand-in for the Unity engine: the signed-in player of a social platform.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}
