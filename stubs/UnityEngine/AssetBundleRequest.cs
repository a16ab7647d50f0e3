// Stand-in for the Unity engine: a load from an asset bundle that is already finished.
namespace UnityEngine
{
	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object loaded)
		{
			asset = loaded;
			Complete();
		}

		public Object asset { get; private set; }
	}
}
