using UnityEngine;

public class cammove : MonoBehaviour
{
	public GameObject player; //This is the player object.
	private Vector3 offset;   //The distance between the camera and the player.

	// Start is called before the first frame update
	void Start()
	{

		//Calculates the distance between the camera and player.
		offset = transform.position - player.transform.position;
	}

	//Runs after all Update's are run.
	void LateUpdate()
	{
		// Runs in LateUpdate so the camera follows the player's position after this frame's
		// movement, keeping the offset fixed without lag.
		transform.position = player.transform.position + offset;
	}
}
