namespace PelveVio
{
	/// <summary>
	/// One shared instance of T, made on first use. A class that derives from Singleton of itself
	/// (TransactionTaskManager) is also reached as T.Instance.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T s_instance;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new T();
				}
				return s_instance;
			}
		}
	}
}
