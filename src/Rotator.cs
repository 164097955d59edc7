using UnityEngine;

public class Rotator : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		//Sprite rotation values, to give them more life / less static aspect.
		transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);
	}
}
