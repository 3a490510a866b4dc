/*
 * Shows an in-game Facebook prompt that pauses the game. Start localizes the message, leaves only
 * the close button visible, saves Time.timeScale and sets it to 0. close restores that scale and
 * destroys the object. When reauthorization succeeds, it stores the publish flag and, on the first
 * Facebook login, adds gold and dogs through SaveLoadData, asks AutoFireCS to add the dogs, and
 * closes. The other handlers only log.
 */
using UnityEngine;
using Prime31;


public class DHFacebookInGame : MonoBehaviour {
	
	private string _userId;
	
	private string _currentId;
	
	private bool _canUserUseFacebookComposer;
	private bool _hasPublishPermission;
	private bool _hasPublishActions;

	public enum FACEBOOK_STATE {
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
	private FACEBOOK_STATE myfbstate = FACEBOOK_STATE.NONE;
	
	private int _bestScore = -1;

	
	
	public int bestScore {
		get {
			return _bestScore;
		}
	}
	
	public string currentId {
		get {
			return _currentId;
		}
	}


	
	private void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}
	
	
	void Start () {
		mensaje.text = LoadLanguage.gettext("REQUEST FREE DOGS TO YOUR FACEBOOK FRIENDS IN THE MAIN MENU");
		btn_login.SetActive(false);
		btn_no.SetActive (false);
		bnt_close.SetActive (true);
		mensaje.Commit();

		// Saved before pausing so close can put the same scale back; without it the game would
		// stay frozen after the prompt.
		oldtimerscale = Time.timeScale;
		Time.timeScale = 0;
		myautofire = FindObjectOfType<AutoFireCS>();
	}
	
	void OnEnable(){
	}
	void OnDisable(){
		// Stops any pending Invoke calls on this component once it is disabled or destroyed.
		CancelInvoke();
	}
	void FacebookInit(){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			close();
		}
	}

	void Update(){
	}
	
	void NoConnection(){
		
	}	
	
	
	private void OnEventFacebookLogin()
	{
		Debug.Log( "Successfully logged in to Facebook" );
	}
	
	
	private void OnEventFacebookLoginFailed( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error );
	}
	
	private void OnEventFacebookReauthorizationSucceeded()
	{
		_hasPublishPermission = true;
		_hasPublishActions = true;
			if (_hasPublishActions)
			{
				PlayerPrefs.SetInt("fb_publish", 1);
			}

			int prefsfblogged = PlayerPrefs.GetInt ("fblogged");

			// fblogged in PlayerPrefs gates both the reward and the close, so they run only while
			// it is still 0.
			if (prefsfblogged == 0) {
				PlayerPrefs.SetInt ("fblogged", 1);

				int fbinitialgold = SaveLoadData.loadInt ("fbinitialgold", 0);
				// fbinitialgold is a second once-only flag in SaveLoadData, so the gold and dogs
				// are granted at most once even if fblogged is later cleared.
				if (fbinitialgold == 0) {
					SaveLoadData.saveInt ("fbinitialgold", 1);
					
					int savedgold = SaveLoadData.loadInt ("gold", 0);
					// For example, saved gold of 100 becomes 100 plus
					// DeadHunter.gold_for_login_facebook.
					savedgold = savedgold + DeadHunter.gold_for_login_facebook;
					SaveLoadData.saveInt ("gold", savedgold);
					int dogs_received = SaveLoadData.loadInt ("dogs_received", 0);
					dogs_received = dogs_received + DeadHunter.dogs_for_login_facebook;
					SaveLoadData.saveInt ("dogs_received", dogs_received);
					if(myautofire){
						myautofire.add_dogs_from_fb ();
					}

				}


				if(myautofire){
					myautofire.login_to_fb_opened = false;
				}
				close ();
			}
			Debug.Log("Facebook reautorizacion con exito");
	}

	private void OnEventFacebookGraphRequestSucceeded( object obj )
	{
		Debug.Log( "OnEventFacebookGraphRequestSucceeded" );
	}
	private void dialogCompletedEvent( string url )
	{
		Debug.Log( "dialogCompletedEvent" + url );
	}

	private void alertButtonClicked( string text )
	{
		Debug.Log( "alert button clicked: " + text );
	}
	
	void close(){
		if (myautofire) {
						myautofire.login_to_fb_opened = false;
				}

		// Restored before Destroy so the game resumes at the scale it had when the prompt opened.
		Time.timeScale = oldtimerscale;
		Destroy(gameObject);
	
	
	}
	
	float oldtimerscale;
	AutoFireCS myautofire;
	public GameObject btn_login;
	public GameObject btn_no;
	public GameObject bnt_close;
	public tk2dTextMesh mensaje;
	
}
