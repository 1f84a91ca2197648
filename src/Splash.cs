/*
 * Opens the menu through GameManager two seconds after the scene starts.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	void Start () {
		Invoke("LoadMenu",2f);
	}

	private void LoadMenu()
	{
		GameManager.instance.LoadMenu();
	}
}
