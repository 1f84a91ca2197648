/*
 * Persistent owner of the current Level. Loading a level records it, switches to the scene named
 * "Game" and instantiates the Resources prefab "Maze/" plus the level name, such as "Maze/Level3".
 * GetNextLevel builds a fresh Level from saved state, or returns null at level 40.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;

	public const int LEVELSLIMIT = 40;

	private const int GameSceneIndex = 3;

	public Level currentLevel;


	private GameObject currMaze;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public Level GetNextLevel()
	{
		if (currentLevel.levelIndex < LEVELSLIMIT)
			return new Level(currentLevel.levelIndex+1);
		else
			return null;
	}

	public void LoadLevel(Level lvl)
	{
		currentLevel = lvl;
		GameManager.instance.LoadGameLevel();

		currMaze = Instantiate(Resources.Load("Maze/"+currentLevel.LevelName)) as GameObject;
		
	}
	public void RestartLevel()
	{
		// The old maze is destroyed before the reload.
		Destroy(currMaze);
		GameManager.instance.LoadGameLevel();
		currMaze = Instantiate(Resources.Load("Maze/"+currentLevel.LevelName)) as GameObject;
	}

	// called after load level 
	public void OnLevelWasLoaded(int index)
	{
		// load Maze
		if (index == GameSceneIndex)
		{
			currMaze = Instantiate(Resources.Load("Maze/"+currentLevel.LevelName)) as GameObject;
		}
	}
}
