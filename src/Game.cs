using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
	/// <summary>
	/// loads the next scene
	/// </summary>
	public void Playgame()
	{
		// Relies on build order: the game scene must come directly after the menu scene.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}
}
