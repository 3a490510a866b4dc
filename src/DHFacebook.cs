/*
 * Drives the game's Facebook feature. Starting from Start, it initialises the Facebook SDK, logs
 * in, fetches the player's profile, posts the saved zombies_killed count as a score, then loads
 * the app's scores into FBParameters and builds a scrollable friend leaderboard from them. Once
 * the list is built it fetches the player's app requests and marks rows: the player's own row when
 * a friend sent a dog gift (situation 2), or a friend's row when that friend asked for one
 * (situation 1). Selecting a row opens a panel whose buttons send or request a dog through an app
 * request dialog, and myfbstate records which dialog is open so dialogCompletedEvent can run the
 * matching follow-up. Per-friend cooldowns are stored as second stamps from
 * ConvertTime.convert_seconds in PlayerPrefs and EncryptedPlayerPrefs and are shown by
 * self-rescheduling Invoke countdowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public class DHFacebook : MonoBehaviour
{
	/// <summary>
	/// When set, Start tries to connect at startup, but only if the network is reachable and
	/// fb_publish was saved as 1; otherwise it shows the not-connected UI.
	/// </summary>
	public bool initOnStart;

	/// <summary>
	/// When set, NoConnection fills FBParameters with sample friends and builds the list without
	/// logging in.
	/// </summary>
	public bool sample_friends;

	/// <summary>
	/// When set, GetAppRequest loads sample notifications instead of calling the Graph API, and
	/// claimed or answered requests are not deleted on Facebook.
	/// </summary>
	public bool sample_notifications;

	private string _userId;

	private bool _canUserUseFacebookComposer;

	private bool _hasPublishPermission;

	private bool _hasPublishActions;

	/// <summary>
	/// Records which dialog is open. dialogCompletedEvent acts only on SENDLIFE and REQUESTLIFE and
	/// resets it to NONE.
	/// </summary>
	private DHFacebook.FACEBOOK_STATE myfbstate;

	/// <summary>
	/// sessionOpenedEvent and OnEventFacebookReauthorizationSucceeded set this to false before
	/// testing it, so their early return is not taken. It is set to true after a successful
	/// reauthorization and cleared on logout.
	/// </summary>
	private bool onepersession;

	public delegate void DHFacebookDelegate();

	/// <summary>
	/// Starts at -1 and is exposed read-only through bestScore.
	/// </summary>
	private int _bestScore = -1;

	private string _currentId;

	public GameObject ui_container_login;

	public tk2dTextMesh ui_login_gold_value;

	public tk2dTextMesh ui_login_dogs_value;

	public GameObject ui_container_login_gold;

	public GameObject ui_container_players;

	public GameObject ui_container_login_noconection;

	public tk2dUIScrollableArea scrollableArea;

	public Transform content_list;

	public GameObject player_template;

	public GameObject more_friends_template;

	/// <summary>
	/// players_obj, players_ids, players_pos, players_names, players_scores and
	/// players_info_scripts are parallel lists that create_ui_list_players rebuilds together. An
	/// index from players_ids.IndexOf addresses the same friend in each of them.
	/// </summary>
	public List<GameObject> players_obj;

	public List<string> players_ids;

	public List<int> players_pos;

	public List<string> players_names;

	public List<double> players_scores;

	public List<fb_player_info> players_info_scripts;

	/// <summary>
	/// Facebook id of the selected row, or empty after de_selected_player. It is also the suffix of
	/// the per-friend cooldown keys in PlayerPrefs and EncryptedPlayerPrefs.
	/// </summary>
	public string id_selected;

	/// <summary>
	/// Index of id_selected in the parallel lists. If the id is not listed it is -1, and the list
	/// lookups in selected_player then throw.
	/// </summary>
	public int id_selected_pos;

	public GameObject ui_panel;

	public GameObject fb_bg;

	public GameObject ui_gamecenter;

	public Transform ui_gamecenterposition1;

	public Transform ui_gamecenterposition2;

	public GameObject ui_panel_standard;

	public GameObject ui_panel_received_dog;

	public GameObject ui_panel_requested_dog;

	public GameObject ui_panel_newfriends;

	public tk2dTextMesh ui_requested_title;

	public tk2dTextMesh ui_received_title;

	public tk2dTextMesh ui_btn_getnewfriends_reward;

	public GameObject ui_btn_getdog;

	public tk2dTextMesh ui_panel_newfriends_reward;

	/// <summary>
	/// Number of leaderboard entries beyond the saved maxfbfriends count, set by ScoresCallback.
	/// aceptar_reward_newfriends pays for at most max_friends_rewards of them and sets it back to
	/// zero.
	/// </summary>
	private int newfriends;

	public tk2dTextMesh countertext;

	public tk2dTextMesh countertext2;

	public tk2dTextMesh countertext_request;

	public tk2dSlicedSprite btn_send_dog1;

	public tk2dSlicedSprite btn_send_dog2;

	public tk2dSlicedSprite btn_request_dog1;

	/// <summary>
	/// Seconds left on the send cooldown, read by update_counterdown_ui. counterdown works out its
	/// own value from PlayerPrefs instead.
	/// </summary>
	public long diference_inseconds;

	private int lastdog_sent_date;

	/// <summary>
	/// Gates senddog_toSelectedfriend. counterdown sets it from the selected friend's send stamp.
	/// </summary>
	public bool can_send_dogs;

	/// <summary>
	/// Gates getDogsFromRequests. It is set from last_dog_get plus GetOneDogEverySeconds.
	/// </summary>
	public bool can_get_dogs;

	/// <summary>
	/// Seconds left before the selected friend can be asked again. counterdown_request lowers it by
	/// one on each tick.
	/// </summary>
	public long diference_inseconds_request;

	/// <summary>
	/// Stamp from which requesting is allowed again: the saved request stamp plus
	/// RequestOneDogEverySeconds.
	/// </summary>
	private int lastdog_request_date;

	public bool can_request_dogs;

	/// <summary>
	/// Chooses the row layout in create_ui_list_players: VERTICAL steps each row 9 units down,
	/// HORIZONTAL steps it 50 units right.
	/// </summary>
	public DHFacebook.PLAYER_LIST ScoreListType = DHFacebook.PLAYER_LIST.VERTICAL;

	private string btn_senddog_text;

	private string btn_requestdog_text;

	/// <summary>
	/// Set once an app request fetch succeeds. selected_player ignores taps until then, so a row
	/// does not open before its situation is known.
	/// </summary>
	private bool isApprequestCompleted;

	public GameObject loading_player_obj;

	private bool getting_leaderboard_once;

	/// <summary>
	/// Ids of gift requests that listed friends sent to this player. The senders' names sit at the
	/// same index in dog_received_friendsnames, and update_notifications_ui rebuilds both lists.
	/// </summary>
	public List<string> dog_received_requestids;

	public List<string> dog_received_friendsnames;

	private bool intentado_segunda_conexion_facebook;

	/// <summary>
	/// Found after the app request fetch in the main level. selected_player fills its namesfromdogs
	/// with one message per sender when more than one dog is waiting.
	/// </summary>
	private AppExit appexit;

	public GameObject everyplayOBJ;

	/// <summary>
	/// OpenUIFB and OnLoggedIn move masterA to pointB and bannerA to pointA.
	/// </summary>
	public GameObject masterA;

	public GameObject bannerA;

	public Transform pointA;

	public Transform pointB;

	public int bestScore
	{
		get
		{
			return this._bestScore;
		}
	}

	public string currentId
	{
		get
		{
			return this._currentId;
		}
	}

	/// <summary>
	/// Logs the error when there is one; otherwise dumps the result object through
	/// Prime31.Utils.logObject.
	/// </summary>
	private void completionHandler(string error, object result)
	{
		if (error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Prime31.Utils.logObject(result);
		}
	}

	/// <summary>
	/// Hides every panel first, so only the path chosen below turns UI back on. With initOnStart it
	/// connects only when the network is reachable and fb_publish is 1, which GetMeCallBack saves
	/// after a successful profile fetch. A fresh install therefore shows the login prompt from
	/// NoConnection rather than opening a login dialog.
	/// </summary>
	private void Start()
	{
		this.ui_container_login_noconection.SetActive(false);
		this.loading_player_obj.SetActive(false);
		this.ui_container_players.SetActive(false);
		this.ui_panel_newfriends.SetActive(false);
		this.ui_panel.SetActive(false);
		if (this.initOnStart)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				if (PlayerPrefs.GetInt("fb_publish") == 1)
				{
					this.FacebookInit();
				}
				else
				{
					this.NoConnection();
				}
			}
			else
			{
				this.NoConnection();
			}
		}
		this.check_everyplay();
	}

	/// <summary>
	/// Tells OnEnabled subscribers the component became active; OnDisable reports false.
	/// </summary>
	private void OnEnable()
	{
		if (this.OnEnabled != null)
		{
			this.OnEnabled(true);
		}
	}

	private void OnDisable()
	{
		if (this.OnEnabled != null)
		{
			this.OnEnabled(false);
		}
		// Stops every pending Invoke countdown on this component, so the send, claim and request
		// timers halt while it is disabled. They start again only when their methods are called
		// again.
		base.CancelInvoke();
	}

	private void check_everyplay()
	{
	}

	private void open_everyplay()
	{
	}

	/// <summary>
	/// Clears the saved login flags and FBParameters before calling FacebookInit, so the next
	/// profile fetch treats the session as new. fbinitialgold is left alone, so the first-login
	/// reward is not paid again.
	/// </summary>
	private void Facebook_initiallogging()
	{
		PlayerPrefs.SetInt("fblogged", 0);
		PlayerPrefs.SetInt("fb_publish", 0);
		FBParameters.reset_values();
		Debug.Log("Facebook reset logout");
		this.onepersession = false;
		this.FacebookInit();
	}

	private void OpenUIFB()
	{
		this.masterA.transform.position = this.pointB.position;
		this.bannerA.transform.position = this.pointA.position;
		if (this.fb_bg)
		{
			this.fb_bg.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing when offline. Otherwise it shows the loading UI and takes one of three entries:
	/// FB.Init with FacebookSetInit as its callback on first use, OnLoggedIn when a session already
	/// exists, or FacebookSetInit to start a login.
	/// </summary>
	private void FacebookInit()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (this.ui_container_login)
			{
				this.ui_container_login.SetActive(false);
			}
			if (this.ui_gamecenter && this.ui_gamecenterposition2)
			{
				this.ui_gamecenter.transform.position = this.ui_gamecenterposition2.position;
			}
			if (this.loading_player_obj)
			{
				this.loading_player_obj.SetActive(true);
			}
			if (this.fb_bg)
			{
				this.fb_bg.SetActive(true);
			}
			if (!FB.IsInitialized)
			{
				FB.Init(new InitDelegate(this.FacebookSetInit), new HideUnityDelegate(this.OnHideUnity), null);
			}
			else if (FB.IsLoggedIn)
			{
				this.OnLoggedIn();
			}
			else
			{
				this.FacebookSetInit();
			}
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
	}

	/// <summary>
	/// Asks for email, publish_actions and user_games_activity in a single login, and LoginCallback
	/// continues the chain.
	/// </summary>
	private void FacebookSetInit()
	{
		Debug.Log("FacebookSetInit isloggedIn: " + FB.IsLoggedIn);
		if (!FB.IsLoggedIn)
		{
			FB.Login("email,publish_actions,user_games_activity", new FacebookDelegate(this.LoginCallback));
		}
		else
		{
			this.OnLoggedIn();
		}
	}

	/// <summary>
	/// A failed or cancelled login shows the not-connected UI and then logs out. facebook_logout
	/// reloads the main level, so the scene starts over.
	/// </summary>
	private void LoginCallback(FBResult result)
	{
		Debug.Log("LoginCallback isloggedIn: " + FB.IsLoggedIn);
		Debug.Log("LoginCallback isloggedIn Result: " + result.Text);
		if (FB.IsLoggedIn)
		{
			this.OnLoggedIn();
		}
		else
		{
			this.NoConnection();
			this.facebook_logout();
		}
	}

	/// <summary>
	/// Starts the profile fetch; the score post, the leaderboard and the requests all chain off
	/// GetMeCallBack. OnLogin is raised at once, before that fetch returns.
	/// </summary>
	private void OnLoggedIn()
	{
		Debug.Log("MI UserId DE FACEBOOK ES: " + FB.UserId);
		FB.API("/me?fields=id,first_name,email", HttpMethod.GET, new FacebookDelegate(this.GetMeCallBack), null);
		this.masterA.transform.position = this.pointB.position;
		this.bannerA.transform.position = this.pointA.position;
		if (this.OnLogin != null)
		{
			this.OnLogin(true);
		}
	}

	/// <summary>
	/// On error the chain stops here and the loading UI stays up. On success it stores the user id,
	/// plus the first name and email when present, in FBParameters. It then saves fb_publish so
	/// later starts connect on their own, grants the first-login reward, and posts the score.
	/// UpdateScore continues from there.
	/// </summary>
	private void GetMeCallBack(FBResult result)
	{
		Debug.Log("APICallback");
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
		}
		else
		{
			FBParameters.userId = FB.UserId;
			DHFacebook.profile = DataUtil.DeserializeJSONProfile(result.Text);
			DHFacebook.email = DataUtil.DeserializeJSONEmail(result.Text);
			if (DHFacebook.profile.ContainsKey("first_name"))
			{
				Debug.Log("MI NOMBRE DE FACEBOOK ES: " + DHFacebook.profile["first_name"]);
				FBParameters.userName = DHFacebook.profile["first_name"];
			}
			else
			{
				Debug.Log("NO FIRST NAME?? WTF?");
			}
			if (DHFacebook.email.ContainsKey("email"))
			{
				Debug.Log("MI EMAIL DE FACEBOOK ES: " + DHFacebook.email["email"]);
				FBParameters.email = DHFacebook.email["email"];
			}
			else
			{
				Debug.Log("NO EMAIL PROVIDED");
			}
			PlayerPrefs.SetInt("fb_publish", 1);
			this.check_premio_primerlogin();
			// The posted score is the local zombies_killed count, 0 when none is saved, sent as a
			// string in the score parameter.
			int zombies_killed = SaveLoadData.loadInt("zombies_killed", 0);
			Debug.Log("UpdateScore Send " + zombies_killed);
			Dictionary<string, string> hashtable = new Dictionary<string, string>
			{
				{
					"score",
					zombies_killed.ToString()
				}
			};
			FB.API("/me/scores", HttpMethod.POST, new FacebookDelegate(this.UpdateScore), hashtable);
		}
	}

	/// <summary>
	/// Reports only device reachability, not whether Facebook answers.
	/// </summary>
	public bool HasConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// True once the first-login reward flag fbinitialgold has been saved as 1.
	/// </summary>
	public bool HasEverLoggedInFB()
	{
		int gold_initial = SaveLoadData.loadInt("fbinitialgold", 0);
		return gold_initial == 1;
	}

	/// <summary>
	/// True when the last leaderboard had more entries than the saved maxfbfriends, which defaults
	/// to 1. The player's own entry counts, so one friend plus the player gives 2 &gt; 1.
	/// </summary>
	public bool HasRewards()
	{
		int max_fb_friends = SaveLoadData.loadInt("maxfbfriends", 1);
		return FBParameters.leaderboardTotal > max_fb_friends;
	}

	/// <summary>
	/// Grants the first-login reward once per save: fbinitialgold goes from 0 to 1 before any gold
	/// or dogs are added. It adds gold_for_login_facebook coins through the scene's goldcontrol and
	/// dogs_for_login_facebook to dogs_received. It then refreshes every ui_consumibles so the
	/// counters show the new totals.
	/// </summary>
	private void check_premio_primerlogin()
	{
		if (FB.IsLoggedIn)
		{
			PlayerPrefs.SetInt("fblogged", 1);
			int gold_initial = SaveLoadData.loadInt("fbinitialgold", 0);
			if (gold_initial == 0)
			{
				SaveLoadData.saveInt("fbinitialgold", 1, false);
				goldcontrol gold_control = UnityEngine.Object.FindObjectOfType<goldcontrol>();
				gold_control.sumacoins(DeadHunter.gold_for_login_facebook, false);
				int dogs_received = SaveLoadData.loadInt("dogs_received", 0);
				dogs_received += DeadHunter.dogs_for_login_facebook;
				SaveLoadData.saveInt("dogs_received", dogs_received, false);
				this.can_send_dogs = true;
				this.can_request_dogs = true;
				ui_consumibles[] consumibles = UnityEngine.Object.FindObjectsOfType<ui_consumibles>();
				for (int i = 0; i < consumibles.Length; i++)
				{
					ui_consumibles consumible = consumibles[i];
					consumible.update_values();
				}
			}
		}
	}

	/// <summary>
	/// A failed score post is only logged. The leaderboard fetch still runs whenever the session is
	/// logged in, so scores from earlier posts are shown.
	/// </summary>
	private void UpdateScore(FBResult result)
	{
		Debug.Log("UpdateScore Result" + result.Text);
		if (result.Error != null)
		{
			Debug.LogWarning("UpdateScore ERROR:" + result.Error);
		}
		if (FB.IsInitialized && FB.IsLoggedIn)
		{
			FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, new FacebookDelegate(this.ScoresCallback), null);
		}
		else
		{
			this.NoConnection();
		}
	}

	/// <summary>
	/// Rebuilds the FBParameters name, score and id lists as parallel lists in response order, and
	/// sets leaderboardTotal to the entry count. An empty response only hides the loader and keeps
	/// the previous lists. The UI part runs only in the main level.
	/// </summary>
	private void ScoresCallback(FBResult result)
	{
		int zombies_killed = SaveLoadData.loadInt("zombies_killed", 0);
		Debug.Log("ScoresCallback");
		Debug.Log(result.Text);
		if (result.Error != null)
		{
			Debug.LogError("ScoresCallback ERROR:" + result.Error);
		}
		else
		{
			DHFacebook.scores = new List<object>();
			List<object> score_list = DataUtil.DeserializeScores(result.Text);
			Debug.Log("ScoresCallback scorelist count:" + score_list.Count);
			if (score_list.Count == 0)
			{
				if (this.loading_player_obj)
				{
					this.loading_player_obj.SetActive(false);
				}
				return;
			}
			FBParameters.userListNames = new List<string>();
			FBParameters.userListScores = new List<double>();
			FBParameters.userListIDs = new List<string>();
			FBParameters.leaderboardTotal = score_list.Count;
			FBParameters.leaderboardCount = 0;
			foreach (object score_obj in score_list)
			{
				// Each entry must hold a user object with id and name, plus a score. A missing key
				// or a different type throws and ends the callback.
				IDictionary<string, object> entry = (IDictionary<string, object>)score_obj;
				IDictionary<string, object> user = (IDictionary<string, object>)entry["user"];
				string user_id = (string)user["id"];
				string user_name = (string)user["name"];
				int score = this.getScoreFromEntry(entry);
				Debug.Log(string.Concat(new object[]
				{
					"Facebook Friend:",
					user_name,
					"  score:",
					score
				}));
				FBParameters.userListNames.Add(user_name);
				FBParameters.userListScores.Add((double)score);
				FBParameters.userListIDs.Add(user_id);
				DHFacebook.scores.Add(entry);
			}
			if (this.ui_container_login && this.ui_container_login != null)
			{
				this.ui_container_login.SetActive(false);
			}
			if (this.ui_container_login_noconection && this.ui_container_login_noconection != null)
			{
				this.ui_container_login_noconection.SetActive(false);
			}
			if (Application.loadedLevelName == "main")
			{
				int max_fb_friends = SaveLoadData.loadInt("maxfbfriends", 1);
				if (FBParameters.userListScores.Count > max_fb_friends)
				{
					// Example: maxfbfriends 3 and 5 entries give newfriends 2, and the panel shows
					// money_for_each_fb_friend times 2. The amount shown here is not capped; the
					// payout in aceptar_reward_newfriends is.
					this.newfriends = FBParameters.userListScores.Count - max_fb_friends;
					if (this.fb_bg)
					{
						this.fb_bg.SetActive(false);
					}
					this.ui_panel_newfriends.SetActive(true);
					this.ui_panel_newfriends_reward.text = "+" + DeadHunter.money_for_each_fb_friend * this.newfriends;
					this.ui_panel_newfriends_reward.Commit();
					if (this.ui_gamecenter && this.ui_gamecenterposition1)
					{
						this.ui_gamecenter.transform.position = this.ui_gamecenterposition1.position;
					}
					if (this.OnNewReward != null)
					{
						this.OnNewReward();
					}
				}
				else
				{
					// No new friends: the button label shows the per-friend amount and the list is
					// built right away, which also starts the app request fetch.
					this.ui_btn_getnewfriends_reward.text = "+" + DeadHunter.money_for_each_fb_friend;
					this.ui_btn_getnewfriends_reward.Commit();
					this.ui_panel_newfriends.SetActive(false);
					this.ui_container_players.SetActive(true);
					if (this.ui_gamecenter && this.ui_gamecenterposition2)
					{
						this.ui_gamecenter.transform.position = this.ui_gamecenterposition2.position;
					}
					this.create_ui_list_players();
				}
				if (this.loading_player_obj)
				{
					this.loading_player_obj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Convert.ToInt32 accepts whichever numeric type the JSON parser returns. A score outside int
	/// range throws OverflowException.
	/// </summary>
	private int getScoreFromEntry(object entry_obj)
	{
		IDictionary<string, object> entry = (IDictionary<string, object>)entry_obj;
		return Convert.ToInt32(entry["score"]);
	}

	private void Update()
	{
	}

	/// <summary>
	/// With fb_publish 1 the player has connected before, so only the no-connection notice is
	/// shown. Otherwise it shows the login prompt, hides the loader and background, and offers the
	/// one-time gold and dog reward until fbinitialgold is 1. With sample_friends it then swaps the
	/// prompt for a list built from sample data.
	/// </summary>
	private void NoConnection()
	{
		if (PlayerPrefs.GetInt("fb_publish") == 1)
		{
			if (this.ui_container_login_noconection)
			{
				this.ui_container_login_noconection.SetActive(true);
			}
		}
		else
		{
			if (this.ui_container_login)
			{
				this.ui_container_login.SetActive(true);
			}
			if (this.ui_gamecenter && this.ui_gamecenterposition1)
			{
				this.ui_gamecenter.transform.position = this.ui_gamecenterposition1.position;
			}
			if (this.loading_player_obj)
			{
				this.loading_player_obj.SetActive(false);
			}
			if (this.fb_bg)
			{
				this.fb_bg.SetActive(false);
			}
			int gold_initial = SaveLoadData.loadInt("fbinitialgold", 0);
			if (gold_initial == 1)
			{
				if (this.ui_container_login_gold)
				{
					this.ui_container_login_gold.SetActive(false);
				}
			}
			else
			{
				this.ui_login_gold_value.text = "+" + DeadHunter.gold_for_login_facebook;
				this.ui_login_gold_value.Commit();
				this.ui_login_dogs_value.text = "+" + DeadHunter.dogs_for_login_facebook;
				this.ui_login_dogs_value.Commit();
				this.ui_container_login_gold.SetActive(true);
			}
			if (this.sample_friends)
			{
				FBParameters.sample_friends();
				this.ui_container_login.SetActive(false);
				this.create_ui_list_players();
				this.ui_container_players.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Treats the session as having publish rights and hands off to
	/// OnEventFacebookReauthorizationSucceeded.
	/// </summary>
	private void sessionOpenedEvent()
	{
		this.onepersession = false;
		if (this.onepersession)
		{
			return;
		}
		if (this.ui_container_login)
		{
			this.ui_container_login.SetActive(false);
		}
		this._hasPublishPermission = true;
		this._hasPublishActions = true;
		Debug.Log(string.Concat(new object[]
		{
			"OnEventFacebookLogin  _hasPublishPermission: ",
			this._hasPublishPermission,
			"     _hasPublishActions: ",
			this._hasPublishActions
		}));
		if (!this._hasPublishActions)
		{
			string[] permissions = new string[]
			{
				"publish_actions",
				"publish_stream"
			};
		}
		else
		{
			this.OnEventFacebookReauthorizationSucceeded();
		}
	}

	/// <summary>
	/// Saves fb_publish as 1 and, when fblogged was 0, saves it as 1 and grants the same one-time
	/// reward as check_premio_primerlogin. Both methods check the same fbinitialgold flag, so
	/// whichever runs first pays and the other does not. With fblogged set it hides the login
	/// prompt and sets onepersession.
	/// </summary>
	private void OnEventFacebookReauthorizationSucceeded()
	{
		this.onepersession = false;
		if (this.onepersession)
		{
			return;
		}
		bool session_valid = true;
		if (!session_valid)
		{
			Debug.Log("OnEventFacebookReauthorizationSucceeded SESION NO VALIDA");
			return;
		}
		this._hasPublishPermission = true;
		this._hasPublishActions = true;
		bool has_user_games_activity = true;
		Debug.Log(string.Concat(new object[]
		{
			"OnEventFacebookReauthorizationSucceeded  _hasUserGamesActivity: ",
			has_user_games_activity,
			"     _hasPublishActions: ",
			this._hasPublishActions
		}));
		if (this._hasPublishActions)
		{
			PlayerPrefs.SetInt("fb_publish", 1);
		}
		if (has_user_games_activity)
		{
			PlayerPrefs.SetInt("fb_publish", 1);
		}
		int fblogged = PlayerPrefs.GetInt("fblogged");
		if (fblogged == 0 && has_user_games_activity)
		{
			PlayerPrefs.SetInt("fblogged", 1);
			fblogged = 1;
			int gold_initial = SaveLoadData.loadInt("fbinitialgold", 0);
			if (gold_initial == 0)
			{
				SaveLoadData.saveInt("fbinitialgold", 1, false);
				goldcontrol gold_control = UnityEngine.Object.FindObjectOfType<goldcontrol>();
				gold_control.sumacoins(DeadHunter.gold_for_login_facebook, false);
				int dogs_received = SaveLoadData.loadInt("dogs_received", 0);
				dogs_received += DeadHunter.dogs_for_login_facebook;
				SaveLoadData.saveInt("dogs_received", dogs_received, false);
				this.can_send_dogs = true;
				this.can_request_dogs = true;
				ui_consumibles[] consumibles = UnityEngine.Object.FindObjectsOfType<ui_consumibles>();
				for (int i = 0; i < consumibles.Length; i++)
				{
					ui_consumibles consumible = consumibles[i];
					consumible.update_values();
				}
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			"OnEventFacebookReauthorizationSucceeded: fblogin:",
			fblogged,
			"    _hasPublishActions:",
			this._hasPublishActions
		}));
		if (fblogged == 0 || !has_user_games_activity)
		{
			this.NoConnection();
		}
		else
		{
			Debug.Log("OnEventFacebookReauthorizationSucceeded: Facebook reautorizacion con exito");
			if (this.ui_container_login)
			{
				this.ui_container_login.SetActive(false);
			}
			if (!this.onepersession)
			{
				this.onepersession = true;
			}
		}
	}

	/// <summary>
	/// Still saves fb_publish and fblogged as 1, because both permission flags are set to true
	/// before they are tested.
	/// </summary>
	private void OnEventFacebookReauthorizationFailed()
	{
		this._hasPublishPermission = true;
		this._hasPublishActions = true;
		Debug.Log(string.Concat(new object[]
		{
			"OnEventFacebookReauthorizationFailed  _hasPublishPermission: ",
			this._hasPublishPermission,
			"     _hasPublishActions: ",
			this._hasPublishActions
		}));
		if (this._hasPublishActions)
		{
			PlayerPrefs.SetInt("fb_publish", 1);
		}
		int fblogged = PlayerPrefs.GetInt("fblogged");
		if (fblogged == 0 && this._hasPublishActions)
		{
			PlayerPrefs.SetInt("fblogged", 1);
			fblogged = 1;
		}
		if (!this._hasPublishPermission && !this._hasPublishActions && !this.intentado_segunda_conexion_facebook)
		{
			Debug.Log("Facebook SEGUNDO INTENTO!!");
		}
	}

	private void OnEventFacebookGraphRequestSucceeded(object obj)
	{
		Debug.Log("OnEventFacebookGraphRequestSucceeded");
	}

	private void dialogCompletedEvent(FBResult result)
	{
		// The state is cleared before the follow-up runs, so a second callback for the same dialog
		// does nothing. A failed or cancelled dialog only clears the state.
		if (result == null || result.Error != null || string.IsNullOrEmpty(result.Text) || result.Text.Contains("cancelled") || !result.Text.Contains("request"))
		{
			// Only a non-empty response that contains the text request counts as a completed
			// dialog; anything else is treated like a cancel.
			this.myfbstate = DHFacebook.FACEBOOK_STATE.NONE;
			return;
		}
		// SENDLIFE and REQUESTLIFE are checked in turn. Each branch sets NONE first, so at most
		// one follow-up runs per callback.
		if (this.myfbstate == DHFacebook.FACEBOOK_STATE.SENDLIFE)
		{
			this.myfbstate = DHFacebook.FACEBOOK_STATE.NONE;
			this.sendDogFromRequests();
		}
		if (this.myfbstate == DHFacebook.FACEBOOK_STATE.REQUESTLIFE)
		{
			this.myfbstate = DHFacebook.FACEBOOK_STATE.NONE;
			this.reset_request_dogs();
		}
	}

	private void alertButtonClicked(string button_text)
	{
		Debug.Log("alert button clicked: " + button_text);
	}

	/// <summary>
	/// Pays only when a moneycontrol exists in the scene; otherwise nothing changes and the panel
	/// stays open. maxfbfriends only rises, to the current count, so a friend who leaves and comes
	/// back is not paid twice. Example: newfriends 7 with max_friends_rewards 5 pays 5 times
	/// money_for_each_fb_friend.
	/// </summary>
	private void aceptar_reward_newfriends()
	{
		moneycontrol money_control = UnityEngine.Object.FindObjectOfType<moneycontrol>();
		if (money_control)
		{
			int max_fb_friends = SaveLoadData.loadInt("maxfbfriends", 1);
			int new_max_fb_friends = Mathf.Max(max_fb_friends, FBParameters.userListScores.Count);
			SaveLoadData.saveInt("maxfbfriends", new_max_fb_friends, false);
			int rewarded_friends = Mathf.Min(DeadHunter.max_friends_rewards, this.newfriends);
			money_control.sumacoins(rewarded_friends * DeadHunter.money_for_each_fb_friend, false);
			this.newfriends = 0;
			this.ui_panel_newfriends.SetActive(false);
			this.ui_btn_getnewfriends_reward.text = "+" + DeadHunter.money_for_each_fb_friend;
			this.ui_btn_getnewfriends_reward.Commit();
			this.ui_container_players.SetActive(true);
			this.fb_bg.SetActive(true);
			if (this.ui_gamecenter && this.ui_gamecenterposition2)
			{
				this.ui_gamecenter.transform.position = this.ui_gamecenterposition2.position;
			}
			this.create_ui_list_players();
			if (this.OnRewardClaimed != null)
			{
				this.OnRewardClaimed();
			}
		}
		Debug.Log("aceptar reward new friends final");
	}

	/// <summary>
	/// Ignored until the first app request fetch succeeds. It finds the row index, refreshes the
	/// friend's request cooldown and clears the other rows, then reparents ui_panel onto the row.
	/// The player's own row opens the panel only when it holds a received dog. Situation 0 shows
	/// the send controls, 1 a request from that friend, and 2 the claim for a received dog.
	/// </summary>
	public void selected_player(string idselected)
	{
		if (!this.isApprequestCompleted)
		{
			return;
		}
		this.id_selected = idselected;
		this.id_selected_pos = this.players_ids.IndexOf(idselected);
		this.check_player_request_dogs();
		foreach (fb_player_info player_info in this.players_info_scripts)
		{
			// Rows other than the selected one are cleared; the selected row's isselected is not
			// changed here.
			if (player_info.ui_id_string != this.id_selected)
			{
				player_info.isselected = false;
			}
			player_info.update_info();
		}
		if (this.id_selected == FBParameters.userId && this.players_info_scripts[this.id_selected_pos].situation != 2)
		{
			this.ui_panel.SetActive(false);
			return;
		}
		this.ui_panel.SetActive(true);
		// The z is saved first so the panel keeps its own depth after taking the row's x and y.
		float z = this.ui_panel.transform.position.z;
		this.ui_panel.transform.parent = this.players_obj[this.id_selected_pos].transform;
		this.ui_panel.transform.position = this.players_obj[this.id_selected_pos].transform.position;
		this.ui_panel.transform.position = new Vector3(this.players_obj[this.id_selected_pos].transform.position.x, this.players_obj[this.id_selected_pos].transform.position.y, z);
		switch (this.players_info_scripts[this.id_selected_pos].situation)
		{
		case 0:
			this.ui_panel_standard.SetActive(true);
			this.ui_panel_received_dog.SetActive(false);
			this.ui_panel_requested_dog.SetActive(false);
			this.counterdown();
			break;
		case 1:
			this.ui_panel_standard.SetActive(false);
			this.ui_panel_received_dog.SetActive(false);
			this.ui_panel_requested_dog.SetActive(true);
			this.ui_requested_title.text = this.players_names[this.id_selected_pos] + " " + LoadLanguage.gettext("wants a dog");
			this.ui_requested_title.Commit();
			break;
		case 2:
		{
			this.ui_panel_standard.SetActive(false);
			this.ui_panel_received_dog.SetActive(true);
			this.ui_panel_requested_dog.SetActive(false);
			// The claim countdown runs for one or more waiting dogs. The list of sender messages
			// for appexit is rebuilt only when more than one is waiting.
			int count = this.dog_received_requestids.Count;
			if (count >= 1)
			{
				this.counterdown_getdogs();
				if (count > 1)
				{
					if (this.appexit)
					{
						this.appexit.namesfromdogs = new List<string>();
					}
					foreach (string friend_name in this.dog_received_friendsnames)
					{
						string dog_message = friend_name + " " + LoadLanguage.gettext("send you a dog") + "!";
						if (this.appexit)
						{
							this.appexit.namesfromdogs.Add(dog_message);
						}
					}
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Time left to claim is last_dog_get plus GetOneDogEverySeconds minus now. While that is
	/// positive the get button is hidden and the method calls itself again after one second; the
	/// CancelInvoke first keeps only one tick pending. Example: 3725 seconds left shows 1:02:05.
	/// </summary>
	private void counterdown_getdogs()
	{
		base.CancelInvoke("counterdown_getdogs");
		int next_get_time = PlayerPrefs.GetInt("last_dog_get", 0) + DeadHunter.GetOneDogEverySeconds;
		int seconds_left = next_get_time - (int)ConvertTime.convert_seconds(DateTime.Now);
		int hours = seconds_left / 3600;
		int minutes = seconds_left % 3600 / 60;
		int seconds = seconds_left % 3600 % 60;
		// Seconds and minutes are padded to two digits; hours are not. Negative values are never
		// shown here, because that branch shows the claim text instead.
		string seconds_text = (seconds <= 9) ? ("0" + seconds) : (string.Empty + seconds);
		minutes = ((minutes <= 0) ? 0 : minutes);
		string minutes_text = (minutes <= 9) ? ("0" + minutes) : (string.Empty + minutes);
		if (seconds_left > 0)
		{
			this.can_get_dogs = false;
			this.ui_btn_getdog.SetActive(false);
			base.Invoke("counterdown_getdogs", 1f);
		}
		else
		{
			this.can_get_dogs = true;
			this.ui_btn_getdog.SetActive(true);
		}
		if (this.can_get_dogs)
		{
			// With no sender names the title keeps its previous text.
			if (this.dog_received_friendsnames.Count > 0)
			{
				this.ui_received_title.text = this.dog_received_friendsnames[0] + " " + LoadLanguage.gettext("send you a dog") + "!" + LoadLanguage.gettext("Get Now!");
			}
		}
		else
		{
			this.ui_received_title.text = string.Concat(new object[]
			{
				LoadLanguage.gettext("wait"),
				" ",
				hours,
				":",
				minutes_text,
				":",
				seconds_text,
				" ",
				LoadLanguage.gettext("to receive a dog")
			});
		}
		this.ui_received_title.Commit();
	}

	/// <summary>
	/// Same test as counterdown_getdogs, without touching the UI or rescheduling.
	/// </summary>
	private void check_can_get_dog()
	{
		int next_get_time = PlayerPrefs.GetInt("last_dog_get", 0) + DeadHunter.GetOneDogEverySeconds;
		int seconds_left = next_get_time - (int)ConvertTime.convert_seconds(DateTime.Now);
		if (seconds_left > 0)
		{
			this.can_get_dogs = false;
		}
		else
		{
			this.can_get_dogs = true;
		}
	}

	/// <summary>
	/// Detaching ui_panel from its row keeps it from being destroyed along with the row when
	/// create_ui_list_players rebuilds the list.
	/// </summary>
	public void de_selected_player()
	{
		this.id_selected = string.Empty;
		this.id_selected_pos = 0;
		foreach (fb_player_info player_info in this.players_info_scripts)
		{
			player_info.isselected = false;
			player_info.update_info();
		}
		this.ui_panel.transform.parent = null;
		this.ui_panel.SetActive(false);
	}

	/// <summary>
	/// Destroys the old rows and rebuilds every parallel list from FBParameters, one row per score
	/// entry cloned from the template. The scroll length is count*11+25 for vertical rows or
	/// count*55 for horizontal ones. Example: 4 vertical rows put the last one 27 units below the
	/// template and set the length to 69. Every row starts at situation 0 until GetAppRequest,
	/// called at the end, sets the real states.
	/// </summary>
	private void create_ui_list_players()
	{
		if (this.players_obj.Count > 0)
		{
			foreach (GameObject player_obj in this.players_obj)
			{
				UnityEngine.Object.Destroy(player_obj);
			}
		}
		// The template is hidden before cloning so it stays out of the list; each clone is
		// activated on its own.
		this.player_template.SetActive(false);
		this.players_obj = new List<GameObject>();
		this.players_ids = new List<string>();
		this.players_names = new List<string>();
		this.players_pos = new List<int>();
		this.players_scores = new List<double>();
		this.players_info_scripts = new List<fb_player_info>();
		for (int i = 0; i < FBParameters.userListScores.Count; i++)
		{
			GameObject row = null;
			if (this.ScoreListType == DHFacebook.PLAYER_LIST.VERTICAL)
			{
				row = (UnityEngine.Object.Instantiate(this.player_template, this.player_template.transform.position - new Vector3(0f, (float)(9 * i), 0f), Quaternion.identity) as GameObject);
			}
			else
			{
				row = (UnityEngine.Object.Instantiate(this.player_template, this.player_template.transform.position + new Vector3((float)(50 * i), 0f), Quaternion.identity) as GameObject);
			}
			this.players_obj.Add(row);
			row.name = "player" + i;
			row.SetActive(true);
			row.transform.parent = this.content_list;
			fb_player_info row_info = row.GetComponent<fb_player_info>();
			row_info.myfacebook = this;
			this.players_info_scripts.Add(row_info);
			this.players_pos.Add(i);
			// The rank shown is 1-based list order, so it follows the order of the scores
			// response.
			row_info.ui_pos_string = i + 1 + string.Empty;
			this.players_names.Add(FBParameters.userListNames[i]);
			row_info.ui_name_string = FBParameters.userListNames[i];
			this.players_ids.Add(FBParameters.userListIDs[i]);
			row_info.ui_id_string = FBParameters.userListIDs[i];
			this.players_scores.Add(FBParameters.userListScores[i]);
			row_info.ui_score_string = FBParameters.userListScores[i] + string.Empty;
			row_info.situation = 0;
			row_info.update_info();
		}
		if (this.ScoreListType == DHFacebook.PLAYER_LIST.VERTICAL)
		{
			this.scrollableArea.ContentLength = (float)(this.players_ids.Count * 11 + 25);
		}
		else
		{
			this.scrollableArea.ContentLength = (float)(this.players_ids.Count * 55);
		}
		this.counterdown();
		this.GetAppRequest();
	}

	/// <summary>
	/// Send cooldown for the selected friend: the stamp under last_dog_send_to plus the id, plus
	/// OneDogEverySeconds, minus now. While that is positive it turns sending off, shows a wait
	/// label with sprite 37 on both buttons and ticks every second. Otherwise both buttons get
	/// sprite 12 and the send label. A friend with no stamp reads 0, so sending is ready. Any
	/// exception is logged and the labels are left as they were.
	/// </summary>
	private void counterdown()
	{
		try
		{
			base.CancelInvoke("counterdown");
			int next_send_time = PlayerPrefs.GetInt("last_dog_send_to" + this.id_selected, 0) + DeadHunter.OneDogEverySeconds;
			int seconds_left = next_send_time - (int)ConvertTime.convert_seconds(DateTime.Now);
			Debug.Log(string.Concat(new object[]
			{
				"id_selected:",
				this.id_selected,
				"    nexttimesenddog:",
				next_send_time,
				"    timetonextsend:",
				seconds_left
			}));
			if (seconds_left > 0)
			{
				int hours = seconds_left / 3600;
				int minutes = seconds_left % 3600 / 60;
				int seconds = seconds_left % 3600 % 60;
				string seconds_text = (seconds <= 9) ? ("0" + seconds) : (string.Empty + seconds);
				minutes = ((minutes <= 0) ? 0 : minutes);
				string minutes_text = (minutes <= 9) ? ("0" + minutes) : (string.Empty + minutes);
				this.can_send_dogs = false;
				base.Invoke("counterdown", 1f);
				this.btn_senddog_text = string.Concat(new object[]
				{
					LoadLanguage.gettext("wait"),
					" ",
					hours,
					":",
					minutes_text,
					":",
					seconds_text,
					" ",
					LoadLanguage.gettext("for send dog to friend")
				});
				this.can_send_dogs = false;
				this.btn_send_dog1.spriteId = 37;
				this.btn_send_dog2.spriteId = 37;
			}
			else
			{
				this.can_send_dogs = true;
				this.btn_senddog_text = LoadLanguage.gettext("send dog");
				this.btn_send_dog1.spriteId = 12;
				this.btn_send_dog2.spriteId = 12;
			}
			this.countertext.text = this.btn_senddog_text;
			this.countertext.Commit();
			this.countertext2.text = this.btn_senddog_text;
			this.countertext2.Commit();
		}
		catch (Exception)
		{
			Debug.Log("Error en Counterdown");
		}
	}

	/// <summary>
	/// Loads the request stamp for the selected friend. A friend with no stamp is seeded with now
	/// minus RequestOneDogEverySeconds, so the difference comes out negative and requesting is
	/// allowed at once. On later loads that stored stamp plus the interval equals the seeding time,
	/// so requesting stays allowed.
	/// </summary>
	private void check_player_request_dogs()
	{
		bool has_request_date = EncryptedPlayerPrefs.HasKey("last_dog_date_request" + this.id_selected);
		if (has_request_date)
		{
			this.lastdog_request_date = EncryptedPlayerPrefs.GetInt("last_dog_date_request" + this.id_selected) + DeadHunter.RequestOneDogEverySeconds;
		}
		else
		{
			int past_request_date = (int)ConvertTime.convert_seconds(DateTime.Now) - DeadHunter.RequestOneDogEverySeconds;
			EncryptedPlayerPrefs.SetInt("last_dog_date_request" + this.id_selected, past_request_date);
			this.lastdog_request_date = past_request_date;
			this.can_request_dogs = true;
		}
		long now = ConvertTime.convert_seconds(DateTime.Now);
		this.diference_inseconds_request = (long)this.lastdog_request_date - now;
		base.CancelInvoke("counterdown_request");
		this.counterdown_request();
	}

	/// <summary>
	/// Runs after a request dialog succeeds: it stamps now for the selected friend and starts a
	/// full-length countdown.
	/// </summary>
	private void reset_request_dogs()
	{
		EncryptedPlayerPrefs.SetInt("last_dog_date_request" + this.id_selected, (int)ConvertTime.convert_seconds(DateTime.Now));
		this.can_request_dogs = false;
		this.diference_inseconds_request = (long)DeadHunter.RequestOneDogEverySeconds;
		base.CancelInvoke("counterdown_request");
		this.counterdown_request();
	}

	/// <summary>
	/// Subtracts one second before formatting, so 90 seconds left shows 0:01:29. It calls itself
	/// again only while the value is positive, and the wait text is built only in that branch. At
	/// zero, update_counterdown_ui_request swaps in the request label.
	/// </summary>
	private void counterdown_request()
	{
		this.diference_inseconds_request -= 1L;
		int hours = (int)this.diference_inseconds_request / 3600;
		int minutes = (int)this.diference_inseconds_request % 3600 / 60;
		int seconds = (int)this.diference_inseconds_request % 3600 % 60;
		string seconds_text = (seconds <= 9) ? ("0" + seconds) : (string.Empty + seconds);
		minutes = ((minutes <= 0) ? 0 : minutes);
		string minutes_text = (minutes <= 9) ? ("0" + minutes) : (string.Empty + minutes);
		if (this.diference_inseconds_request > 0L)
		{
			this.can_request_dogs = false;
			base.Invoke("counterdown_request", 1f);
			this.btn_requestdog_text = string.Concat(new object[]
			{
				LoadLanguage.gettext("wait"),
				" ",
				hours,
				":",
				minutes_text,
				":",
				seconds_text,
				" ",
				LoadLanguage.gettext("for request dog to friend")
			});
		}
		this.update_counterdown_ui_request();
	}

	/// <summary>
	/// Same button update that counterdown does, but driven by diference_inseconds.
	/// </summary>
	private void update_counterdown_ui()
	{
		if (this.diference_inseconds <= 0L)
		{
			this.can_send_dogs = true;
			this.btn_senddog_text = LoadLanguage.gettext("send dog");
			this.btn_send_dog1.spriteId = 12;
			this.btn_send_dog2.spriteId = 12;
		}
		else
		{
			this.can_send_dogs = false;
			this.btn_send_dog1.spriteId = 37;
			this.btn_send_dog2.spriteId = 37;
		}
		this.countertext.text = this.btn_senddog_text;
		this.countertext.Commit();
		this.countertext2.text = this.btn_senddog_text;
		this.countertext2.Commit();
	}

	/// <summary>
	/// Sprite 12 goes with the ready state and 37 with waiting, as on the send buttons.
	/// </summary>
	private void update_counterdown_ui_request()
	{
		if (this.diference_inseconds_request <= 0L)
		{
			this.can_request_dogs = true;
			this.btn_requestdog_text = LoadLanguage.gettext("REQUEST DOG");
			this.btn_request_dog1.spriteId = 12;
			this.btn_request_dog1.spriteId = 12;
		}
		else
		{
			this.can_request_dogs = false;
			this.btn_request_dog1.spriteId = 37;
			this.btn_request_dog1.spriteId = 37;
		}
		this.countertext_request.text = this.btn_requestdog_text;
		this.countertext_request.Commit();
	}

	/// <summary>
	/// Runs only when fblogged is 1. It opens an invite dialog for up to 50 recipients, passing the
	/// message, data and title from the dictionary.
	/// </summary>
	private void invitefriends()
	{
		bool can_invite = true;
		if (PlayerPrefs.GetInt("fblogged") == 1)
		{
			if (can_invite)
			{
				this.myfbstate = DHFacebook.FACEBOOK_STATE.INVITEFRIENDS;
				Dictionary<string, string> hashtable = new Dictionary<string, string>
				{
					{
						"title",
						LoadLanguage.gettext("Play Z Hunter!")
					},
					{
						"data",
						"install"
					},
					{
						"filters",
						"[\"all\",\"app_users\",\"app_non_users\"]"
					},
					{
						"message",
						LoadLanguage.gettext("Play Z Hunter!")
					}
				};
				FB.AppRequest(hashtable["message"], null, null, null, new int?(50), hashtable["data"], hashtable["title"], new FacebookDelegate(this.inviteFriendsCompletedEvent));
			}
		}
	}

	/// <summary>
	/// Clears myfbstate whatever the result; invites grant nothing.
	/// </summary>
	private void inviteFriendsCompletedEvent(FBResult result)
	{
		Debug.Log("[FB] jarl!");
		Debug.Log(result.Error);
		Debug.Log(result.Text);
		this.myfbstate = DHFacebook.FACEBOOK_STATE.NONE;
	}

	private void inviteFriendsEvent(FBResult result)
	{
		Debug.Log("[FB] jander!");
		Debug.Log(result.Error);
		Debug.Log(result.Text);
	}

	/// <summary>
	/// Invites one friend by id when fblogged is 1. Otherwise it starts the Facebook connection, so
	/// a tap while logged out leads to login.
	/// </summary>
	public void invitetoafriend(string idfriend)
	{
		bool can_invite = true;
		if (PlayerPrefs.GetInt("fblogged") == 1 && can_invite)
		{
			this.myfbstate = DHFacebook.FACEBOOK_STATE.INVITEFRIENDS;
			Dictionary<string, string> request_params = new Dictionary<string, string>
			{
				{
					"app_id",
					FBParameters.fbAppID
				},
				{
					"title",
					LoadLanguage.gettext("Play Z Hunter!")
				},
				{
					"filters",
					"app_non_users"
				},
				{
					"data",
					"install"
				},
				{
					"message",
					LoadLanguage.gettext("Play Z Hunter!")
				},
				{
					"to",
					idfriend
				}
			};
			FB.AppRequest(request_params["message"], new string[] { idfriend }, null, null, new int?(1), request_params["data"], request_params["title"], new FacebookDelegate(this.inviteFriendsCompletedEvent));
		}
		else
		{
			this.FacebookInit();
		}
	}

	/// <summary>
	/// Checks the request cooldown, hides the panel and opens a one-recipient dialog whose data is
	/// requestgift_keyword. update_notifications_ui reads that data back to mark the row on the
	/// friend's side. On success dialogCompletedEvent calls reset_request_dogs.
	/// </summary>
	public void requestdog()
	{
		if (!this.can_request_dogs)
		{
			return;
		}
		this.ui_panel.SetActive(false);
		this.myfbstate = DHFacebook.FACEBOOK_STATE.REQUESTLIFE;
		string title = LoadLanguage.gettext("Dog for Z Hunter");
		string message = FBParameters.userName + " " + LoadLanguage.gettext("wants a Dog");
		Dictionary<string, string> request_params = new Dictionary<string, string>
		{
			{
				"title",
				title
			},
			{
				"message",
				message
			},
			{
				"data",
				FBParameters.requestgift_keyword
			},
			{
				"to",
				this.id_selected
			},
			{
				"description",
				LoadLanguage.gettext("Send Me a Dog!")
			},
			{
				"link",
				"http://google.es"
			}
		};
		string[] to = new string[]
		{
			this.id_selected
		};
		FB.AppRequest(message, to, null, null, new int?(1), FBParameters.requestgift_keyword, title, new FacebookDelegate(this.dialogCompletedEvent));
	}

	private void onRequestDogCompleted(FBResult result)
	{
	}

	/// <summary>
	/// Checks the send cooldown and opens a one-recipient dialog whose data is gift_keyword. On
	/// success dialogCompletedEvent runs sendDogFromRequests.
	/// </summary>
	private void senddog_toSelectedfriend()
	{
		if (!this.can_send_dogs)
		{
			return;
		}
		this.myfbstate = DHFacebook.FACEBOOK_STATE.SENDLIFE;
		string title = LoadLanguage.gettext("Send a dog!");
		string message = FBParameters.userName + LoadLanguage.gettext(" sent you a dog");
		Dictionary<string, string> request_params = new Dictionary<string, string>
		{
			{
				"title",
				title
			},
			{
				"message",
				message
			},
			{
				"data",
				FBParameters.gift_keyword
			},
			{
				"to",
				this.id_selected
			},
			{
				"description",
				LoadLanguage.gettext("Play Z Hunter")
			},
			{
				"link",
				"http://google.es"
			}
		};
		string[] to = new string[]
		{
			this.id_selected
		};
		FB.AppRequest(message, to, null, null, new int?(1), FBParameters.gift_keyword, title, new FacebookDelegate(this.dialogCompletedEvent));
	}

	/// <summary>
	/// Stamps the send time for the selected friend first, so the cooldown applies whether or not
	/// the send answered a request. If the row's notification is still in FBParameters, it is
	/// removed from all four parallel lists and from Facebook, and the row goes back to situation
	/// 0. A notification of the request type also restarts the send countdown.
	/// </summary>
	private void sendDogFromRequests()
	{
		string notification_id = this.players_info_scripts[this.id_selected_pos].notification_id;
		Debug.Log("ENVIAR PERRO a:" + this.id_selected);
		int now = (int)ConvertTime.convert_seconds(DateTime.Now);
		PlayerPrefs.SetInt("last_dog_send_to" + this.id_selected, now);
		Debug.Log(string.Concat(new object[]
		{
			"NEXT DOG TO :",
			this.id_selected,
			"   :",
			now
		}));
		if (FBParameters.notification_id.Contains(notification_id))
		{
			int index = FBParameters.notification_id.IndexOf(notification_id);
			if (FBParameters.notification_type[index] == FBParameters.requestgift_keyword)
			{
				base.CancelInvoke("counterdown");
				this.can_send_dogs = false;
				this.diference_inseconds = (long)DeadHunter.OneDogEverySeconds;
				this.counterdown();
			}
			FBParameters.notification_id.RemoveAt(index);
			FBParameters.notification_friendid.RemoveAt(index);
			FBParameters.notification_fromid.RemoveAt(index);
			FBParameters.notification_type.RemoveAt(index);
			FBParameters.notifications_counter--;
			this.players_info_scripts[this.id_selected_pos].situation = 0;
			this.players_info_scripts[this.id_selected_pos].notification_id = string.Empty;
			this.players_info_scripts[this.id_selected_pos].update_info();
			this.ui_panel.SetActive(false);
			if (!this.sample_notifications)
			{
				this.deleteAppRequest(notification_id);
			}
		}
		else if (this.can_send_dogs)
		{
			base.CancelInvoke("counterdown");
			this.can_send_dogs = false;
			this.diference_inseconds = (long)DeadHunter.OneDogEverySeconds;
			this.counterdown();
			this.ui_panel.SetActive(false);
		}
	}

	/// <summary>
	/// Checks the claim cooldown, removes a matching gift notification locally and on Facebook, and
	/// adds the capped count to dogs_received. The last_dog_get stamp, the counter refresh and the
	/// reset of the player's own row happen even when no gift matched.
	/// </summary>
	public void getDogsFromRequests()
	{
		if (!this.can_get_dogs)
		{
			return;
		}
		int dogs_found = 0;
		// The loop stops at the first gift request it finds and removes, so dogs_found is at most 1 per
		// call before the max_dogs_received_facebook_each_time cap applies.
		for (int i = 0; i < this.dog_received_requestids.Count; i++)
		{
			string request_id = this.dog_received_requestids[i];
			Debug.Log("RECIBIR PERRO:" + request_id);
			if (FBParameters.notification_id.Contains(request_id))
			{
				int index = FBParameters.notification_id.IndexOf(request_id);
				if (FBParameters.notification_type[index] == FBParameters.gift_keyword)
				{
					dogs_found++;
					FBParameters.notification_id.RemoveAt(index);
					FBParameters.notification_friendid.RemoveAt(index);
					FBParameters.notification_fromid.RemoveAt(index);
					FBParameters.notification_type.RemoveAt(index);
					FBParameters.notifications_counter--;
					if (!this.sample_notifications)
					{
						this.deleteAppRequest(request_id);
					}
					break;
				}
			}
		}
		int dogs_received = SaveLoadData.loadInt("dogs_received", 0);
		dogs_received += Mathf.Min(dogs_found, DeadHunter.max_dogs_received_facebook_each_time);
		SaveLoadData.saveInt("dogs_received", dogs_received, false);
		int now = (int)ConvertTime.convert_seconds(DateTime.Now);
		PlayerPrefs.SetInt("last_dog_get", now);
		this.check_can_get_dog();
		ui_consumibles[] consumibles = UnityEngine.Object.FindObjectsOfType<ui_consumibles>();
		for (int j = 0; j < consumibles.Length; j++)
		{
			ui_consumibles consumible = consumibles[j];
			consumible.update_values();
		}
		// The player's own id must be in players_ids; if IndexOf returns -1, the list access
		// throws.
		int my_index = this.players_ids.IndexOf(FBParameters.userId);
		this.players_info_scripts[my_index].situation = 0;
		this.players_info_scripts[my_index].notification_id = string.Empty;
		this.players_info_scripts[my_index].update_info();
		this.ui_panel.SetActive(false);
	}

	/// <summary>
	/// With sample_notifications it fills sample data and updates the rows directly; otherwise
	/// onFBAppRequestComplete handles the Graph result. An exception while starting the call is
	/// only logged.
	/// </summary>
	public void GetAppRequest()
	{
		try
		{
			if (!this.sample_notifications)
			{
				Debug.Log("Facebook >> GetAppRequest");
				FB.API("me/apprequests", HttpMethod.GET, new FacebookDelegate(this.onFBAppRequestComplete), null);
			}
			else
			{
				FBParameters.sample_notifications();
				this.update_notifications_ui();
			}
		}
		catch (Exception)
		{
			Debug.Log("Error al get request");
		}
	}

	/// <summary>
	/// Success sets isApprequestCompleted, which unlocks selected_player, even when the list is
	/// empty. A non-empty list replaces the four notification lists and keeps only requests with a
	/// data field, each at the same index in all four. Rows are updated only in the main level.
	/// </summary>
	private void onFBAppRequestComplete(FBResult result)
	{
		Debug.Log("onFBAppRequestComplete");
		Debug.Log(result.Text);
		if (result.Error != null)
		{
			Debug.LogError("onFBAppRequestComplete ERROR:" + result.Error);
		}
		else
		{
			this.isApprequestCompleted = true;
			DHFacebook.appRequests = new List<object>();
			List<object> request_list = DataUtil.DeserializeAppRequest(result.Text);
			Debug.Log("onFBAppRequestComplete requestList count:" + request_list.Count);
			Debug.Log("onFBAppRequestComplete: " + result.Text);
			if (request_list.Count == 0)
			{
				return;
			}
			FBParameters.notifications_counter = 0;
			FBParameters.notification_id = new List<string>();
			FBParameters.notification_type = new List<string>();
			FBParameters.notification_friendid = new List<string>();
			FBParameters.notification_fromid = new List<string>();
			foreach (object request_obj in request_list)
			{
				IDictionary<string, object> request = (IDictionary<string, object>)request_obj;
				// from and to are read before the data check, so a request missing either one
				// throws even if it has no data.
				IDictionary<string, object> from_user = (IDictionary<string, object>)request["from"];
				IDictionary<string, object> to_user = (IDictionary<string, object>)request["to"];
				if (request.ContainsKey("data"))
				{
					string request_type = (string)request["data"];
					string request_id = (string)request["id"];
					string from_id = (string)from_user["id"];
					string to_id = (string)to_user["id"];
					FBParameters.notifications_counter++;
					FBParameters.notification_id.Add(request_id);
					FBParameters.notification_type.Add(request_type);
					FBParameters.notification_fromid.Add(from_id);
					FBParameters.notification_friendid.Add(to_id);
					Debug.Log(string.Concat(new string[]
					{
						"Facebook Request:",
						request_type,
						"  userfromId:",
						from_id,
						" userto:",
						to_id
					}));
				}
			}
			if (Application.loadedLevelName == "main")
			{
				this.appexit = UnityEngine.Object.FindObjectOfType<AppExit>();
				this.update_notifications_ui();
			}
		}
	}

	/// <summary>
	/// Scans notifications addressed to this player. A gift from a listed friend marks the player's
	/// own row as situation 2, and the last such gift's id is the one kept; every such gift adds
	/// its id and sender name. A dog request from a listed friend marks that friend's row as
	/// situation 1. Senders outside the leaderboard are skipped, and earlier row states are not
	/// cleared here.
	/// </summary>
	private void update_notifications_ui()
	{
		this.dog_received_requestids = new List<string>();
		this.dog_received_friendsnames = new List<string>();
		for (int i = 0; i < FBParameters.notification_id.Count; i++)
		{
			if (FBParameters.notification_type[i] == FBParameters.gift_keyword)
			{
				if (FBParameters.notification_friendid[i] == FBParameters.userId)
				{
					Debug.Log("te han enviado un dog regalo de :" + FBParameters.notification_fromid[i]);
					if (this.players_ids.Contains(FBParameters.notification_fromid[i]))
					{
						int my_index = this.players_ids.IndexOf(FBParameters.userId);
						this.players_info_scripts[my_index].situation = 2;
						this.players_info_scripts[my_index].notification_id = FBParameters.notification_id[i];
						this.players_info_scripts[my_index].update_info();
						this.dog_received_requestids.Add(FBParameters.notification_id[i]);
						int from_index = this.players_ids.IndexOf(FBParameters.notification_fromid[i]);
						this.dog_received_friendsnames.Add(this.players_info_scripts[from_index].ui_name_string);
					}
				}
			}
			else if (FBParameters.notification_type[i] == FBParameters.requestgift_keyword && FBParameters.notification_friendid[i] == FBParameters.userId)
			{
				Debug.Log(FBParameters.notification_fromid[i] + " te pide un perro");
				if (this.players_ids.Contains(FBParameters.notification_fromid[i]))
				{
					int requester_index = this.players_ids.IndexOf(FBParameters.notification_fromid[i]);
					this.players_info_scripts[requester_index].situation = 1;
					this.players_info_scripts[requester_index].notification_id = FBParameters.notification_id[i];
					this.players_info_scripts[requester_index].update_info();
				}
			}
		}
	}

	/// <summary>
	/// Deletes the request by id through the Graph API, with the current access token in the query;
	/// the result is only logged.
	/// </summary>
	private void deleteAppRequest(string id)
	{
		Debug.Log("Deleting AppRequests...");
		FB.API("/" + id + "?access_token=" + FB.AccessToken + string.Empty, HttpMethod.DELETE, new FacebookDelegate(this.deleteAppRequesDone), null);
		Debug.Log("Facebook >> deleteAppRequest");
	}

	private void deleteAppRequesDone(FBResult result)
	{
		Debug.Log("deleteAppRequesDone Result:" + result.Text);
	}

	private void OnDeleteRequestComplete(string error, object result)
	{
		if (error != null)
		{
			Debug.Log("error apprequest");
		}
		else
		{
			Debug.Log("DELETE REQUEST COMPLETED");
			if (result != null)
			{
				Debug.Log("DELETE REQUEST COMPLETED: " + result);
			}
		}
	}

	/// <summary>
	/// Logs out, clears the saved login flags and FBParameters, then reloads the main level so the
	/// scene starts again from Start.
	/// </summary>
	public void facebook_logout()
	{
		FB.Logout();
		PlayerPrefs.SetInt("fblogged", 0);
		PlayerPrefs.SetInt("fb_publish", 0);
		this.intentado_segunda_conexion_facebook = false;
		FBParameters.reset_values();
		Debug.Log("Facebook logout");
		this.onepersession = false;
		Application.LoadLevel("main");
	}

	/// <summary>
	/// Static, so the parsed profile, email, scores and requests outlive a level reload; each
	/// callback replaces them.
	/// </summary>
	private static Dictionary<string, string> profile;

	private static Dictionary<string, string> email;

	private static List<object> scores;

	private bool admitounfallo;

	private static List<object> appRequests;

	/// <summary>
	/// Raised only with true, from OnLoggedIn, before the profile fetch returns.
	/// </summary>
	public event Action<bool> OnLogin;

	public event Action<bool> OnEnabled;

	/// <summary>
	/// Raised after aceptar_reward_newfriends pays out. OnNewReward is raised when ScoresCallback
	/// shows the new-friends panel.
	/// </summary>
	public event DHFacebook.DHFacebookDelegate OnRewardClaimed;

	public event DHFacebook.DHFacebookDelegate OnNewReward;

	/// <summary>
	/// Only NONE, SENDLIFE, REQUESTLIFE and INVITEFRIENDS are assigned in this class.
	/// </summary>
	public enum FACEBOOK_STATE
	{
		NONE,
		DISABLE,
		LOGIN,
		GETME,
		GETFRIENDS,
		GETSCORES,
		GETPICTURES,
		SENDLIFE,
		REQUESTLIFE,
		INVITEFRIENDS,
		LIFERECEIVED
	}

	public enum PLAYER_LIST
	{
		HORIZONTAL,
		VERTICAL
	}
}
