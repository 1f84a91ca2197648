/*
 * Reacts to the ball entering trigger colliders by tag. A "Hole" counts a catch and may clear the
 * level or reveal the bonuses, a "Hurdle" fails the game, and a "Time" pickup adds its seconds to
 * the shared timer.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	private Rigidbody2D m_rigid2d;
	public AudioClip holesound;
	public AudioClip sinkHolesound;
	public AudioClip starsound;

	void Start ()
	{
		m_rigid2d  = GetComponent<Rigidbody2D>();

		m_rigid2d.gravityScale = 1f;

		m_rigid2d.drag = 0f;
	}


	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "Hole")
		{
			// The level clears when the catch count reaches the maze's ball count. The bonus check
			// uses the same updated count: 5 balls give a bonus threshold of 1, so the first catch
			// shows the bonuses.
			Maze.instance.ballcatch++;
			if(Maze.instance.NoOfBalls == Maze.instance.ballcatch)
			{
				Game.GameClear();
			}

			if(Maze.instance.isContainBonus && Maze.instance.ballcatch == Maze.instance.balltoshowbonus)
			{
				Maze.instance.ShowBonus();
			}

			Handheld.Vibrate();
			Destroy(gameObject);

			AudioManager.instance.PlaySoundClip(holesound);
		}

		if (coll.tag == "Hurdle")
		{
			Game.GameFail("Oops ! You should not lose any ball!");
			Destroy(gameObject);
			AudioManager.instance.PlaySoundClip(sinkHolesound);
		}
		if (coll.tag == "Time")
		{
			int timerb = coll.gameObject.GetComponent<TimeBonus>().timeBonus;
			Game.instance.AddTime(timerb);
			ShowNotification(timerb.ToString());
			Destroy(coll.gameObject);

			AudioManager.instance.PlaySoundClip(starsound);
		}


	}

	public void ShowNotification(string timer)
	{
		GameObject obj = Instantiate(Resources.Load("notification")) as GameObject;
		obj.GetComponent<GUIText>().text = "+"+timer+" Time Bouns";
	}
}
