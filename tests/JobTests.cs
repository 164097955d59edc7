// One test for each of the game's jobs, through the scenes that the start program builds.
// The engine's state is static, so the tests share one class and run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the static state the tests share
	/// (stored best, time scale, tilt, play flag) and then loads a fresh menu.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.SetInt("HighScore", 0);
		Time.timeScale = 1;
		Input.acceleration = new Vector3();
		Application.isPlaying = true;
		Host.Load();
	}

	static GameObject[] All(string tag) => Engine.objects.Where(o => o.activeSelf && o.CompareTag(tag)).ToArray();
	static GameObject Ball => All("Player")[0];
	/// <summary>
	/// Single throws unless exactly one active pickup exists, so every use also checks that a
	/// collected pickup was replaced and not added to.
	/// </summary>
	static GameObject Pickup => All("Pick Up").Single();

	/// <summary>
	/// Only contacts are reported, with no frames between them; the screen after the last contact
	/// is returned.
	/// </summary>
	static string Collect(int count)
	{
		string screen = "";
		for (int i = 0; i < count; i++)
			screen = Host.Run("hit Player, Pick Up");
		return screen;
	}

	[Fact]
	public void PlayStartsARound()
	{
		// Run flushes after the command, so scene 1 is already built and started when the screen
		// is read.
		Assert.Contains("SCORE: 0", Host.Run("play"));
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.InRange(Pickup.transform.position.x, -4, 4);
		Assert.InRange(Pickup.transform.position.z, -4, 4);
	}

	[Fact]
	public void ExitAndBackKeyQuit()
	{
		Host.Run("exit");
		Assert.False(Application.isPlaying);
		Application.isPlaying = true;
		Host.Run("play");
		// The back key is read only by the next frame, so the game still plays until the step.
		Host.Run("back");
		Assert.True(Application.isPlaying);
		Host.Run("step");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void MenuShowsBestScore()
	{
		// Each Load rebuilds the menu, and the label reads the stored best again.
		Assert.Contains("HIGHSCORE: 0", Host.Load());
		PlayerPrefs.SetInt("HighScore", 7);
		Assert.Contains("HIGHSCORE: 7", Host.Load());
	}

	// With isFlat the reading is turned by 135 degrees about X, else used as it is; force x5
	[Theory]
	[InlineData(true, 0.0707f, 0.0707f)]
	[InlineData(false, 0, -0.1f)]
	public void TiltPushesTheBall(bool isFlat, float y, float z)
	{
		Host.Run("play");
		Ball.GetComponent<Moving>().isFlat = isFlat;
		// For isFlat, (0, 0, -1) turned 135 degrees about X is (0, 0.707, 0.707); times 5 and the
		// 0.02 step of AddForce this gives 0.0707, and without isFlat it gives -1 × 5 × 0.02 =
		// -0.1.
		Host.Run("tilt 0 0 -1");
		Host.Run("step");
		Vector3 v = Ball.GetComponent<Rigidbody>().velocity;
		Assert.Equal(0, v.x, 3);
		Assert.Equal(y, v.y, 3);
		Assert.Equal(z, v.z, 3);
		// In the same frame the engine moves each body by its velocity times 0.02, after
		// FixedUpdate.
		Assert.Equal(0.5f + y * 0.02f, Ball.transform.position.y, 5);
	}

	[Fact]
	public void TouchingAPickupCollectsIt()
	{
		Host.Run("play");
		GameObject first = Pickup;
		Assert.Contains("SCORE: 1", Collect(1));
		Assert.False(first.activeSelf);
		// The collected pickup is only deactivated; a new one is instanced in its place.
		Assert.NotSame(first, Pickup);
		Assert.InRange(Pickup.transform.position.x, -4, 4);
	}

	[Fact]
	public void EnemyComesOnTheFifthPickup()
	{
		Host.Run("play");
		Collect(4);
		Assert.Empty(All("Enemy"));
		Collect(1);
		Assert.Single(All("Enemy"));
		// A spawn by the ball along z is drawn again: near the wall at z 4, few enemies land by it
		Ball.transform.position = new Vector3(0, 0.5f, 4);
		for (int i = 0; i < 400; i++)
			Ball.SendMessage("EnemySpawner");
		Assert.InRange(All("Enemy").Count(e => Mathf.Abs(e.transform.position.z) >= 3), 0, 60);
	}

	[Fact]
	public void BestIsStoredOnlyWhenPassed()
	{
		PlayerPrefs.SetInt("HighScore", 4);
		Host.Run("play");
		// A score of 3 does not pass the stored 4, so nothing is written; a score of 5 then
		// replaces it.
		Collect(3);
		Host.Run("step");
		Assert.Equal(4, PlayerPrefs.GetInt("HighScore", 0));
		Collect(2);
		Host.Run("step");
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore", 0));
	}

	[Fact]
	public void EnemyEndsTheRoundWithAnAd()
	{
		Host.Run("play");
		Collect(5);
		Host.Run("step");
		var output = new StringWriter();
		// Captures the line that Advertisement.Show prints; the output stays redirected for the
		// rest of the run.
		Console.SetOut(output);
		// The round ends within this Run: the flush after the contact builds the menu, so the
		// returned screen is already scene 0.
		Assert.Contains("HIGHSCORE: 5", Host.Run("hit Player, Enemy"));
		Assert.Contains("ad: video", output.ToString());
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EnemiesWanderAndTurnOnWalls()
	{
		Host.Run("play");
		Collect(5);
		GameObject enemy = All("Enemy")[0];
		Vector3 start = enemy.transform.position;
		Host.Run("step");
		Vector3 push = enemy.GetComponent<Rigidbody>().velocity;
		Assert.NotEqual(start, enemy.transform.position);
		Assert.Equal(0, push.y);
		Host.Run("hit Enemy, Wall");
		Host.Run("step");
		// The velocity change in the second frame is compared with the first push; the two are
		// equal only if the push did not turn after the wall contact.
		Assert.NotEqual(push, enemy.GetComponent<Rigidbody>().velocity - push);
	}

	[Fact]
	public void PickupsMoveAfterTen()
	{
		Host.Run("play");
		Collect(10);
		Host.Run("step 5");
		// After ten pickups, five frames still leave the pickup at rest; only the pickup that
		// replaces the eleventh moves.
		Assert.Equal(new Vector3(), Pickup.GetComponent<Rigidbody>().velocity);
		Collect(1);
		Vector3 start = Pickup.transform.position;
		Host.Run("step 5");
		Assert.NotEqual(start, Pickup.transform.position);
	}

	[Fact]
	public void PickupsSpin()
	{
		Host.Run("play");
		Host.Run("step");
		Assert.NotEqual(Quaternion.identity, Pickup.transform.rotation);
	}

	[Fact]
	public void CameraFollowsTheBall()
	{
		Host.Run("play");
		Host.Run("tilt 1 0 0");
		Host.Run("step 20");
		Assert.True(Ball.transform.position.x > 0);
		// The camera starts at (0, 10, -10) and the ball at (0, 0.5, 0), so the offset stays (0,
		// 9.5, -10) as the ball rolls.
		Assert.Equal(new Vector3(0, 9.5f, -10), All("MainCamera")[0].transform.position - Ball.transform.position);
	}

	[Fact]
	public void PauseFreezesAndResumes()
	{
		Host.Run("play");
		Host.Run("tilt 1 0 0");
		Assert.Contains("pause menu", Host.Run("pause"));
		Assert.Equal(0, Time.timeScale);
		Host.Run("step 5");
		// With timeScale 0 a step skips FixedUpdate and the move of bodies, and sets deltaTime to
		// 0.02 × 0 = 0, so neither the ball nor the pickup changes despite the tilt.
		Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Assert.Equal(Quaternion.identity, Pickup.transform.rotation);
		Assert.DoesNotContain("pause menu", Host.Run("pause"));
		Assert.Equal(1, Time.timeScale);
		Host.Run("step");
		Assert.NotEqual(0, Ball.transform.position.x);
	}
}
