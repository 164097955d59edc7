using UnityEngine;

public class Quit : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Meant to be bound to a UI button; quitting only works in a built app.
	/// </summary>
	public void Exit()
	{
		Application.Quit();
	}
}
