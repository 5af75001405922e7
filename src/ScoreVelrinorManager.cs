/*
 * Counts the current run's score and collected stars, updates the HUD labels on every change, and
 * sets achievement flags in Game once a run meets their conditions. Other scripts reach it through
 * the static instance that Awake sets.
 */
using UnityEngine;

public class ScoreVelrinorManager : MonoBehaviour
{
	public static ScoreVelrinorManager instance;
	public int score;
	public int stars;
	public int shieldsCount = 0;
	public int dashCount = 0;
	public float multiplierValue = 1f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		score = 0;
		stars = 0;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void AddCoins()
	{
		stars++;
		HudScreen.instance.gameStarsLabel.text = stars.ToString();
	}

	public void AddScore()
	{
		score++;
		HudScreen.instance.scoreLabel.text = score.ToString();
		HudScreen.instance.scoreTextMesh.text = score.ToString();
		// Fires once, on the point that passes the best: with highScore 12, it triggers when score
		// goes from 12 to 13.
		if (Game.highScore > 0 && Game.highScore == score - 1)
		{
			HudScreen.instance.ActivateBestScoreEffect();
			AudioManager.instance.skid_long.Play();
		}

		if (Game.achievementRealNinja == 0 && score > 50 && shieldsCount == 0)
		{
			Game.achievementRealNinja = 1;
		}

		if (Game.achievementLightingFastBuddha == 0 && score > 200 && (shieldsCount + dashCount) == 0)
		{
			Game.achievementLightingFastBuddha = 1;
		}

		// Set once the score passes 50 with no stars collected in this run.
		if (Game.achievementBuddha == 0 && score > 50 && stars == 0)
		{
			Game.achievementBuddha = 1;
		}

		// Every fifth point starts a background colour transition; the AddScore(int) overload does
		// not.
		if (score % 5 == 0)
		{
			backgroundColorChange.instance.startTransition();
		}
	}

	public void AddScore(int value)
	{
		score += value;
		HudScreen.instance.scoreLabel.text = score.ToString();
		HudScreen.instance.scoreTextMesh.text = score.ToString();
		// Fires when a jump crosses the best: with highScore 12 and score 10 + 5 = 15, both 12 >=
		// 10 and 12 < 15 hold.
		if (Game.highScore > 0 && Game.highScore >= score - value && Game.highScore < score)
		{
			HudScreen.instance.ActivateBestScoreEffect();
			AudioManager.instance.skid_long.Play();
		}

		if (Game.achievementRealNinja == 0 && score > 50 && shieldsCount == 0)
		{
			Game.achievementRealNinja = 1;
		}

		if (Game.achievementLightingFastBuddha == 0 && score > 200 && (shieldsCount + dashCount) == 0)
		{
			Game.achievementLightingFastBuddha = 1;
		}

		if (Game.achievementBuddha == 0 && score > 50 && stars == 0)
		{
			Game.achievementBuddha = 1;
		}
	}
}
