using UnityEngine;
using TMPro;

public class HighScoreDisplay : MonoBehaviour
{
	public TextMeshProUGUI highScoreText;

	// Start is called before the first frame update
	void Start()
	{
		// Shows 0 until a high score has been saved.
		highScoreText.text = "HIGHSCORE: " + PlayerPrefs.GetInt("HighScore", 0).ToString();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
