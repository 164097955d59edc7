using UnityEngine;

public class PickupMove : MonoBehaviour
{
	//Movement
	private Rigidbody rb;
	/// <summary>
	/// The player object is looked up by tag, so exactly one object must carry the "Player" tag.
	/// </summary>
	private GameObject player;
	float speed = 2f;
	Vector3 movement = new Vector3();

	// Start is called before the first frame update
	void Start()
	{
		//looks for reference to score in player
		player = GameObject.FindGameObjectWithTag("Player");

		//Gets a reference to the Rigidbody component.
		rb = GetComponent<Rigidbody>();

		//Makes changes in trajectory
		movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
	}

	/// <summary>
	/// Pickups stay still until the score goes past 10, so they begin moving on pickup 11.
	/// </summary>
	void FixedUpdate()
	{
		//Moves the pickup after 10th pick-up
		if (player.GetComponent<Moving>().pickupCount > 10)
		{
			//Pushes around the pickup
			rb.AddForce((movement.x * speed), (movement.y * speed), (movement.z * speed));
		}
	}

	//Collision detecting to change trajectory after hitting a wall, enemy or a player
	private void OnCollisionEnter(Collision other)
	{
		//Changes movement after hitting a wall
		if (other.gameObject.CompareTag("Wall"))
		{
			// Y is kept at 0 so the pickup only slides along the floor.
			movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Debug.Log("ZMIANA");
		}

		//Changes movement after hitting an enemy
		if (other.gameObject.CompareTag("Enemy"))
		{
			movement.Set(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));

		}

		//Ignore collision with the player
		if (other.gameObject.CompareTag("Player"))
		{

			// After the first contact the player passes through this pickup, so the next
			// collection has to come from a different pickup.
			Physics.IgnoreCollision(other.collider, GetComponent<Collider>());
		}
	}
}
