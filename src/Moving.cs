using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements; //Access to ads

public class Moving : MonoBehaviour
{
	//Movement
	private Rigidbody rb;
	/// <summary>
	/// Force multiplier for the tilt input; higher values make the ball react faster.
	/// </summary>
	private float speed = 5f;
	private Vector3 spawnPosition = new Vector3();

	//Score
	public int pickupCount=0;
	public Text score;
	public Text highScore;

	//Objects
	public GameObject pickupPrefab;
	public GameObject enemyPrefab;
	public GameObject player;
	public bool isFlat = true;
	public bool paused = false;
	public GameObject pause;

	// Start is called before the first frame update
	void Start()
	{
		//Gets a reference to the Rigidbody component.
		rb = GetComponent<Rigidbody>();
		// Reset on every scene load so a new round starts from zero even though the field is
		// public.
		pickupCount = 0;

		//Sets score text and spawns First pickup.
		ScoreText();
		// Must run after the Rigidbody lookup and score reset so the first pickup appears at round
		// start.
		Spawner();

		//Disable auto off-screen
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	void FixedUpdate()
	{
		//Gets phone accelerometer
		Vector3 acceleration = Input.acceleration;

		//If the device is laying flat, redefines the accelerometer values
		if (isFlat == true)
		{
			// Rotates the reading by 135 degrees about X so that tilting a phone held flat maps
			// onto forward and back movement on the floor plane.
			acceleration = Quaternion.Euler(45f + 90f, 0, 0) * acceleration;
		}

		//Checks for High Score
		if (pickupCount > PlayerPrefs.GetInt("HighScore", 0))
		{
			// Saved as soon as the score passes the stored best, so the record survives even if
			// the round is cut short.
			PlayerPrefs.SetInt("HighScore", pickupCount);
			Debug.Log("ZMIANA");
		}


		//Controls player movement
		rb.AddForce((acceleration.x * speed), (acceleration.y * speed), (acceleration.z * speed));

		//Registers and visualises accelerometer input in Scene view
		Debug.DrawRay(transform.position + Vector3.up, acceleration, Color.cyan);

		//Overrides the build in phone controls to quit the app
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}


	/// <summary>
	/// Collision checking and triggers different events based on the detection
	/// </summary>
	/// <param name="other"></param>
	private void OnCollisionEnter(Collision other)
	{
		//If next pickup is reached
		if (other.gameObject.CompareTag("Pick Up"))
		{
			//Disables that pickup, increases score, refreshes the score.
			other.gameObject.SetActive(false);
			// Counted before the enemy check below, so enemies appear on pickups 5, 10, 15 and so
			// on.
			pickupCount++;
			ScoreText();

			//Spawns a new pickup
			Spawner();

			//Every 5th Pickup spawns an enemy
			if (pickupCount % 5 == 0)
			{
				// Enemies are never removed during a round, so their number keeps growing with the
				// score.
				EnemySpawner();
			}
		}

		//Detects touching an enemy
		if (other.gameObject.CompareTag("Enemy"))
		{
			// Check if the ad is ready.
			if (Advertisement.IsReady("video"))
			{
				// Show the ad.
				Advertisement.Show("video");
			}

			//Returns to the previous scene
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
		}
	}

	//Object Spawner
	private void Spawner()
	{
		//Generates random coordinates
		spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));

		//Generates new coordinates if the player is near
		// Each check draws a new position at most once and the new position is not checked again.
		if (Mathf.Abs(player.transform.position.x) <= Mathf.Abs(spawnPosition.x) + 1)
		{
			spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));
		}
		if (Mathf.Abs(player.transform.position.z) <= Mathf.Abs(spawnPosition.z) + 1)
		{
			spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));
		}

		//Spawns and enables the pickup
		Instantiate(pickupPrefab, spawnPosition, Quaternion.identity);
		// This changes the prefab asset, so later instances are created active even though
		// collected pickups are deactivated.
		pickupPrefab.gameObject.SetActive(true);
	}

	//Enemy Spawner
	private void EnemySpawner()
	{
		//Generates random coordinates
		spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));

		//Generates new coordinates if the player is near
		if (Mathf.Abs(player.transform.position.x) <= Mathf.Abs(spawnPosition.x) + 1)
		{
			spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));
		}
		if (Mathf.Abs(player.transform.position.z) <= Mathf.Abs(spawnPosition.z) + 1)
		{
			spawnPosition.Set(Random.Range(-4f, 4f), 0.5f, Random.Range(-4f, 4f));
		}

		//Spawns the enemy
		Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);
		pickupPrefab.gameObject.SetActive(true);
	}

	//refreshes score text
	private void ScoreText()
	{
		// Call this after every change to pickupCount so the label stays current.
		score.text = "SCORE: " + pickupCount.ToString();
	}

}
