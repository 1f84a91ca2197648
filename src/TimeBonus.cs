/*
 * Time pickup labeled with its seconds; Maze hides it until the bonus threshold is reached.
 */
using UnityEngine;

public class TimeBonus : MonoBehaviour {

	public int timeBonus;
	public TextMesh mesh;

	void Start () {
		mesh.text = timeBonus.ToString();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
