/*
 * Builds the end-of-game stats text from saved PlayerPrefs counters, each 0 when absent, and keeps
 * the screen from sleeping. On a win it also grants 50 points and checks the finish achievements.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PostGameStats : MonoBehaviour
{
	private Text text;

	private int camerasDestroyed, turretsDestroyed, respawn, totalTime, timeInCloakMode;

	[SerializeField] private bool isWin;



	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		this.camerasDestroyed = PlayerPrefs.GetInt("stats_cameras_destroyed",0);
		this.turretsDestroyed = PlayerPrefs.GetInt("stats_turrets_destroyed",0);
		this.respawn = PlayerPrefs.GetInt("stats_respawn_counter",0);

		this.text = GetComponent<Text>();
		var sb = new StringBuilder(180);
		sb.Append("Cameras and turrets destroyed: ");
		sb.Append(this.camerasDestroyed + this.turretsDestroyed);
		sb.Append("\nBatteries collected: ");
		sb.Append(PlayerPrefs.GetInt("stats_batteries_collected",0));
		sb.Append("\nRespawn: ");
		sb.Append(this.respawn);
		sb.Append("\nNanocoins collected: ");
		// Each keycard counts as five nanocoins, so 3 keycards show 15.
		sb.Append(PlayerPrefs.GetInt("stats_keycards_collected",0) * 5);

		this.timeInCloakMode = PlayerPrefs.GetInt("stats_time_in_cloak_mode",0);
		sb.Append("\nTime spent in a cloak mode: ");
		// The stored value is in seconds: 125 becomes "2:05", with the seconds padded to two
		// digits.
		sb.AppendFormat("{0}:{1:00}", this.timeInCloakMode/60, this.timeInCloakMode%60);

		this.totalTime = PlayerPrefs.GetInt("stats_total_time",0);
		sb.Append("\nTotal time: ");
		sb.AppendFormat("{0}:{1:00}", this.totalTime/60, this.totalTime%60);

		// Only a component with isWin set grants the reward and the achievements.
		if (this.isWin)
		{
			sb.Append("\n\nGame completion nanocoin reward: ");
			sb.Append(50);
			CustomSingleton<ExpManager>.Instance.AddPoints(50);
			CustomSingleton<AchievementsManager>.Instance.GameFinished();
			if(this.camerasDestroyed+this.turretsDestroyed == 0)
				CustomSingleton<AchievementsManager>.Instance.Pacifist();
			if(this.respawn==0)
				CustomSingleton<AchievementsManager>.Instance.Immortal();
			// 900 seconds is 15:00 in the format above, so 14:59 earns Sprinter and 15:00 does
			// not.
			if(this.totalTime<900)
				CustomSingleton<AchievementsManager>.Instance.Sprinter();

		}


		this.text.text = sb.ToString();

	}

	public void LoadMenu()
	{
		SceneManager.LoadScene("Menu");
	}
}
