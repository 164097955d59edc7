using UnityEngine;

public class EnemyMove : MonoBehaviour
{
	//Movement
	private Rigidbody rb;
	/// <summary>
	/// Scales the random direction into a force of at most about 2 per physics step on each axis.
	/// </summary>
	float speed = 2f;
	Vector3 movement = new Vector3();

	// Start is called before the first frame update
	void Start()
	{
		//Gets a reference to the Rigidbody component.
		rb = GetComponent<Rigidbody>();

		//Makes changes in trajectory
		movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
	}

	//Fixed Update runs at a fixed framerate and manages physics updates.
	void FixedUpdate()
	{
		//Pushes around the enemy
		rb.AddForce((movement.x * speed), (movement.y * speed), (movement.z * speed));
	}

	/// <summary>
	/// collision detecting changing the trajectory after hitting a wall
	/// </summary>
	/// <param name="other"></param>
	private void OnCollisionEnter(Collision other)
	{
		//Changes the trajectory of the enemy
		if (other.gameObject.CompareTag("Wall"))
		{
			// Y is kept at 0 so the enemy is only pushed across the floor, never up or down.
			movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Debug.Log("ZMIANA");
		}

		//Changes the trajectory of the enemy
		if (other.gameObject.CompareTag("Enemy"))
		{
			// Enemies bumping into each other also pick a new random heading, which spreads them
			// apart.
			movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));

		}
	}
}
