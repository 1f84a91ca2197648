/*
 * Turns device tilt into 2D gravity each frame, minus a saved calibration offset. Gravity is zero
 * whenever isGameRunning is false.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	private static Vector2 calibrateVector;
	
	public static bool isGameRunning;

	void Start()
	{
		DontDestroyOnLoad(this.gameObject);

		LoadCaliberVector();

	}

	private void LoadCaliberVector()
	{
		int X = PlayerPrefs.GetInt("CX",0);
		int Y = PlayerPrefs.GetInt("CY",0);

		calibrateVector = new Vector2((float)X/10, (float)Y/10);
	}

	private void Update()
	{
		Vector2 gravity = Vector2.zero;

		Physics2D.gravity = gravity;
		Physics.gravity = gravity;

		
		if (isGameRunning)
		{
			int X = (int)(Input.acceleration.x * 10);
			int Y = (int)(Input.acceleration.y * 10);

			gravity = new Vector2((float)X/10, (float)Y/10);
			gravity-=calibrateVector;

			// Tilt is truncated to tenths, so 0.57 becomes 0.5. With no calibration this gives
			// (int)(0.5*10*12) = 60, so gravity is 6.0 on that axis.
			X = (int)( (gravity.x * 10 )* 12 );
			Y = (int)( (gravity.y * 10 )* 12 );

			Physics2D.gravity = new Vector2((float)X/10, (float)Y/10);
		}
	}

	public static void Calibrate()
	{
		// The calibration is saved as tenths in ints under CX and CY, which Start reloads.
		calibrateVector = Input.acceleration;
		int X = (int)(calibrateVector.x * 10);
		int Y = (int)(calibrateVector.y * 10);

		calibrateVector = new Vector2((float)X/10, (float)Y/10);
		Debug.Log("Calibrated:"+calibrateVector);
		PlayerPrefs.SetInt("CX",X);
		PlayerPrefs.SetInt("CY",Y);
	}
}
