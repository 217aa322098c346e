using UnityEngine;

/// <summary>
/// The player on the ARCamera object: starts the round's figures afresh, counts the round's
/// time, and takes the monsters' hits until life runs out and the End scene loads.
/// </summary>
public class PlayerCtrl : MonoBehaviour {
	public GameRef gr;

	void Awake()
	{
		GameSettings.game_Level = 1;
		GameSettings.game_Life = 100;
		GameSettings.game_Score = 0;
		GameSettings.game_Golds = 0;
		GameSettings.killMonNum = 0;
		GameSettings.headShotNum = 0;
		GameSettings.headShotNumInTime = 0;
		GameSettings.usedTime = 0;
		GameSettings.currentTime = 0;
	}

	void Update()
	{
		GameSettings.usedTime += Time.deltaTime;
	}

	// The message a monster's attack sends.
	public void Attacked()
	{
		Attacked(1);
	}

	/// <summary>
	/// Each hit takes 10 of the 100 life, held at 0; the heartbeat starts at 30 or less. The hit
	/// that takes the last life ends the round; later hits find it over.
	/// </summary>
	public void Attacked(int n)
	{
		if (GameSettings.game_Life <= 0)
		{
			return;
		}
		GameSettings.game_Life -= 10 * n;
		if (GameSettings.game_Life < 0)
		{
			GameSettings.game_Life = 0;
		}
		gr.bloodBar.Value = GameSettings.game_Life / 100f;
		gr.bloodScreen.Play();
		if (GameSettings.game_Life <= 30 && !gr.heartAs.isPlaying)
		{
			gr.heartAs.Play();
		}
		if (GameSettings.game_Life <= 0)
		{
			Application.LoadLevel("End");
		}
	}
}
