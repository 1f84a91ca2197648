/*
 * One level-select button. Start builds a Level for its index, shows its lock, stars and score,
 * and adds that score to the screen total. Clicking a locked level does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour {

	public int index;

	public GameObject lockImage;

	public Image[] stars;

	public Text scoreText;
	public Text	noText;

	Level thisLevel;

	public LevelScreen lvlScreen;

	void Start () {
		noText.text = index.ToString();

		thisLevel = new Level(index);

		lockImage.SetActive(thisLevel.isLocked);

		foreach (var item in stars)
		{
			item.color = Color.black;
		}
		
		// The stars array needs at least starCount entries.
		for (int i = 0; i < thisLevel.starCount; i++)
		{
			 this.stars[i].color = Color.white;
		}

		scoreText.text = thisLevel.levelScore.ToString("000");

		lvlScreen.SetTotalScore(thisLevel.levelScore);
	}

	public void OnLevelClicked()
	{
		if (thisLevel.isLocked)
		{
			return;
		}

		LevelManager.instance.LoadLevel(thisLevel);
	}
}
