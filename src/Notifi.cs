using UnityEngine;
using UnityEngine.UI;

public class Notifi : MonoBehaviour {

	private float alpha;

	void Start () {
		// Notifications remove themselves after 3 seconds.
		Destroy(gameObject,3);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Drift speed is per frame, not per second, so it changes with frame rate.
		transform.Translate(Vector3.up*0.8f*0.0005f);
	}
}
