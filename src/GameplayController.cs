/*
 * Runs the in-game UI and the ride's end. Other scripts call its public methods to update the
 * score, speed, skill and siren displays. Scores pass through the static GameData, which
 * EndGameStats saves and reports. Pausing works by setting Time.timeScale to 0, and resuming or
 * destroying the object sets it back to 1.
 */
using System.Collections;
using UnityEngine;

public class GameplayController : MonoBehaviour
{
	public UILabel labelScore, labelVelocity, labelSkillCount, labelScoreEndGame, labelBestScore, labelSkillPart;
	public UISprite skillIcon;
	public Animation skillIconAnim;
	public GameObject GuiInGame, GuiEndGame, GuiPauseGame, policeLight, fog;
	// Skill parts collected in this ride toward the next charge (SkillPart).
	public byte skillPartCount;

	SoundManager soundManager;

	void Start()
	{
		soundManager = GameObject.FindGameObjectWithTag("Player").GetComponent<SoundManager> ();
		GoogleAnalytics.LogScreen ("Play screen");
		AdsManager.showBanner ();
	}

	void Update()
	{
		// After death, Escape loads the "2-Choose" scene. Otherwise it pauses or resumes.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (PlayerController.isDead) 
				AutoFade.LoadLevel ("2-Choose", 0.5f, 0.5f, Color.black);
			else 
				TogglePause ();
		}
	}

	public void UpdateVelocity(string vel){
		labelVelocity.text = vel;
	}

	public void UpdateScore(int m){
		// Storing the value in GameData is what lets EndGameStats read the final score later.
		GameData.score = m;
		labelScore.text = m + "m";
	}

	public void UpdateSkillCount(){
		labelSkillCount.text = "x " + GameData.skillCount;
	}

	public void PlayPoliceSound(){
		// The guard keeps repeated calls from restarting the siren clip. The light is switched on
		// only when the sound starts.
		if(!audio.isPlaying){
			audio.Play();
			policeLight.SetActive(true);
		}
	}

	public void StopPoliceSound(){
		audio.Stop();
		policeLight.SetActive(false);
	}

	public void ShowEndGameStats()
	{
		GuiInGame.SetActive (false);
		GuiEndGame.SetActive (true);
	}

	public void AnimateSkillIcon()
	{
		skillIconAnim.Play ("SkillAnimate");
	}

	public void ChangeSkillIcon()
	{
		// Both elements are shown first so each case only has to hide what it doesn't use. MOTO 0
		// hides both, and 2 keeps the icon but hides the count. A value outside 0–5 keeps whatever
		// sprite was set before.
		skillIcon.gameObject.SetActive (true);
		labelSkillCount.gameObject.SetActive (true);
		switch (GameData.MOTO) {
		case 0:
			skillIcon.gameObject.SetActive(false);
			labelSkillCount.gameObject.SetActive(false);
			break;
		case 1:
			skillIcon.spriteName = "skillFly";
			break;
		case 2:
			skillIcon.spriteName =  "skillBonus";
			labelSkillCount.gameObject.SetActive(false);
			break;
		case 3:
			skillIcon.spriteName =  "skillPolice";
			break;
		case 4:
			skillIcon.spriteName =  "skillReborn";
			break;
		case 5:
			skillIcon.spriteName =  "skillHulk";
			break;
		}
	}

	public void EndGameStats() 
	{
		
		// The label is set before the comparison below, so it shows the previous best. With best
		// 2500 and score 3200, it shows 2500m, then best becomes 3200.
		labelBestScore.text = GameData.bestScore + "m";
		// MOTO 2 shows the bonus note in place of the "m" unit.
		if (GameData.MOTO == 2)
			labelScoreEndGame.text = GameData.score + " (30% bonus)";
		else
			labelScoreEndGame.text = GameData.score + "m";
		if (GameData.score > GameData.bestScore) 
		{
			GameData.bestScore = GameData.score;
			Profile.setInt("BestScore", GameData.score);
			if(StartGameConfig.isLoginSuccess)
				Social.ReportScore (GameData.bestScore, "LEADERBOARD_ID", (bool success) => {});
			// These checks are separate ifs, not else-if. A best of 12000 reports all three
			// achievements, and 3200 reports only the first.
			if(GameData.bestScore > 3000)
			{
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => {});
			}
			if(GameData.bestScore > 5000)
			{
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("ACHIEVEMENT_ID_2", 100, (bool success) => {});
			}
			if(GameData.bestScore > 10000)
			{
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("ACHIEVEMENT_ID_3", 100, (bool success) => {});
			}
			
		}

		// Every ride's score adds to this running total, which is then written to prefs and
		// flushed.
		GameData.scoreToBuyItem += GameData.score;
		Profile.setInt("ScoreToBuyItem", GameData.scoreToBuyItem);
		PlayerPrefs.Save();
		GoogleAnalytics.LogScreen("Game over - Score:" + GameData.score + "; Motor:" + GameData.MOTO);
	}

	public void TogglePause()
	{
		// A timeScale of 0 is the paused state.
		if(Time.timeScale == 0f)
		{
			AdsManager.showBanner ();
			Time.timeScale = 1f;
			GuiPauseGame.SetActive (false);
			GuiInGame.SetActive (true);

			soundManager.audio.Play();
		}
		else
		{
			AdsManager.showInterestialAd ("gamepause");
			AdsManager.hideBanner ();
			GuiInGame.SetActive (false);
			// This component's own source, the siren, is paused rather than stopped.
			audio.Pause();
			soundManager.audio.Pause();
			// The freeze waits half a second. WaitForSeconds runs on scaled time, so the wait must
			// start while timeScale is still 1.
			StartCoroutine(showPause());
			GoogleAnalytics.LogScreen("Pause Game");
		}
	}

	IEnumerator showPause()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0f;
		GuiPauseGame.SetActive (true);
		
	}

	public void ToggleCamera()
	{
		// When the camera is at position 0, fog is turned on. Otherwise EnableFog is told to go
		// back.
		CameraScript.changeView = true;
		if (CameraScript.cameraPosIngame == 0)
			fog.SetActive(true);
		else
			EnableFog.backToPos_1 = true;
	}

	void OnDestroy()
	{
		AdsManager.hideBanner ();
		// This keeps the next scene from starting frozen if this one is left while paused.
		Time.timeScale = 1f;
	}
	public void UpdateSkillPart(byte number)
	{
		// Parts are shown as a count out of 20.
		labelSkillPart.text = number + "/20";
	}
}
