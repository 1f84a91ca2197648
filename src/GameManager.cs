/*
 * Persists across scenes, keeps the screen awake, opens the menu at start and loads the menu and
 * game scenes by name. Share passes a message and the application context to an instance fetched
 * from an Android Java plugin class.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

	private static AndroidJavaClass jc; 
	
	private void Awake()
	{
		instance = this;

		DontDestroyOnLoad(this.gameObject);
	}

	private void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		LoadMenu();
	}
	
	public void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}
	public void LoadGameLevel()
	{
		Application.LoadLevel("Game");
	}
	public void Share(string msg)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject context= jo.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass jclass = new AndroidJavaClass("com.plugin.share.TestClass");
		AndroidJavaObject Obj = jclass.CallStatic<AndroidJavaObject>("GetInstance");

		// The plugin's Share call is queued onto the Android UI thread.
		jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
       	{
			Obj.Call("Share",msg,context);
        }));
	}
}
