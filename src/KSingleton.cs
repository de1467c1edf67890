/// <summary>
/// Lazily creates one T with new() on first Instance access; Exists tells whether that has
/// happened.
/// </summary>
public abstract class KSingleton<T> where T : new ()
{
	protected static T msInstance;

	protected KSingleton ()
	{ 
	}

	public static T Instance {
		get {
			if (null == msInstance)
				msInstance = new T ();
			
			return msInstance;
		}
	}

	public static bool Exists {
		get { return (msInstance != null); }
	}
}
