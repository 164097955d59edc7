using UnityEngine;

public class pause : MonoBehaviour
{
	private bool isPaused = false;
	public GameObject pauseMenu;

	/// <summary>
	/// pauses the game on press
	/// </summary>
	public void PauseGame()
	{
		// One button both pauses and resumes; every call flips the state.
		isPaused = !isPaused;
		if (isPaused)
		{
			// A time scale of 0 stops FixedUpdate and physics, which freezes the ball, enemies and
			// pickups.
			Time.timeScale = 0;
			pauseMenu.SetActive(true);
		}
		else
		{
			Time.timeScale = 1;
			pauseMenu.SetActive(false);
		}
	}
}
