/*
 * Handles the Android back key in every scene this object survives into. It closes open windows or
 * takes a back, pause or quit step, chosen by the loaded scene's name. execute_action lets one
 * action run per press: each frame the key is held restarts the Pause coroutine, which clears the
 * flag only 0.25 s of real time after the last such frame. In the main scene with no window open,
 * it asks through a native alert whether to exit. The alert events subscribed in OnEnable lead to
 * Application.Quit when the answer is the localized YES.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AndroidTouchButtons : MonoBehaviour
{
	
	/// <summary>
	/// Set while the exit alert is shown. It is cleared by either alert event, on scene load, and
	/// on every frame the back key is held.
	/// </summary>
	private bool question_kill = false;
	private bool execute_action=false;
	
	/// <summary>
	/// These are static events; unsubscribing in OnDisable stops them from calling a disabled or
	/// destroyed instance.
	/// </summary>
	private void OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
	}
	
	
	private void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
	}	
	
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Flags left over from the old scene must not block the first back press in the new one.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		question_kill=false;
		execute_action=false;
	}
	
	/// <summary>
	/// Stopping first means only the latest Pause runs, so the 0.25 s window restarts from the last
	/// held frame.
	/// </summary>
	void cancel_execute()
	{
		StopAllCoroutines();
		StartCoroutine(Pause(1));
		
	}
	IEnumerator Pause(int p)
	{
		// Uses real time, not scaled time, so the flag still clears while the game is paused with
		// timeScale 0.
		float pauseEndTime = Time.realtimeSinceStartup + 0.25f;
		while (Time.realtimeSinceStartup < pauseEndTime) 
		{
			yield return 0;
		}
		Debug.Log("BOTON BACK FALSE");
		execute_action=false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
		    // GetKey is true on every held frame, not just the first, which is why execute_action
		    // guards the action below.
		    if (Input.GetKey (KeyCode.Escape))
			{
				// This runs before the guard, so question_kill is always false by the time the
				// main scene's branch is reached.
				question_kill = false;
				cancel_execute();
				if(execute_action) return;
				execute_action=true;
				Debug.Log("PRESS BACK BUTTON");
				switch (Application.loadedLevelName) 
				{

				case "main":
					// With a window open, each window found gets its close message in the same
					// press, not only the topmost one; the daily reward always gets getReward.
					if(DeadHunter.is_ui_window_opened)
					{
						MenuControl op=FindObjectOfType<MenuControl>();
						CheckUpgradeWeapons cuw=FindObjectOfType<CheckUpgradeWeapons>();
						dailyreward dr=FindObjectOfType<dailyreward>();
						DHStorekit store=FindObjectOfType<DHStorekit>();	
						HeartsControl hc=FindObjectOfType<HeartsControl>();
						UICONFIGURATOR uie=FindObjectOfType<UICONFIGURATOR>();
						
						
						
						if(op)
						{
							if(op.ui_options.activeSelf)
							{
								op.open_options();
							}
						}
						
						if(cuw)
						{
							if(cuw.uibtn.activeSelf){
								// SendMessage with DontRequireReceiver calls the named method by
								// string and raises no error if the target has no such method, so
								// renaming that method silently disables this path.
								cuw.SendMessage("cerrar", SendMessageOptions.DontRequireReceiver);
							}
						}
						
						if(dr)
						{
							dr.SendMessage("getReward", SendMessageOptions.DontRequireReceiver);
						}
						
						if(store)
						{
							// The purchase-progress panel is closed before the store itself; the
							// store closes only on a later press.
							if(store.ui_purchasing_process.activeSelf)
							{
								store.SendMessage("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								store.SendMessage("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}
						
						if(hc)
						{
							if(hc.btn_more_energy.activeSelf)
							{
								hc.SendMessage("hide_more_energy", SendMessageOptions.DontRequireReceiver);
							}
							
						}

						if(uie)
						{
							if (uie.gameObject.activeSelf)
							{
								uie.SendMessage("close", SendMessageOptions.DontRequireReceiver);
							}
							
						}
						
						
					}
					else if (!DeadHunter.is_ui_window_opened && !question_kill)
					{
						//QUIT QUESTION
						question_kill=true;
						// Showing the alert changes nothing else; the answer arrives later through
						// alertButtonClickedEvent or alertCancelledEvent.
						EtceteraAndroid.showAlert(LoadLanguage.gettext("Z Hunter"),LoadLanguage.gettext("Would you like to exit?"),LoadLanguage.gettext("YES"),LoadLanguage.gettext("NO"));
					}
					
					break;
					
					
					
				case "missions":
					
					Debug.Log("CASE MISSIONS");
					if(DeadHunter.is_ui_window_opened)
					{
						DHStorekit store=FindObjectOfType<DHStorekit>();	
						HeartsControl hc=FindObjectOfType<HeartsControl>();
						ui_box_aceptarmision uiacp=FindObjectOfType<ui_box_aceptarmision>();
						notes nl=FindObjectOfType<notes>();
						
						if(store)
						{
							if(store.ui_purchasing_process.activeSelf)
							{
								store.SendMessage("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								store.SendMessage("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}
						
						if(hc)
						{
							Debug.Log("CLOSE ENERGY");
							if(hc.btn_more_energy.activeSelf)
							{
								hc.SendMessage("hide_more_energy", SendMessageOptions.DontRequireReceiver);
							}
							
						}
						
						if(uiacp)
						{
							uiacp.SendMessage("press_close", SendMessageOptions.DontRequireReceiver);
						}
						
						if(nl)
						{
							nl.SendMessage("close", SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						// With no window open, the back key goes to the previous screen through
						// the mission controller's atras.
						MissionControl mc =FindObjectOfType<MissionControl>();   
						
						if(mc){
							Debug.Log("BOTON ATRAS");
							mc.SendMessage("atras",SendMessageOptions.DontRequireReceiver);
						}
					}
					break;
					
				case "tienda":
					
					WeaponShopControl wsc =FindObjectOfType<WeaponShopControl>();   
					// Unlike the other scenes, this is an else-if chain, so one press closes only
					// the first match: the store, then the energy panel, then the purchase
					// question.
					if(DeadHunter.is_ui_window_opened)
					{
						DHStorekit store=FindObjectOfType<DHStorekit>();	
						HeartsControl hc=FindObjectOfType<HeartsControl>();
						if(store)
						{
							if(store.ui_purchasing_process.activeSelf)
							{
								store.SendMessage("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								store.SendMessage("close_store", SendMessageOptions.DontRequireReceiver);
							}
						} 
						else if(hc && hc.btn_more_energy.activeSelf)
						{
							hc.SendMessage("hide_more_energy", SendMessageOptions.DontRequireReceiver);
						}else if (wsc && wsc.ui_confirmar_compra.activeSelf)
						{
							wsc.SendMessage("close_purchase_question",  SendMessageOptions.DontRequireReceiver);
						}
					}else if(wsc){
						
						wsc.SendMessage("atras",SendMessageOptions.DontRequireReceiver);
					}
					break;
					
				case "improveweapon":    
					if(DeadHunter.is_ui_window_opened)
					{
						DHStorekit store=FindObjectOfType<DHStorekit>();	
						HeartsControl hc=FindObjectOfType<HeartsControl>();
						CheckUpgradeWeapons cuw=FindObjectOfType<CheckUpgradeWeapons>();
						if(store)
						{
							if(store.ui_purchasing_process.activeSelf)
							{
								store.SendMessage("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								store.SendMessage("close_store", SendMessageOptions.DontRequireReceiver);
							}
						}
						
						if(hc)
						{
							if(hc.btn_more_energy.activeSelf)
							{
								hc.SendMessage("hide_more_energy", SendMessageOptions.DontRequireReceiver);
							}
						} 
						
						if(cuw)
						{
							if(cuw.uibtn.activeSelf){
								cuw.SendMessage("cerrar", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					else
					{
						MejoraArmaMenuControl ma =FindObjectOfType<MejoraArmaMenuControl>();
						if(ma){
							ma.SendMessage("load_main_scene",SendMessageOptions.DontRequireReceiver);
						}
					}
					break;
					
				case "ServerMaps":
					
					if(!DeadHunter.is_ui_window_opened)
					{
						ServerMapsRequest sm =FindObjectOfType<ServerMapsRequest>();
						if(sm){
							sm.go_back();
						}
					}
					break;

				case "room":
				case "room2":
				case "room3":
				case "room4":
					
					AutoFireCS af=FindObjectOfType<AutoFireCS>();
					// A running game (timeScale above 0) is paused unless the power-up prompt is
					// showing. When the game is already paused, the same key resumes it and closes
					// the store, power-up, social and help boxes.
					if(Time.timeScale>0)
					{
						if(af && !af.ui_aceptar_powerup.activeSelf)
						{
							af.SendMessage("pause",SendMessageOptions.DontRequireReceiver);
						}
						
					}
					else
					{
						ControlPause cp =FindObjectOfType<ControlPause>();
						if(cp){
							cp.SendMessage("reanudar",SendMessageOptions.DontRequireReceiver);
						}
						DHStorekit store=FindObjectOfType<DHStorekit>();	
						// The store closes only when af exists too; without a store, any open
						// power-up or buy-more prompt is declined.
						if(af && store)
						{
							if(store.ui_purchasing_process.activeSelf)
							{
								store.SendMessage("close_ui_purchasing_info", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								store.SendMessage("close_store", SendMessageOptions.DontRequireReceiver);
							}
						} else if(af && !store)
						{
							if(af.ui_aceptar_powerup.activeSelf || af.ui_comprar_mas.activeSelf)
							{
								af.SendMessage("no_activate_powerup",SendMessageOptions.DontRequireReceiver);
							}
						}


						DHFacebookInGame fb=FindObjectOfType<DHFacebookInGame>();
						if(fb)
						{
							fb.SendMessage("close",SendMessageOptions.DontRequireReceiver);
						}

						boxhelp_ui help=FindObjectOfType<boxhelp_ui>();
						if(help)
						{
							help.SendMessage("close_box",SendMessageOptions.DontRequireReceiver);
						}

					}
					
					break;
				}
			}   
		}
	}
	
	void alertButtonClickedEvent( string positiveButton )
	{	
		Debug.Log ("alertButtonClickedEvent: "+positiveButton);
		// Matches by button text, so this comparison must use the same localized string as the
		// label passed to showAlert.
		if(positiveButton==LoadLanguage.gettext("YES")) 
		{
			question_kill=false;
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Clearing the flag allows the alert to be shown again on the next back press.
	/// </summary>
	void alertCancelledEvent()
	{
		question_kill = false;
		Debug.Log("alertCancelledEvent");
	}
}
