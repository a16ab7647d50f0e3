// Stand-in for the Android plug-in's singleton accessor: one instance of T, made on first use.
public static class SA_Singleton<T> where T : class, new()
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = new T();
			return _instance;
		}
	}
}
