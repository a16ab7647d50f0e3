// Stand-in for the Unity engine: an asset load that is already finished.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal ResourceRequest(Object loaded)
		{
			asset = loaded;
			Complete();
		}

		public Object asset { get; private set; }
	}
}
