/*
 * Connects the game to Google Play Games through Unity's Social API for sign-in, achievement
 * unlocks, per-level leaderboards and the player's rank. In the start scene, Start only loads
 * scene 1 when offline, and GoConnect or NoConnect lead there after sign-in or refusal. Elsewhere
 * Start activates the platform, records whether the user is already authenticated and tells
 * Game.control which social buttons to show. Successful score reports chain into AskRanking, whose
 * result goes to Game.control.ShowRanking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlaySocial : MonoBehaviour {

	private bool isOnGooglePlay;
	public bool isStart;
	public bool testScreen;
	public Image connImg;
	public GameObject askForConnectObj;
	public GameObject yesSoundPref;

	void Start () {

		// Test screens and builds that fail Application.genuine skip all platform work, leaving
		// isOnGooglePlay false.
		if(testScreen || !Application.genuine){
			return;
		}

		if(isStart){
			// With no connection, scene 1 loads at once. Otherwise the object waits for GoConnect
			// or NoConnect.
			if(Application.internetReachability == NetworkReachability.NotReachable){
				SceneManager.LoadScene(1);
			}
			return;
		}

		PlayGamesPlatform.Activate();

		// Reads the current state without starting authentication, and connImg is shown only for a
		// signed-in user.
		isOnGooglePlay = Social.localUser.authenticated;
		connImg.enabled = isOnGooglePlay;

		Game.control.SocialBoutons(isOnGooglePlay);
	}

	private void GoConnect()
	{
		askForConnectObj.SetActive(false);
		Instantiate(yesSoundPref, Vector3.zero, Quaternion.identity);
		SignIn();
	}

	private void NoConnect()
	{
		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Holds the last known sign-in state, set in Start or by the SignIn callback, and is false
	/// before either runs.
	/// </summary>
	public bool onGooglePlay
	{
		get{
			return isOnGooglePlay;
		}
	}

	public void Initialize () 
	{
		// The configuration requests an ID token and is registered before Activate, so the
		// activated platform uses it.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().RequestIdToken().Build();
 
        PlayGamesPlatform.InitializeInstance(config);
        
		PlayGamesPlatform.Activate();
	 }

	public void SignIn () {
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.DebugLogEnabled = true;
		// The callback stores the outcome and loads scene 1 whether sign-in succeeded or not.
		Social.localUser.Authenticate(success => {
			isOnGooglePlay = success;
			SceneManager.LoadScene(1);
		});
	}

	/// <summary>
	/// Indices 0 to 23 each map to one achievement reported at 100% progress, and other indices do
	/// nothing. The result is ignored, and this method makes no sign-in check.
	/// </summary>
	public void Achievement(int index)
	{
		switch(index){
			case 0 : 
				Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 1 : 
				Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 2 : 
				Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 3 : 
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 4 : 
				Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 5 : 
				Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 6 : 
				Social.ReportProgress("ACHIEVEMENT_ID_7", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 7 : 
				Social.ReportProgress("ACHIEVEMENT_ID_8", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 8 : 
				Social.ReportProgress("ACHIEVEMENT_ID_9", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 9 : 
				Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 10 : 
				Social.ReportProgress("ACHIEVEMENT_ID_11", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 11 : 
				Social.ReportProgress("ACHIEVEMENT_ID_12", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 12 : 
				Social.ReportProgress("ACHIEVEMENT_ID_13", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 13 : 
				Social.ReportProgress("ACHIEVEMENT_ID_14", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 14 : 
				Social.ReportProgress("ACHIEVEMENT_ID_15", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 15 : 
				Social.ReportProgress("ACHIEVEMENT_ID_16", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 16 : 
				Social.ReportProgress("ACHIEVEMENT_ID_17", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 17 : 
				Social.ReportProgress("ACHIEVEMENT_ID_18", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 18 : 
				Social.ReportProgress("ACHIEVEMENT_ID_19", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 19 : 
				Social.ReportProgress("ACHIEVEMENT_ID_20", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 20 : 
				Social.ReportProgress("ACHIEVEMENT_ID_21", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 21 : 
				Social.ReportProgress("ACHIEVEMENT_ID_22", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 22 : 
				Social.ReportProgress("ACHIEVEMENT_ID_23", 100.0f, (bool success) => { /*nothing*/ });
				break;
			case 23 : 
				Social.ReportProgress("ACHIEVEMENT_ID_24", 100.0f, (bool success) => { /*nothing*/ });
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Only signed-in users report. Levels 0 to 5 map to one leaderboard each, and each lambda
	/// captures level, so a successful report asks for the rank on that same board.
	/// </summary>
	public void AddScore(int level, int score)
	{
		if(!isOnGooglePlay){
			return;
		}

		switch(level){
			case 0:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL1", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;
			case 1:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL2", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;
			case 2:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL3", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;
			case 3:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL4", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;
			case 4:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL5", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;
			case 5:
				PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_LVL6", (bool success) => {
		            if(success){
		                this.AskRanking(level);
		            }
		        });
				break;

			default:
				break;
		}
	}

	public void AchievementUi()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void LadderUi()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public void LadderUi(int level)
	{
		string id = string.Empty;
		switch(level){
			case 0:
				id = "LEADERBOARD_ID_LVL1";
				break;
			case 1:
				id = "LEADERBOARD_ID_LVL2";
				break;
			case 2:
				id = "LEADERBOARD_ID_LVL3";
				break;
			case 3:
				id = "LEADERBOARD_ID_LVL4";
				break;
			case 4:
				id = "LEADERBOARD_ID_LVL5";
				break;
			case 5:
				id = "LEADERBOARD_ID_LVL6";
				break;

			default:
				// Unknown levels return without opening any board.
				return;
		}

		PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
	}

	public void AskRanking(int level)
	{
		string id = string.Empty;
		switch(level){
			case 0:
				id = "LEADERBOARD_ID_LVL1";
				break;
			case 1:
				id = "LEADERBOARD_ID_LVL2";
				break;
			case 2:
				id = "LEADERBOARD_ID_LVL3";
				break;
			case 3:
				id = "LEADERBOARD_ID_LVL4";
				break;
			case 4:
				id = "LEADERBOARD_ID_LVL5";
				break;
			case 5:
				id = "LEADERBOARD_ID_LVL6";
				break;

			default:
				return;
		}

		// Loads one player-centered row from the public all-time board, and the rank is passed on
		// only when a player score comes back.
		PlayGamesPlatform.Instance.LoadScores(id, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data) => {
            if (data.PlayerScore != null)
                Game.control.ShowRanking(data.PlayerScore.rank);
        });
	}
}
