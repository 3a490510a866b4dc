//actualspeed es el valor de velocidad que uso para asignarle la velocidad al parametro de animacion "speed"

using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// Drives one character, human or zombie, for its whole life. Start picks the body, texture, tag
/// and animator setup from person_actual_type and cuerpo_id. activarzombie or activarhumano
/// schedules the delayed rise and walk. Update eases speed and moves the character through
/// waypoints_intermedios to targetOfthePerson. Hits go through activaBody, which either adds damage
/// or builds a ragdoll. Material overlays, freeze and slow motion are switched on and off by
/// outside calls.
/// </summary>
public class PersonControl2 : MonoBehaviour 
{
	// maquina de estado de la animacion
	static int idleState = Animator.StringToHash("Base Layer.human_idle");
	/// <summary>
	/// Update and changehumanlook compare these hashes with currentBaseState.nameHash, so each
	/// string must match a state path on the Animator's base layer or the comparison never
	/// succeeds.
	/// </summary>
	static int lookState = Animator.StringToHash("Base Layer.human_look");
	static int idleAlertaState = Animator.StringToHash("Base Layer.human_idle_alerta");
	static int mirandoState = Animator.StringToHash("Base Layer.human_mirando");
	static int asustadoState = Animator.StringToHash("Base Layer.human_asustado");
	static int agachadoState = Animator.StringToHash("Base Layer.human_agachado");
	static int agonyState = Animator.StringToHash("Base Layer.agony");
	static int humanmordidoScreamState = Animator.StringToHash("Base Layer.human_mordido");
	static int zombieLocomotionState = Animator.StringToHash("Base Layer.zombie_locomotion");
	static int zombieAttackState = Animator.StringToHash("Base Layer.zombie_attack");
	static int zombieMuerdeState = Animator.StringToHash("Base Layer.zombie_neck_bite");
    static int zombieinitialScreamState = Animator.StringToHash("Base Layer.zombie_initial_scream");
    static int zombiegroundState = Animator.StringToHash("Base Layer.zombie_ground");

	//values
	public bool isControlbyPlayer = false;
	/// <summary>
	/// Set the first time convierteenzombie reports to autofirecs, so humano_atacado is sent at
	/// most once per character.
	/// </summary>
	private bool sendtoautofire;
	public bool isActive;
	public bool findejuego;
    public int cuerpo_id;
	public Renderer bodyrenderer;
	public SkinnedMeshRenderer meshrenderer;
	public Mesh[] human_bodies;
	public Texture[] human_maintextures;
	public Texture[] zombie_maintextures;
	public Texture neckbloodTexture;
	public Material DecalMaterial;
	/// <summary>
	/// Holds the body material plus DecalMaterial that AddDecalMaterial puts in place, so the decal
	/// ends up in material slot 1.
	/// </summary>
	private Material[] materialestotales;
	public Texture zombieTexture;
	/// <summary>
	/// Snapshot of the renderer materials taken by AddRadarMaterial; RemoveRadarMaterial puts it
	/// back when its countdown runs out.
	/// </summary>
	private Material[] materiales_preradar;
    private Material[] materiales_preSpankys;
    /// <summary>
    /// True only between AddSpankyMaterial and RemoveSpankysMaterial, so the snapshot is restored
    /// at most once per overlay.
    /// </summary>
    private bool materiales_preSpankys_assigned;
	//animator variables
	private Animator anim;
	public AnimatorStateInfo currentBaseState;
	private AnimatorStateInfo nextBaseState;
	//
	private CapsuleCollider col;//para pruebas
    /// <summary>
    /// check_person_type reads it: 0 sets up a human, and 1 to 4 set up zombies with different
    /// starting triggers. Update also keeps type 1 at zero speed, and zombietype2 turns 1 into 2.
    /// </summary>
    public int person_actual_type;
    /// <summary>
    /// humano_to_zombie sets this to 1 when a human is moved into the zombie lists.
    /// </summary>
    public int isobjetive;
    public Transform initialpos;
    public Transform targetOfthePerson; //puntos a caminar
	/// <summary>
	/// Visited front first, and the first entry is removed on arrival. waittimes and spawnIDs lose
	/// their first entry at the same time. spawnIDs must still hold an entry after each removal,
	/// because Update reads spawnIDs[0] straight after it.
	/// </summary>
	public System.Collections.Generic.List<Transform> waypoints_intermedios;
	public System.Collections.Generic.List <float> waittimes;
	private bool iswaittime=false;
	public int initial_spawnID;
    public System.Collections.Generic.List<int> spawnIDs;
	public int actual_spawnID;
	/// <summary>
	/// Eased toward targetspeed each frame in Update. It is written to the animator "speed"
	/// parameter and also scales how far the transform moves per frame.
	/// </summary>
	public float actualspeed;//speed del zombie
    public float targetspeed;
    public float startspeed;
    /// <summary>
    /// Delays in seconds counted from activarzombie or activarhumano. Walking waits for the sum of
    /// both, so a zombie rises first and then walks.
    /// </summary>
    public float start_to_up;
    public float start_to_walk;
	public bool islinktobarco;
	public Transform barcotransf;
	private bool is_linkbarco_rotation;
    /// <summary>
    /// Damage total at which activaBody switches from a hit reaction to the ragdoll. damage adds up
    /// toward it.
    /// </summary>
    public float damage_objetive=100;
    public float damage;
    public bool ishuman;
    public bool isdead;
    public bool ishumanlooking;
    public bool ishumanatacado;
    public bool iszombieattacking;
    public Transform centro;
	public Transform cadera1;
    public Transform cadera2;
    public Transform pierna1;
    public Transform pierna2;
    public Transform pecho;
    public Transform cuello;
    public Transform hombro1;
    public Transform hombro2;
    public Transform brazo1;
    public Transform brazo2;
    public bool isRigidbodyActivated;
    public tk2dUIProgressBar progressBar;
    public Transform tr;
    /// <summary>
    /// Holds the last squared distance Update measured. A value under 15 sets activar_cam_muerte.
    /// </summary>
    public float sqrDistmax = 10;
    public LayerMask onlyRaycast;
    Camera cameramain;
    public GameObject bloodbiter;
    public AutoFireCS autofirecs;
    public bool activar_cam_muerte;
	// valores para subir a la escalera
	private float posY;
    // valores para paar animacion
    float old_anim_speed;
	float old_anim_speed_beforespankys;
    public bool isfreezeAnimation;
    public bool start_to_walk_done;
    public bool start_to_up_done;

    // timings
    float timeStartScript;
    /// <summary>
    /// Time stamps that let unfreeze_animation reschedule a starttowalk or upzombie_action that was
    /// pending or fell due during a freeze.
    /// </summary>
    float timeStartFreezeAnimation;
    float timeStarttowalkWhenFreeze;
    float timeStarttoUpWhenFreeze;
    /// <summary>
    /// Scales world movement in Update. It is DeadHunter.SpeedSlowMotions during slow motion and 1
    /// otherwise.
    /// </summary>
    float multiplier_speed_transform = 1f;
    bool isSpankyactive;
    float timeStartSpanky;
    float timeStartwalkWhenSpanky;
    float timeStartUpWhenSpanky;
    float rapidezYaxis=1f;
    /// <summary>
    /// Number of one-second fade steps left in RemoveRadarMaterial. AddRadarMaterial resets it to
    /// 20.
    /// </summary>
    int counterRadar=20;
    // valores para error en idle
    float idle_value;
    float idle_target;
    float idle_diference;
    // valores para personaje con sombrero
    public GameObject sombrero;
    private bool sombrerofuera;
    /// <summary>
    /// True while a DelaySpeed coroutine is waiting. It blocks a second DelaySpeed and the random
    /// idle scream.
    /// </summary>
    private bool delayingspeed=false;
    // valores para moviemiento nativo
    public bool linkMovementBool;
    public Transform linkMovementTransform;
    public bool linkRotationBool;
    public Vector3 linkMovementTransform_initialpos;
    
    //for action
    bool dog_attacking;
    
    //other fx
    public AudioClip[] audio_inicial_zombies;
    public AudioClip[] audio_injures_zombies;
    public AudioClip[] audio_attack_zombies;
    public AudioClip[] audio_dead_zombies;
    AudioSource additional_fx;
	/// <summary>
	/// Set to 0 to 3 in Start from the player's spawn values. play_audio_1 uses it to pick the axis
	/// and direction for stereo pan.
	/// </summary>
	int player_ubicacion;
	/// <summary>
	/// Time of the last injury sound, used to allow at most one every 0.5 s.
	/// </summary>
	float time_sound_injures;
    public GameObject calabaza;
    Material RadarMaterial;

	void OnDisable()
	{
		// Stops the self-rescheduling ambient sound chain. Other pending invokes are left as they
		// are.
		CancelInvoke("play_audio_1");
	}

	// Use this for initialization
	void Start () 
	{
		if(bloodbiter)
		{
			bloodbiter.SetActive(false);
		}
		anim=GetComponent<Animator>();
        tr=transform;
		// The bar starts full and hidden. Update only keeps it facing the camera once a hit has
		// pushed Value below 1.
		progressBar.Value=1;
        progressBar.gameObject.SetActive(false);
        check_person_type();
		if(DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
		{
		}
		else
		{
	        // cameramain is only looked up outside the editor modes; there it stays null, and
	        // updateprogressbar then leaves the bar unturned.
	        GameObject cameramaingo=GameObject.Find("CameraPlayer");
	        if(cameramaingo)
	        {
	            cameramain=cameramaingo.GetComponent<Camera>();
	        }
		}

		// Ground ray period. It is 1.5 s by default, or 0.5 s with a slower vertical lerp when
		// actualspeed is above 1.5. check_person_type has already set actualspeed to 0 for types 0
		// to 4.
		float timeInitial=1.5f;
		if(actualspeed>timeInitial)
		{
			timeInitial=0.5f;
			rapidezYaxis=0.5f;
		}
        InvokeRepeating("rayYaxis",1,timeInitial);
        // One ray right away so posY holds real ground before the character is snapped onto it.
        rayYaxis();
		tr.position=new Vector3(tr.position.x,posY,tr.position.z);
        // Idle variation runs every 6 s after a random 1 to 2 s start, so characters don't change
        // in step.
        InvokeRepeating("changeidlevalue",Random.Range(1f,2f),6);
        additional_fx=GetComponent<AudioSource>();
		if(additional_fx)
		{
			additional_fx.volume=DeadHunter.effects_volumen*0.6f;
		}

        
        if(autofirecs)
        {
			// A nonzero offsetX_max selects the X axis for panning (0 or 1 by the sign of
			// invertX). Otherwise the Z axis is used (2 or 3).
			if(autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max!=0)
			{
				if(autofirecs.spawnplayervalues[autofirecs.spawnID].invertX>0)
				{
					player_ubicacion=0;
				}
				else
				{
					player_ubicacion=1;
				}
			}
			else
			{
				if(autofirecs.spawnplayervalues[autofirecs.spawnID].invertX>0)
				{
					player_ubicacion=2;
				}
				else
				{
					player_ubicacion=3;
				}
			}
        }
	}

	/// <summary>
	/// timeForStart adds both delays. For example, start_to_up 2 and start_to_walk 3 give a rise at
	/// 2 s and starttowalk at 5 s. A zero walk delay makes the zombie active at once without
	/// calling starttowalk.
	/// </summary>
	public void activarzombie()
	{
        float timeForStart = 0;
        timeStartScript = Time.time;
        if (start_to_walk > 0)
        {
            timeForStart += start_to_walk;
        }
        else
        {
            start_to_walk_done = true;
        }
        if (start_to_up > 0)
        {
            timeForStart += start_to_up;
        }
        else
        {
            start_to_up_done = true;
        }
        if (start_to_up > 0 && person_actual_type == 3)
        {
            Invoke("bitgroundup_action", start_to_up);
        }
        if (start_to_up > 0 && person_actual_type == 4)
		{
			Invoke("upzombie_action",start_to_up);
		}
		if(start_to_walk>0)
		{
            Invoke("starttowalk",timeForStart);
		}
		else
		{
			isActive=true;
		}

        if (autofirecs)
        {
            if (DeadHunter.effects_volumen > 0)
            {
                // The integer Random.Range gives a first ambient sound after 8 to 19 seconds.
                Invoke("play_audio_1", Random.Range(8,20));
            }
        }
	}

	/// <summary>
	/// Always schedules itself again 10 to 19 s later, whether or not it played, so the chain lasts
	/// until OnDisable cancels it. A sound only plays for a living zombie while status_game is 2.
	/// </summary>
	void play_audio_1()
	{
		if(additional_fx && audio_inicial_zombies.Length>0 && DeadHunter.status_game==2 && !ishuman && !isdead)
		{
			// Pans hard right or left depending on which side of autofirecs.look_position the
			// character stands along the axis chosen in Start.
			switch(player_ubicacion)
			{
				case 0:
					if(tr.position.x>autofirecs.look_position.x)
					{
						additional_fx.pan=1;
					}
					else
					{
						additional_fx.pan=-1;
					}
					break;
				case 1:
					if(tr.position.x<autofirecs.look_position.x)
					{
						additional_fx.pan=1;
					}
					else
					{
						additional_fx.pan=-1;
					}
					break;
				case 2:
					if(tr.position.z<autofirecs.look_position.z)
					{
						additional_fx.pan=1;
					}
					else
					{
						additional_fx.pan=-1;
					}
					break;
				case 3:
					if(tr.position.z>autofirecs.look_position.z)
					{
						additional_fx.pan=1;
					}
					else
					{
						additional_fx.pan=-1;
					}
					break;
				default:
					break;
			}
			if(DeadHunter.effects_volumen>0)
			{
				additional_fx.PlayOneShot(audio_inicial_zombies[Random.Range(0,audio_inicial_zombies.Length)], 0.5f*DeadHunter.effects_volumen);
			}
		}
		Invoke("play_audio_1", Random.Range(10,20));
	}

	/// <summary>
	/// Humans have no rise step, so start_to_up_done is set at once and only the walk delay is
	/// scheduled.
	/// </summary>
	public void activarhumano()
	{
        timeStartScript = Time.time;
        float timeForStart = 0;
        start_to_up_done = true;
        if (start_to_walk > 0)
        {
            timeForStart += start_to_walk;
        }
        else
        {
            start_to_walk_done = true;
        }
        if (start_to_walk > 0)
        {
            Invoke("starttowalk", timeForStart);
        }

    }

	/// <summary>
	/// While frozen or in slow motion it only records the time and returns without setting
	/// start_to_walk_done. unfreeze_animation or updateSpeedAnimation then reschedules it.
	/// </summary>
	void starttowalk()
	{
        if (isfreezeAnimation)
        {
            timeStarttowalkWhenFreeze = Time.time;
            return;
        }
        if (isSpankyactive)
        {
            timeStartwalkWhenSpanky = Time.time;
            return;
        }
        start_to_walk_done = true;
        targetspeed= startspeed;
		// A player-controlled character always walks toward target speed 2 instead of startspeed.
		if(isControlbyPlayer)
		{
			targetspeed=2;
		}
        isActive=true;
    }

	/// <summary>
	/// Must run after anim is fetched, since it sets animator parameters. cuerpo_id indexes
	/// human_bodies and the texture arrays, so it must be in range for each. Every type listed here
	/// starts at speed 0.
	/// </summary>
	void check_person_type()	
	{
		if(human_bodies.Length>0)
		{
			meshrenderer.sharedMesh=human_bodies[cuerpo_id];
		}
		if(DeadHunter.resolucion==DeadHunter.calidad.baja)
		{
			
			meshrenderer.quality=SkinQuality.Bone1;
		}
		meshrenderer.quality=SkinQuality.Bone1;
		switch(person_actual_type)
        {
            case 0:
				actualspeed=0.00f;
                ishuman=true;
                // The decal material has to be added first, because addDecalTexture writes to
                // material slot 1.
                AddDecalMaterial();
               	bodyrenderer.materials[0].mainTexture=human_maintextures[cuerpo_id];
				addDecalTexture(neckbloodTexture,0);
				meshrenderer.quality=SkinQuality.Bone1;
                // Living humans have their limb colliders turned off. They come back on at
                // conversion or death.
                gameObject.tag = "human";
				disable_human_extremidades();
               break;
            case 1:
				actualspeed=0.00f;
                anim.SetTrigger("mordido");
                anim.SetBool("iszombie",true);
                ishuman=false;
				anim.SetInteger("typezombieaction",Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
            case 2:
				actualspeed=0.00f;
                ishuman=false;
                anim.SetBool("iszombie",true);
				anim.SetInteger("typezombieaction",Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
            case 3:
				actualspeed=0.00f;
                // For cuerpo_id 0 the rise is scheduled here from Start, apart from the one
                // activarzombie schedules for type 3.
                anim.SetTrigger("bitgrounddown");
				if(cuerpo_id==0)
				{
                	Invoke("bitgroundup_action",start_to_up);
				}
                anim.SetBool("iszombie",true);
                ishuman=false;
				anim.SetInteger("typezombieaction",Random.Range(0,2));
				bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
            case 4:
				actualspeed=0.00f;
                anim.SetTrigger("downzombie");
                anim.SetBool("iszombie",true);
                ishuman=false;
				anim.SetInteger("typezombieaction",Random.Range(0,2));
                bodyrenderer.materials[0].mainTexture=zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
        }
		// Pushes the zeroed speed into the animator so the first frame shows the right locomotion
		// blend.
		anim.SetFloat("speed",actualspeed);
	}

	void disable_human_extremidades()
	{
        brazo1.collider.enabled = false;
        brazo2.collider.enabled = false;
        hombro1.collider.enabled = false;
        hombro2.collider.enabled = false;
        pierna1.collider.enabled = false;
        pierna2.collider.enabled = false;
	}
	void enable_human_extremidades()
	{
        brazo1.collider.enabled = true;
        brazo2.collider.enabled = true;
        hombro1.collider.enabled = true;
        hombro2.collider.enabled = true;
        pierna1.collider.enabled = true;
        pierna2.collider.enabled = true;
	}

	/// <summary>
	/// Uses the same freeze and slow-motion deferral as starttowalk. start_to_up_done is only set
	/// when the trigger actually fires.
	/// </summary>
	void upzombie_action()
	{
        if (isfreezeAnimation)
        {
            timeStarttoUpWhenFreeze = Time.time;
            return;
        }
        if (isSpankyactive)
        {
            timeStartUpWhenSpanky = Time.time;
            return;
        }
        start_to_up_done = true;
        if (anim)
		{
			anim.SetTrigger("upandzombie");
		}
	}

	/// <summary>
	/// Only runs while the character is nearly still (speed at most 0.1). There is a 1 in 5 chance
	/// of a scream unless it is attacking or a DelaySpeed is waiting.
	/// </summary>
	void changeidlevalue()
	{
		if(anim && actualspeed<=0.1f)
		{
            // Stops any ramp still running so two ramps can't both add steps.
            CancelInvoke("changing_idle_value");
            int randadd=Random.Range(0,5);
            if (randadd==0 && !anim.GetBool("ataca") && !delayingspeed)
            {
                anim.SetTrigger("scream");
            }
            // Each step is 5% of the gap. From 0.2 toward 0.8 the step is 0.03 every 0.1 s.
            idle_target = Random.Range(0f,1f);
            idle_diference = (idle_target - idle_value)*0.05f;
            InvokeRepeating("changing_idle_value",0.1f,0.1f);
            // After 2 s, cancel_idle snaps to the exact target, however many steps actually ran.
            Invoke("cancel_idle",2);
        }

	}
    void changing_idle_value()
    {
        idle_value += idle_diference;
        anim.SetFloat("idle", idle_value);
    }
    void cancel_idle()
    {
        idle_value = idle_target;
        idle_diference=0f;
        CancelInvoke("changing_idle_value");
        anim.SetFloat("idle", idle_value);
    }
    void bitgroundup_action()
    {
        if(anim)
        {
            anim.SetTrigger("bitgroundup");
        }
    }
	
	/// <summary>
	/// Keeps only the first material and drops any decal or overlay slots.
	/// </summary>
	public void Unasolatextura()
	{
        // Create new material array
        Material[] materialArray = new Material[1];

        // Assign the regular body material to the material array
        materialArray[0] = bodyrenderer.materials[0];

        // Assign the material array to the renderer
        bodyrenderer.sharedMaterials = materialArray;
	}

	/// <summary>
	/// Needs RadarMaterial, which is set by beZombieAddRadarMaterial or AddRadarMaterial.
	/// </summary>
	public void beZombieRadarMaterialAt(float alpha_target)
	{
		RadarMaterial.color=new Color(1,1,1,alpha_target);
	}
	/// <summary>
	/// Appends a red overlay to the current materials without keeping a snapshot. The loaded
	/// material is instantiated, so its colour change belongs to this character only.
	/// </summary>
	public void beZombieAddRadarMaterial()
	{
		if(isdead)
		{
			return;
		}
			Material[] materialesactuales = new Material[bodyrenderer.materials.Length];
			materialesactuales=bodyrenderer.materials;
			Material[] newArray =new Material[materialesactuales.Length + 1];
			for(int i=0;i<materialesactuales.Length;i++)
			{
				newArray[i] = materialesactuales[i];
			}
			// The extra slot at the end of newArray receives the overlay, so every existing
			// material keeps its index.
			Material newMaterial= (Instantiate( Resources.Load("materials/thinRadarRed",typeof(Material)))) as Material;
			newArray[materialesactuales.Length] = newMaterial;
			newMaterial.color = new Color32 (255,0,0,90);
			RadarMaterial = newMaterial;
			bodyrenderer.sharedMaterials = newArray;
	}

	/// <summary>
	/// Stores the current materials, then appends a red overlay for zombies or a green one for
	/// humans, with alpha 90 of 255. The colour is set on the asset returned by Resources.Load.
	/// </summary>
	public void AddRadarMaterial()
	{
		counterRadar=20;
		if(isdead)
		{
			return;
		}
			materiales_preradar = new Material[bodyrenderer.materials.Length];
			materiales_preradar=bodyrenderer.materials;
			Material[] newArray =new Material[materiales_preradar.Length + 1];
			for(int i=0;i<materiales_preradar.Length;i++)
			{
				newArray[i] = materiales_preradar[i];
			}
			// The overlay colour follows ishuman at the time of the call.
			if(!ishuman)
			{
				Material newMaterial= Resources.Load("materials/thinRadarRed",typeof(Material)) as Material;
				newArray[materiales_preradar.Length] = newMaterial;
				newMaterial.color = new Color32 (255,0,0,90);
				RadarMaterial = newMaterial;
			}
			else
			{
				Material newMaterial= Resources.Load("materials/thinRadarGreen",typeof(Material)) as Material;
				newArray[materiales_preradar.Length] = newMaterial;
				newMaterial.color = new Color32 (0,255,0,90);
				RadarMaterial = newMaterial;
			}
			bodyrenderer.sharedMaterials = newArray;
	}

	/// <summary>
	/// Call after AddRadarMaterial. Each call fades one step and schedules itself again in 1 s,
	/// until the count reaches 0 and the snapshot is restored.
	/// </summary>
	public void RemoveRadarMaterial()
	{
		if(isdead)
		{
			return;
		}
		if(counterRadar>0)
		{
			counterRadar--;
			Invoke("RemoveRadarMaterial",1);
			// Alpha follows the remaining count. The first step gives 19 × 0.015 = 0.285, the last
			// gives 0, and the restore comes on the next call about 21 s after the first.
			float alpha_update=counterRadar*0.015f;
			RadarMaterial.color=new Color(RadarMaterial.color.r, RadarMaterial.color.g, RadarMaterial.color.b,alpha_update);
		}
		else
		{
			// Only restores when the snapshot holds at least one material.
			if(materiales_preradar.Length>0)
			{
				bodyrenderer.sharedMaterials = materiales_preradar;
			}
		}
	}

    /// <summary>
    /// Only living zombies get the white overlay. The materials before it are saved for
    /// RemoveSpankysMaterial.
    /// </summary>
    public void AddSpankyMaterial()
    {
        if (isdead||ishuman)
        {
            return;
        }
        materiales_preSpankys_assigned = true;
        materiales_preSpankys = new Material[bodyrenderer.materials.Length];
        materiales_preSpankys = bodyrenderer.materials;
        Material[] newArray = new Material[materiales_preSpankys.Length + 1];
        for (int i = 0; i < materiales_preSpankys.Length; i++)
        {
            newArray[i] = materiales_preSpankys[i];
        }
        Material newMaterial = Resources.Load("materials/thinRadarWhite", typeof(Material)) as Material;
        newArray[materiales_preSpankys.Length] = newMaterial;
        bodyrenderer.sharedMaterials = newArray;
    }

    /// <summary>
    /// Humans never got the overlay, so they return at once.
    /// </summary>
    public void RemoveSpankysMaterial()
    {
        if(ishuman)
        {
            return;
        }
        if (materiales_preSpankys_assigned)
        {
            materiales_preSpankys_assigned = false;
            bodyrenderer.sharedMaterials = materiales_preSpankys;
        }
    }

	/// <summary>
	/// Only acts when the body has exactly one material, so repeated calls don't stack decals. The
	/// decal always lands in slot 1.
	/// </summary>
	private void AddDecalMaterial()
	{
		if(bodyrenderer.materials.Length==1)
		{
			materialestotales=new Material[2];
			
			materialestotales[0]=bodyrenderer.material;
			materialestotales[1]=DecalMaterial;
			bodyrenderer.sharedMaterials=materialestotales;
		}
	}

	/// <summary>
	/// Sets slot 1's tint alpha. A human starts at alpha 0, so the neck blood is hidden until
	/// changeValueDecalTexture raises it.
	/// </summary>
	void addDecalTexture(Texture mytexture, float initialalpha)
	{
		bodyrenderer.materials[1].SetColor("_TintColor", new Color(0.62f,0.62f,0.62f,initialalpha));
	}

	/// <summary>
	/// Raises the decal tint alpha by 0.025 every 0.05 s until it reaches finalvalue. Going from 0
	/// to 1 takes 40 steps, about 2 s.
	/// </summary>
	IEnumerator changeValueDecalTexture(float finalvalue)
	{
		Color abc = bodyrenderer.materials[1].GetColor("_TintColor");
		float initialvalue=abc.a;
		// The loop condition reads the alpha back from the material each time, while the
		// increments come from the local copy.
		while(bodyrenderer.materials[1].GetColor("_TintColor").a<finalvalue)
		{
			initialvalue+=0.025f;
			bodyrenderer.materials[1].SetColor("_TintColor", new Color(0.62f,0.62f,0.62f,initialvalue));
			yield return new WaitForSeconds(0.05f);
		}
    }

	void changeDecalTextureToZombie()
	{
		if(zombieTexture)
		{
			bodyrenderer.materials[1].mainTexture=zombieTexture;
		}
	}

    /// <summary>
    /// Stops the human and plays the bite, then starts the blood 0.5 s later. Turning into a zombie
    /// only happens when more than one human death is allowed and this one still fits: with 3
    /// allowed and 2 reached, 3 &lt;= 3 converts; with 3 reached it does not.
    /// </summary>
    public void atacado(Vector3 target)
    {
        Debug.Log(transform.name+" atacado!");
		targetspeed=0;
        anim.SetBool("iszombie",false);
        anim.SetTrigger("mordido");
		Invoke("salesangre",0.5f);
        // The decal texture is switched and the conversion and bite camera are scheduled only
        // inside this limit.
        if(LoadMission.human_died_permitted>1)
        {
            if(DeadHunter.humanos_alcanzados+1<=LoadMission.human_died_permitted)
            {
				changeDecalTextureToZombie();
				Invoke("humano_to_zombie",3);
                Invoke("activarCamaraMordido", 1);
            }
        }
    }
    /// <summary>
    /// The coroutine is started by name with a final alpha of 1. The blood effect is parented to
    /// hombro1 so it follows the body, and it is hidden again after 6 s.
    /// </summary>
    void salesangre()
    {
		StartCoroutine("changeValueDecalTexture",1);
		if(bloodbiter && DeadHunter.show_bloodfx)
		{
			bloodbiter.SetActive(true);
            bloodbiter.transform.parent = hombro1;
		}
		Invoke("endsalesangre",6);
    }

	void endsalesangre()
	{
		if(bloodbiter)
		{
			bloodbiter.SetActive(false);
		}
	}

    /// <summary>
    /// Leaves early in multiplayer-zombie mode, scene preview or after the game ends. Otherwise it
    /// moves this character from the human lists of createmutantes into the zombie lists.
    /// </summary>
    void humano_to_zombie()
    {
		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
		{
			return;
		}
		if (DeadHunter.MODE_SCENEPREVIEW)
		{
			return;
		}
        //CUANDO empieza este metodo el humano se ha convertido en zombie
        if (autofirecs.endgame)
        {
            return;
        }
        Debug.Log("se convierte en zombie!");
        createmutantes cm= FindObjectOfType<createmutantes>();
        if(cm)
        {
            // The index is read before Remove, so the three warning lists, which run parallel to
            // humanPersonControl, drop the matching entry.
            int indexofperson=cm.humanPersonControl.IndexOf(this);
            cm.humanPersonControl.Remove(this);
            cm.zombiesPersonControl.Add(this);
            cm.humanstr.Remove(transform);
            cm.zombiestr.Add(transform);
            cm.human_warnings.RemoveAt(indexofperson);
            cm.warnings_orientations.RemoveAt(indexofperson);
            cm.warnings_orientations_w.RemoveAt(indexofperson);
            isobjetive=1;
            autofirecs.add_zombie_panels_zombies();
            enable_human_extremidades();
        }

        anim.SetBool("iszombie", true);
        isdead = false;
        // The rise trigger follows 5 s after the animator switches to zombie mode.
        Invoke("humano_to_zombie_2",5);
    }

    void humano_to_zombie_2()
    {
        anim.SetTrigger("upandzombie");
    }

    void activarCamaraMordido()
    {
        if(autofirecs)
        {
			// Offsets the bite camera from the character's position.
			autofirecs.activarCamMordido( tr.position + new Vector3(-2, 18,-20));
        }
    }
	
	/// <summary>
	/// A multiplier of 0 adds no damage. For a human the ragdoll branch is still taken, because
	/// ishuman is true during the call and is only cleared afterwards.
	/// </summary>
	void muere()
	{
		activaBody(100,0,Vector3.zero,centro,tr.position,3);
		ishuman=false;
	}

	/// <summary>
	/// Starts an attack only with a target and no attack already running. Movement stops, and
	/// DelaySpeed brings the target speed back after 5 s unless a wait is already running. The
	/// "ataca" flag is cleared after 5 s.
	/// </summary>
	public void action_attack()
	{
		if(DeadHunter.MODE_SCENEPREVIEW)
		{
			return;
		}
		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
		{
			return;
		}
		autofirecs.lastzombiemordiendo_pos=tr.position;//for smartcamara
		if(targetOfthePerson!=null && !anim.GetBool("ataca"))
		{
			anim.SetBool("ataca",true);
			actualspeed=0f;
			if(!iswaittime)
			{
				StartCoroutine(DelaySpeed(0f, targetspeed, 5));//si pongo un valor mayor va a tktd la velocidad del personaje
			}
			if(additional_fx && audio_attack_zombies.Length>0 && bodyrenderer.isVisible && DeadHunter.status_game == 2 && DeadHunter.effects_volumen>0)
			{
				additional_fx.PlayOneShot(audio_attack_zombies[Random.Range(0,audio_attack_zombies.Length)], 0.75f);
			}
            Invoke("continue_walk_after_attack", 5f);//5 segundos aproximadamente son los que dura el ataque, depués se debe dar a continuar con el ataque
		}
	}	

	/// <summary>
	/// Runs once per dog attack until action_dog_off clears it after DeadHunter.action_dog_time.
	/// </summary>
	public void action_dog_on()
	{
		if(!dog_attacking)
		{
			StartCoroutine(DelaySpeed(0f, targetspeed, DeadHunter.action_dog_time));
			actualspeed=0f;
			anim.SetInteger("typezombieaction",1);
			anim.SetBool("ataca",true);
			Invoke("action_dog_off",DeadHunter.action_dog_time);
			// Applies 15% of damage_objetive as a chest hit only while damage is below 80%. With
			// an objective of 100, damage 70 becomes 85 and the character stays alive. At 80 or
			// more, no damage is added.
			if(damage < damage_objetive*0.8f)
			{
                activaBody(damage_objetive * 0.15f, 1f, transform.forward, pecho, pecho.position, 1);
            }
			dog_attacking=true;
		}
	}

	public void action_dog_off()
	{
		anim.SetBool("ataca",false);
		dog_attacking=false;
	}

	void continue_walk_after_attack()
	{
		anim.SetBool("ataca", false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Copying the linked transform comes before the freeze check, so a linked character
		// follows even while frozen.
		if(linkMovementBool)
		{
			tr.position=linkMovementTransform.position;
			if(linkRotationBool)
			{
				tr.rotation = linkMovementTransform.rotation;
			}
		}
		// After the game ends, the character only stops being active once its speed has reached 0.
		if(findejuego && actualspeed==0)
		{
			isActive=false;
		}
        // A frozen character skips all state checks, speed easing and movement.
        if (isfreezeAnimation)
            return;
		currentBaseState = anim.GetCurrentAnimatorStateInfo(0);	
		
	    nextBaseState = anim.GetNextAnimatorStateInfo(0);
        // The human look cycle starts once, on entering the alert idle state.
        if (currentBaseState.nameHash == idleAlertaState && ishumanlooking == false && ishuman == true)
        {
            ishumanlooking = true;
            changehumanlook();
        }
		// Entering agony schedules a single conversion after 0.2 s. ishumanatacado prevents
		// repeats.
		if(currentBaseState.nameHash==agonyState)
        {
            if (ishumanatacado == false)
            {
                ishumanatacado=true;
                Invoke("convierteenzombie",0.2f);

            }
        }
        if (person_actual_type == 1)//zombie andando
        {
            //mientras anda no se mueve
            actualspeed=0;
        }
        // The bitten scream marks the character dead, which stops waypoint movement, and converts
        // it after 0.75 s.
        if (currentBaseState.nameHash == humanmordidoScreamState)
        {
            if (ishumanatacado == false)
            {
                ishumanatacado=true;
                isdead = true;
                Invoke("convierteenzombie", 0.75f);
            }
        }
        // Scheduled on every frame the state is active; zombietype2 only changes a type that is
        // still 1.
        if (currentBaseState.nameHash == zombieinitialScreamState)
        {
            Invoke("zombietype2",2);
        }
        if (currentBaseState.nameHash == zombieMuerdeState || currentBaseState.nameHash == zombieAttackState)
        {
            if (iszombieattacking == false)
            {
                iszombieattacking =true;
            }
        }
        // With no target the speed eases to 0.
        if(targetOfthePerson==null)
        {
            targetspeed = 0;
        }
		if(isActive)
        {
			// Speed changes at 0.5 units per second, or 2 for a human coming to a stop. From speed
			// 1, a human stops in 0.5 s and a zombie in 2 s.
			float priority=0.5f;
            if(targetspeed==0 && ishuman)
            {
                priority = 2;
            }
			actualspeed=Mathf.MoveTowards(actualspeed,targetspeed,priority*Time.deltaTime);//hace que lentamente vaya tomando un valor determinado
            anim.SetFloat("speed",actualspeed);
        }
		bool donewaittime=false;
		Transform usedtransform=tr;
		if(islinktobarco)
		{
			usedtransform=barcotransf;
		}

        // Movement runs on barcotransf when the character rides a boat and on its own transform
        // otherwise.
        if (targetOfthePerson && !isdead)
        {
			Vector3 nextDirection = new Vector3(targetOfthePerson.position.x , usedtransform.position.y ,targetOfthePerson.position.z);
            // Reaching the front waypoint within a squared distance of 0.5 (about 0.71 units)
            // removes it, applies its wait time and advances the spawn id.
            if (waypoints_intermedios.Count > 0)
            {
                Vector3 relativePos = waypoints_intermedios[0].position - usedtransform.position;
                float sqrDist = relativePos.sqrMagnitude;
                sqrDistmax = sqrDist;
                if (sqrDist < 0.5f)
                {                        
					waypoints_intermedios.RemoveAt(0);
					if(islinktobarco)
					{
						donewaittime=true;
					}
					// A positive wait holds the speed at 0 for that many seconds through
					// DelaySpeed.
					if (waittimes[0] > 0)
                    {
                        StartCoroutine(DelaySpeed(0f, targetspeed, waittimes[0]));
                    }
                    waittimes.RemoveAt(0);
                    spawnIDs.RemoveAt(0);
					actual_spawnID=spawnIDs[0];
                }
            }
            else
            {
                Vector3 relativePos = targetOfthePerson.position - usedtransform.position;
                float sqrDist = relativePos.sqrMagnitude;
                sqrDistmax = sqrDist;
                // The final target counts as reached within a squared distance of 0.2 (about 0.45
                // units). The target is then cleared and the last spawn id is kept.
                if (sqrDist < 0.2f)
                {
                    actual_spawnID = spawnIDs[spawnIDs.Count-1];
                    targetOfthePerson = null;
                    targetspeed = 0;
                }
            }

            // While still on the first spawn, the distance used for the death camera is measured
            // from initialpos instead.
            if (initial_spawnID == spawnIDs[0])
            {
                Vector3 relativePos = initialpos.position - usedtransform.position;
                float sqrDist = relativePos.sqrMagnitude;
                sqrDistmax = sqrDist;
            }

            if (waypoints_intermedios.Count > 0)
            {
                Vector3 newpointforcalculatenextDirection = new Vector3(waypoints_intermedios[0].position.x, usedtransform.position.y, waypoints_intermedios[0].position.z);
                nextDirection = newpointforcalculatenextDirection;
            }
            // A squared distance under 15 (about 3.9 units) turns the death camera on.
            if (sqrDistmax < 15)
            {
                activar_cam_muerte = true;
            }
            else
            {
                activar_cam_muerte = false;
            }
            // para subir por escaleras cambio el "y"
            nextDirection = new Vector3(nextDirection.x, posY, nextDirection.z);
            usedtransform.position = Vector3.MoveTowards(usedtransform.position, nextDirection, Time.deltaTime * actualspeed* multiplier_speed_transform);
            // Height is eased only when it is more than 0.05 off the ground and not on a boat.
            if (Mathf.Abs(usedtransform.position.y - posY) > 0.05f && !islinktobarco )
            {
                usedtransform.position = Vector3.Lerp(usedtransform.position, new Vector3(usedtransform.position.x, nextDirection.y, usedtransform.position.z), Time.deltaTime * rapidezYaxis);
            }
			if(!islinktobarco)
			{
	            Vector3 directionNpc = nextDirection - usedtransform.position;
	            Quaternion rotationNpc = Quaternion.LookRotation(directionNpc);
	            // The blend factor is actualspeed × 0.5 per frame and does not depend on time. At
	            // speed 2 or more it turns fully in one frame, and at 0 it doesn't turn.
	            usedtransform.rotation = Quaternion.Lerp(usedtransform.rotation, rotationNpc, actualspeed * 0.5f);
			}
			else
			{
				// A boat turns toward the next point once when first linked, and again right after
				// each waypoint stop.
				barcotransf.position=usedtransform.position;
				if(!is_linkbarco_rotation)
				{
					is_linkbarco_rotation=true;
					usedtransform.LookAt(nextDirection);
				}
				if(donewaittime)
				{
					donewaittime=false;
					usedtransform.LookAt(nextDirection);
				}
			}
			// The character copies the moved transform, which matters when usedtransform is the
			// boat.
			tr.position=usedtransform.position;
			tr.rotation=usedtransform.rotation;
			
	
        }
        else
        {//si el personaje va a comunicar que no hay mas puntos a recorrer entonces ctiva la camara de la muerte en los informes de muertes
            // Once there is no target or the character is dead, the death camera stays available.
            activar_cam_muerte = true;
			if(islinktobarco)
			{
				tr.position=barcotransf.position;
			}
        }
        // progressbar
        if (progressBar.Value < 1)
        {
            updateprogressbar();
        }
	}

    void zombietype2()
    {
        if(person_actual_type==1)
        {
            person_actual_type=2;
        }
    }
	
	/// <summary>
	/// Casts from 1 unit above the pivot, 100 units down, against onlyRaycast only. A miss leaves
	/// posY unchanged.
	/// </summary>
	void rayYaxis()

	{
		Ray ray = new Ray(tr.position+Vector3.up, -Vector3.up);
		RaycastHit hit=new RaycastHit();
		if (Physics.Raycast(ray, out hit, 100, onlyRaycast))
		{
			Debug.DrawLine(ray.origin,hit.point, Color.red);
				// Hits closer than 0.15 to the ray origin are ignored, so posY keeps its old
				// value.
				if (  hit.distance > 0.15f) {
		        posY=hit.point.y;
        	}
        }
	}

    /// <summary>
    /// Above a visible pumpkin the bar sits at a fixed offset from centro. Outside the editor modes
    /// it also turns to face the player camera.
    /// </summary>
    void updateprogressbar()
    {
		// The offset is 0.25 to the side and 1.5 up in world space.
		if(calabaza && calabaza.activeSelf)
		{
			progressBar.transform.position=centro.position+new Vector3(0.25f,1.5f,0);
		}

        // cameramain is only looked up outside the editor modes. There it stays null, and the bar
        // is not turned.
        if(cameramain)
        {
            progressBar.transform.LookAt(cameramain.transform);
        }
    }

    void stoptoattack()
    {
        anim.SetBool("ataca",false);
    }

	/// <summary>
	/// Turns the character into a zombie standing still. Preview mode skips it. The attack report
	/// to autofirecs goes out only once and only while the character is still human.
	/// </summary>
	void convierteenzombie()
	{
		if(DeadHunter.MODE_SCENEPREVIEW)
		{
			return;
		}
		// ishuman is cleared below, so this check only holds the first time.
		if(!sendtoautofire && ishuman)
		{
			if(autofirecs)
			{
                autofirecs.humano_atacado();
			}
			sendtoautofire=true;
		}

        ishumanatacado = true;
        ishumanlooking = false;
        ishuman = false;
        anim.SetBool("iszombie",true);
        anim.SetFloat("speed",0f);
        targetspeed=0;
	}

    /// <summary>
    /// While ishumanlooking stays true, it reschedules itself every 2 to 4 s and picks a random
    /// human action (0 to 3) in the alert, watching or scared states. Conversion clears the flag,
    /// which ends the chain.
    /// </summary>
    void changehumanlook()
    {
        if (currentBaseState.nameHash == idleAlertaState || currentBaseState.nameHash == mirandoState || currentBaseState.nameHash == asustadoState)
        { 
			anim.SetInteger("typehumanaction", Random.Range(0,4));
        }
        // The reschedule does not depend on the current state, only on the flag.
        if(ishumanlooking)
        {
            Invoke("changehumanlook", Random.Range(2f, 4f));
        }
    }

    //changes
    void changespeed(float newspeed)
    {
		targetspeed=newspeed;
	}

	/// <summary>
	/// Holds targetspeed at initialspeed for timetowait seconds, then sets finalspeed. finalspeed
	/// is the value passed in at the start, not the speed at the end.
	/// </summary>
	IEnumerator DelaySpeed(float initialspeed, float finalspeed, float timetowait)
	{
		// Only one wait runs at a time. A call made while another is waiting does nothing.
		if(!delayingspeed)
		{
            anim.ResetTrigger("scream");
            delayingspeed=true;
            iswaittime=true;
            targetspeed = initialspeed;
            yield return new WaitForSeconds(timetowait);
            iswaittime=false;
            delayingspeed =false;
			// A character that died or reached the damage limit during the wait keeps the held
			// speed.
			if(!isdead && damage < damage_objetive)
			{
				targetspeed=finalspeed;
			}
		}
		else
		{
			yield return null;
		}
    }

	public void tellme(string mytext)
	{
	}

    /// <summary>
    /// Only the target speed changes here. Update then eases actualspeed toward it.
    /// </summary>
    public void changeSpeedAndAnimation(float newspeed,float speedanimation)
    {
        changespeed(newspeed);
    }
    /// <summary>
    /// Turning it on saves the animator speed and applies DeadHunter.SpeedSlowMotions to both the
    /// animator and movement. Turning it off restores both and reschedules a start that has not
    /// happened yet.
    /// </summary>
    public void updateSpeedAnimation(bool activate)
    {
        if (activate)
		{
			if (anim)
			{
                old_anim_speed_beforespankys = anim.speed;
				anim.speed = DeadHunter.SpeedSlowMotions ;
                isSpankyactive = true;
                timeStartSpanky = Time.time;
			}
            multiplier_speed_transform = DeadHunter.SpeedSlowMotions;
		}
		else
		{
            if (anim)
            {
                anim.speed = old_anim_speed_beforespankys;
                isSpankyactive = false;
                // The remaining time is counted from activation. With rise 2, walk 3 and slow
                // motion starting 1.5 s in, the walk is rescheduled after 3.5 s and the rise after
                // 0.5 s.
                if (!start_to_walk_done)
                {
                    CancelInvoke("starttowalk");
                    // A negative result makes Invoke fire on the next frame.
                    float timeout = start_to_up + start_to_walk - (timeStartSpanky - timeStartScript);
                    Debug.Log(transform.name + " empezara a andar en:" + timeout);
                    Invoke("starttowalk", timeout);
                    if (!start_to_up_done && !ishuman )
                    {
                        // Humans never rise, so only zombies with a pending rise get it
                        // rescheduled.
                        timeout = start_to_up - (timeStartSpanky - timeStartScript);
                        Invoke("upzombie_action", timeout);
                        Debug.Log(transform.name + " empezara a levantarse en:" + timeout);
                    }
                    timeStartSpanky = 0;
                    timeStartwalkWhenSpanky = 0;
                }
            }
            multiplier_speed_transform = 1f;
        }
    }
    public void slowmotion_die()
	{
	}
	/// <summary>
	/// Sets the animator speed to 0 and makes Update return early. The freeze time is only recorded
	/// while a rise or walk is still pending.
	/// </summary>
	public void freeze_animation()
	{
		if(anim)
        {
            // unfreeze_animation needs this time stamp to work out the remaining delays.
            if (!start_to_walk_done || !start_to_up_done)
            {
                timeStartFreezeAnimation = Time.time;// aqui se congela y que no esoty caminando
            }
			old_anim_speed=anim.speed;
			anim.speed=0;
            isfreezeAnimation = true;
        }
	}
	/// <summary>
	/// Reschedules any start that did not happen, then restores the animator speed saved by
	/// freeze_animation. Call it only after freeze_animation.
	/// </summary>
	public void unfreeze_animation()
	{
        if (anim)
		{
            if (!start_to_walk_done)
            {
                CancelInvoke("starttowalk");//se hacia por aqui si estaba caminnando
                // A nonzero stamp means starttowalk fell due during the freeze. It is rescheduled
                // after the time that had passed between the freeze and that moment.
                if(timeStarttowalkWhenFreeze!=0)
                {
                    Invoke("starttowalk", timeStarttowalkWhenFreeze - timeStartFreezeAnimation);                
                }
                else
                {
                    // Otherwise the rescheduled delay is the full delay minus the time elapsed
                    // before the freeze. Rise 2 and walk 3 with a freeze 1 s after activation give
                    // 4 s.
                    Invoke("starttowalk", start_to_up + start_to_walk - (timeStartFreezeAnimation - timeStartScript)); 
                }
            }
            if (!start_to_up_done)
            {
                CancelInvoke("upzombie_action");//se hacia por aqui si estaba caminnando
                if (timeStarttoUpWhenFreeze != 0)
                {
                    Invoke("upzombie_action", timeStarttoUpWhenFreeze - timeStartFreezeAnimation);
                }
                else
                {
                    Invoke("upzombie_action", start_to_up - (timeStartFreezeAnimation - timeStartScript));
                }
            }
                anim.speed = old_anim_speed;
                isfreezeAnimation = false;

        }
	}

    /// <summary>
    /// Puts every child rigidbody to sleep and makes it kinematic, so the ragdoll stays where it
    /// lies.
    /// </summary>
    void desactivaBody()
    {
        Rigidbody[] bodyparts = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody bodypart in bodyparts)
        {
            bodypart.transform.rigidbody.Sleep();
            bodypart.transform.rigidbody.isKinematic = true;
        }
        // The body is destroyed after DeadHunter.time_to_destroy_zombies_fired seconds.
        Invoke("hidemutante", DeadHunter.time_to_destroy_zombies_fired);
    }
	
    void hidemutante()
    {
		Destroy(gameObject);
    }

    /// <summary>
    /// Zone 1 also knocks the hat off, once. A zombie whose new total stays below damage_objetive
    /// takes a hit reaction. Anything else, including any human, turns into a ragdoll once.
    /// </summary>
    public void activaBody(float damageShoot, float multiplier,Vector3 fuerza, Transform objeto, Vector3 punto,int zonebody)
    {
        // Danos cabeza, pecho, abdomen sirve para disparos mortales
        // BRAZOS-PIERNAS tambien  contabilizan
        if(zonebody==1)
        {
            // The hat gets its own collider and rigidbody and is pushed with 15 times the shot
            // force.
            if(sombrerofuera==false)
            {
                if(sombrero)
                {
                    Debug.Log("disparo en el sombrero!!");
                    sombrero.transform.parent = null;
                    sombrero.AddComponent("BoxCollider");
                    sombrero.AddComponent("Rigidbody");
                    sombrero.rigidbody.AddForceAtPosition(15f * fuerza, punto, ForceMode.Impulse);
                    sombrerofuera=true;
                }
            }
        }
        // primero la recibe el dueñete que la disparon
        if (damageShoot * multiplier + damage < damage_objetive && !ishuman) // No debeerias ser muerto
        {
            // With objective 100, damage 40 and a shot of 30 × 1, the total becomes 70, the bar
            // shows 0.3 and the target speed drops by 0.1.
            damage += damageShoot * multiplier;
            updateprogressbar();
            progressBar.gameObject.SetActive(true);            
            // Min keeps the bar from going negative.
            progressBar.Value = 1 - Mathf.Min(1, damage / damage_objetive);
            // Past half the objective, each hit slows the character by 0.1 as long as its target
            // speed is at least 0.2.
            if (damage > 0.5f * damage_objetive)
            {
                if (targetspeed >= 0.2f)
                {
                    targetspeed -= 0.1f;
                }
            }
            // Zones 1 and 3, or damage over a quarter of the objective, also pause an active
            // character for 1.9 s.
            if (zonebody == 1 || zonebody == 3 || damage > 0.25f * damage_objetive)
            {
                anim.SetTrigger("zombiehit");
					if(isActive)
					{
                    	StartCoroutine(DelaySpeed(0f,targetspeed,1.9f));
					}
            }
			else
			{
				anim.SetTrigger("zombiehit");
			}
			// Injury sounds need a visible zombie during play and are spaced at least 0.5 s apart.
			if(additional_fx && audio_injures_zombies.Length>0 && bodyrenderer.isVisible && DeadHunter.status_game == 2 && DeadHunter.effects_volumen>0 && time_sound_injures+0.5f<Time.timeSinceLevelLoad)
			{
				time_sound_injures=Time.timeSinceLevelLoad;
				additional_fx.PlayOneShot(audio_injures_zombies[Random.Range(0,audio_injures_zombies.Length)], 0.5f);
			}
        }
        else
        {            // luego el otro puede llamar a esta funcion a través del raycast del arma
            // The ragdoll is built only once. Later hits on a ragdoll do nothing.
            if (!isRigidbodyActivated)
            {
                if(calabaza && calabaza.activeSelf)
                {
                    // A visible pumpkin takes the neck's place, so the head rigidbody and joint go
                    // on the pumpkin.
                    cuello=calabaza.transform;
                }
				linkMovementBool=false;
                progressBar.Value = 0f;
                if (ishuman)
                {
                    enable_human_extremidades();
                }
                isRigidbodyActivated = true;
                // Each parent's rigidbody is created before the child joint links to it. Hips and
                // chest attach to centro, legs to hips, neck and shoulders to chest, and arms to
                // shoulders.
                centro.gameObject.AddComponent("Rigidbody");
                cadera1.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint1 = cadera1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint1.connectedBody = centro.rigidbody;
                cadera2.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint2 = cadera2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint2.connectedBody = centro.rigidbody;
                pierna1.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint7 = pierna1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint7.connectedBody = cadera1.rigidbody;
                pierna2.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint5 = pierna2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint5.connectedBody = cadera2.rigidbody;
                pecho.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint3 = pecho.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint3.connectedBody = centro.rigidbody;
                cuello.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint4 = cuello.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint4.connectedBody = pecho.rigidbody;
                hombro1.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint8 = hombro1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint8.connectedBody = pecho.rigidbody;
                hombro2.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint6 = hombro2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint6.connectedBody = pecho.rigidbody;
                brazo1.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint9 = brazo1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint9.connectedBody = hombro1.rigidbody;
                brazo2.gameObject.AddComponent("Rigidbody");
                CharacterJoint joint10 = brazo2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                joint10.connectedBody = hombro2.rigidbody;

                //Aply force objetc
                Rigidbody rigidbodyparteescogida = objeto.GetComponent<Rigidbody>();
                if (rigidbodyparteescogida)
                {
                    rigidbodyparteescogida.AddForceAtPosition(35f * fuerza, punto, ForceMode.Impulse);
                }
                progressBar.gameObject.SetActive(false);
				// The animator is turned off so physics alone moves the bones.
				anim.enabled = false;
                isdead = true;
                // After 4 s desactivaBody freezes the ragdoll and starts the countdown to its
                // removal.
                Invoke("desactivaBody", 4);// invoca el método que desactiva el cuerpo rigidbody
                if (additional_fx && audio_dead_zombies.Length > 0 && bodyrenderer.isVisible && !ishuman && DeadHunter.effects_volumen>0)
                {
                    additional_fx.PlayOneShot(audio_dead_zombies[Random.Range(0, audio_dead_zombies.Length)], 0.75f);
                }
			}

        }
    }

    /// <summary>
    /// Brings a ragdoll back to animated life. The pending freeze is cancelled, the root is moved
    /// to the chest position, and the rise trigger plays once the animator is back on.
    /// </summary>
    public void DesactivaTempBody()
    {
        if (isRigidbodyActivated)
		{
            Debug.Log("anim.rootPosition:"+ anim.rootPosition);
			CancelInvoke("desactivaBody");
	        isRigidbodyActivated = false;
	        rayYaxis();
			// The root goes to the chest's position because the chest has moved away from the
			// character's transform during the ragdoll.
			anim.rootPosition=pecho.position;
	        tr.position = pecho.position;
	        Debug.Log("anim.rootPosition:"+ anim.rootPosition);

	        anim.SetTrigger("upandzombie");
	        anim.enabled = true;
	        rayYaxis();
		}
    }
}
