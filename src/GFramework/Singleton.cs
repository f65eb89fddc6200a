namespace GFramework
{
	/// <summary>
	/// Plain singleton: the first call to instance makes the one object with its default constructor.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T sInstance;

		public static T instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = new T();
				}
				return sInstance;
			}
		}
	}
}
