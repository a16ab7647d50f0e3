// Stand-in for the Unity engine: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				EngineLoop.EnabledChanged(this, value);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledFlag && !destroyed && gameObject != null && gameObject.activeInHierarchy; }
		}
	}
}
