// Stand-in for Unity's bridge to Android's Java classes, as far as the game's share call reaches:
// the activity and its context, runOnUiThread, which runs the runnable at once, and the share
// plug-in, whose Share prints the text that it is handed.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className) => this.className = className;

		public T Call<T>(string methodName, params object[] args) => (T)Dispatch(methodName, args);

		public void Call(string methodName, params object[] args) => Dispatch(methodName, args);

		protected object Dispatch(string member, object[] args)
		{
			switch (member)
			{
				case "currentActivity":
					return new AndroidJavaObject("android.app.Activity");
				case "getApplicationContext":
					return new AndroidJavaObject("android.content.Context");
				case "GetInstance":
					return new AndroidJavaObject(className);
				case "runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					return null;
				case "Share":
					Console.WriteLine("Share: " + args[0]);
					return null;
			}
			throw new InvalidOperationException(className + " has no " + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName) => (T)Dispatch(fieldName, null);

		public T CallStatic<T>(string methodName, params object[] args) => (T)Dispatch(methodName, args);
	}
}
