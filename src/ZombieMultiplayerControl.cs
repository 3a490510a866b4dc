/*
 * Runs a player-controlled zombie through a timed round. Joystick input in Update moves and turns
 * it toward a target point, and a repeating ground raycast keeps it at floor height. A sniper loop
 * fires at it with an accuracy that depends on how close detected humans are. Biting adds time,
 * humano_mordido counts toward humanos_maximo, and running out of life, time or humans leads into
 * a two-step end panel. Hits, traps and death turn the skeleton into a ragdoll that traps later
 * undo. Comenzar sets isPlaying, which Update and activarFrancotirador wait for.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieMultiplayerControl : MonoBehaviour
{
    public UltimateJoystick myjoystick;
    public GameObject CanvasObj;
    public GameObject JoystickOBJ;
    /// <summary>
    /// Stays false until Comenzar. Update does nothing and activarFrancotirador refuses to start
    /// while it is false.
    /// </summary>
    private bool isPlaying = false; // empieza el juego!
    public GameObject beZombieUI_initial;
    public createmutantes mycreatemutantes;
    public GameObject beZombieUI;
    private FingerManager myfingermanager;
    public Animator anim;
    public AnimatorStateInfo currentBaseState;
    private AnimatorStateInfo nextBaseState;
    public float life = 100;
    private float posY;
    public Transform tr;
    public Transform actualtarget;
    public List<Transform> waypoints;
    /// <summary>
    /// Update sets this from the joystick's y axis each frame: 3 per unit when walking and 4.5 when
    /// running. It is clamped at 0, so pulling back never moves the zombie backwards.
    /// </summary>
    public float actualspeed; //-0.2f a 8 f;
    private float multiplier_speed_transform = 1f;
    /// <summary>
    /// Rate used to lerp the height toward posY when the zombie is more than 5 cm off it.
    /// </summary>
    private float rapidezYaxis = 10f;
    private float sqrDistmax = 10f;
    public LayerMask onlyRaycast;
    public bool isDead = false;
    public Renderer bodyrenderer;
    public SkinnedMeshRenderer meshrenderer;
    public Mesh[] human_bodies;
    public Texture[] zombie_maintextures;
    public int cuerpo_id = 0;

    public tk2dTextMesh timeCounterdownText;
    public tk2dTextMesh humanos_mordidos_ui;
    public int humanos_maximo;
    public int humanos_mordidos;
    /// <summary>
    /// Seconds left in the round. counterdown takes one off each second, and addExtraTime raises it
    /// but caps it at 120.
    /// </summary>
    public int TimerCounterDown = 95;
    /// <summary>
    /// Seconds elapsed since Comenzar started the countdown.
    /// </summary>
    public int TimeSurvive = 0;
    public GameObject humano_mordido_signalUI;
    public tk2dUIProgressBar progressBar;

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
    public Transform targetCam;
    public GameObject timeextraSMS;

    public GameObject PreEndGame;
    public tk2dTextMesh PreEndGame_text;

    public AudioSource music;
    public AudioSource fx_sound;
    public AudioClip disparo_clip;
    public AudioClip zombie_sound;
    public AudioClip zombie_morder;
    public AudioClip zombie_dead;
    public AudioClip extratime_sound;

    public GameObject alert_sniper_obj;
    public tk2dBaseSprite alert_sniper_sprite;
    public LayerMask francotiradorRaycast;
    public Vector3 francotiradorIA_position;
    public tk2dTextMesh extraTimeText;
    public GameObject concreteSplatter;
    public GameObject bloodSplatter;

    public bool francotiradorActivado = false;
    private bool estamordiendo = false;
    private bool avanzar = false;
    private float offsetMove = 0f;
    private bool esta_corriendo = false;
    private bool isRigidbodyActivated = false;
    /// <summary>
    /// Built on the first call to activaBody. Later activations and recoveries only toggle
    /// isKinematic on these bodies instead of adding components again.
    /// </summary>
    private List<Rigidbody> myzombierigidbodys;
    /// <summary>
    /// Set by show_endpanel so the end sequence runs once, even if death, timeout and completion
    /// all trigger it.
    /// </summary>
    private bool unfinal = false;

    public List<BeZombieDetectorHuman> myhumandetectors = new List<BeZombieDetectorHuman>();
    public int francotiradorNivelPrecision = 1; // 1:facil, 2: medio, 3: llebue
    /// <summary>
    /// Seconds left on the speed booster. check_booster counts it down once per second.
    /// </summary>
    private int tiempo_booster = 10;

    void Awake()
    {
        // Detaching these objects keeps them at their world position so they no longer follow the
        // zombie's transform.
        CanvasObj.transform.parent = null;
        JoystickOBJ.SetActive(false);
        beZombieUI.transform.parent = null;
        beZombieUI_initial.transform.parent = null;
        beZombieUI.SetActive(false);
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("iszombie", true);
        // ray en el origen detecta el nivel raycas inicial
        InvokeRepeating("rayYaxis", 2.2f, 0.2f);
        rayYaxis();
        update_humanos_mordidos_ui();
        timeCounterdownText.text = TimerCounterDown + "s";
        timeCounterdownText.Commit();
        // Starts a breathing loop that reschedules itself every 3 to 10 s for the life of this
        // component.
        Invoke("zombiesoundbreath", UnityEngine.Random.Range(1f, 5f));
    }

    private void zombiesoundbreath()
    {
        fx_sound.PlayOneShot(zombie_sound, DeadHunter.effects_volumen);
        Invoke("zombiesoundbreath", UnityEngine.Random.Range(3f, 10f));
    }

    private void Comenzar()
    {
        isPlaying = true;
        JoystickOBJ.SetActive(true);
        beZombieUI.SetActive(true);
        Destroy(beZombieUI_initial);
        // The countdown ticks every second, starting one second after play begins.
        InvokeRepeating("counterdown", 1f, 1f);
        if (mycreatemutantes) {
            mycreatemutantes.activarZombies();
        }
    }

    public void addExtraTime(int segundosadd)
    {
        fx_sound.PlayOneShot(extratime_sound, DeadHunter.effects_volumen);
        timeextraSMS.SetActive(true);
        TimerCounterDown += segundosadd;
        // Caps the clock. For example, 115 s plus 10 s gives 125, which is cut to 120.
        TimerCounterDown = Mathf.Min(120, TimerCounterDown);
        timeCounterdownText.text = TimerCounterDown + "s";
        timeCounterdownText.Commit();
        extraTimeText.text = "+" + segundosadd + "s";
        extraTimeText.Commit();
        Invoke("hideExtraTime", 3);
    }

    private void hideExtraTime()
    {
        timeextraSMS.SetActive(false);
    }

    private void counterdown() // se llama cada segundo
    {
        TimerCounterDown--;
        TimeSurvive++;
        // At zero the countdown and sniper loops both stop. The zombie collapses with an upward
        // push on centro, and the end panel opens. The label below still refreshes and shows the
        // final value.
        if (TimerCounterDown <= 0)
        {
            CancelInvoke("counterdown");
            isDead = true;
            CancelInvoke("francotirador_dispara");
            activaBody(Vector3.up, centro.transform, centro.position);
            show_endpanel();
        }
        timeCounterdownText.text = TimerCounterDown + "s";
        timeCounterdownText.Commit();
    }

    public void booster_life()
    {
        if (isDead) {
            return;
        }
        // Adds 25 life and caps it at 100, so 90 becomes 100, not 115. Dead zombies gain nothing.
        life += 25f;
        life = Mathf.Min(100, life);
        updateprogressbar();
    }

    private void updateprogressbar()
    {
        // The bar is hidden at full health and shown otherwise. Its value is life/100 clamped at
        // 0, so life -20 shows an empty bar.
        if (life >= 100)
        {
            progressBar.gameObject.SetActive(false);
        }
        else if (!progressBar.gameObject.activeSelf)
        {
            progressBar.gameObject.SetActive(true);
        }
        progressBar.Value = Mathf.Max(0, life / 100);
    }

    public void activarFrancotirador()
    {
        if (!isPlaying) {
            return;
        }
        // The flag means only one chain of francotirador_dispara calls can start. The first shot
        // comes after one second.
        if (!francotiradorActivado)
        {
            francotiradorActivado = true;
            Invoke("francotirador_dispara", 1f);
        }
    }

    public void francotirador_dispara()
    {
        // 0 - no hay humanos detectados
        // 1 - hay al menos un humano detectado al otro lado
        // 2 - hay al menos un humano detectado al otro lado a menos de 10 metros
        // 3 - hay al menos un humano detectado mas cerca de 4 metros
        // 4 - hay al menos un humano detectado mas cerca de 1 metros
        int level = 0;
        // level becomes the highest warning among all detectors. An empty list leaves it at 0, the
        // least accurate case.
        foreach (BeZombieDetectorHuman dhum in myhumandetectors)
        {
            if (dhum.level_warning > level)
            {
                level = dhum.level_warning;
            }
        }
        bool disparado = false;
        // At level 3 or above the shot sound plays before the outcome is known. At lower levels
        // only a body hit plays it, below.
        if (level >= 3)
        {
            fx_sound.PlayOneShot(disparo_clip, DeadHunter.effects_volumen*0.5f);
            disparado = true;
        }
        float precision = 10f;
        switch (level)
        {
            case 0:
                precision = 10f; // muy desviado
                alert_sniper_obj.SetActive(false);
                break;
            case 1:
                precision = 8f; // medio desviado
                alert_sniper_obj.SetActive(false);
                break;
            case 2:
                precision = 4f; // no muy desviado
                alert_sniper_obj.SetActive(true);
                alert_sniper_sprite.color = new Color(1f, 1f, 0f, 0.3f);
                break;
            case 3:
                precision = 1f; // disparo bastante bien
                alert_sniper_obj.SetActive(true);
                alert_sniper_sprite.color = new Color(1f, 0.5f, 0f, 0.5f);
                break;
            case 4:
                precision = 0.5f; // disparo perfecto
                alert_sniper_obj.SetActive(true);
                alert_sniper_sprite.color = new Color(1f, 0f, 0f, 0.7f);
                break;
        }
        // The aim point is offset at random by up to ±precision metres on x and z around the
        // zombie, at a height 0.5 to 2.7 m above it. At level 4 that is ±0.5 m; at level 0 it is
        // ±10 m.
        Vector3 objetivo = tr.position + new Vector3(Random.Range(-1f * precision, precision), Random.Range(0.5f, 2.7f), Random.Range(-1f * precision, precision));
        Vector3 direction = objetivo - francotiradorIA_position;
        RaycastHit hit;
        // The ray starts at the sniper position and runs through the aim point, up to 100000
        // units, against the francotiradorRaycast layers only.
        if (Physics.Raycast(francotiradorIA_position, direction.normalized, out hit, 100000, francotiradorRaycast.value))
        {
            BeZombieBodyParameter body = hit.collider.transform.GetComponent<BeZombieBodyParameter>();
            if (body)
            {
                // Each body part scales a base of 40 damage. For example, a multiplier of 2.5
                // deals 100 and kills from full life in one hit.
                float damage = body.damage_multiplier * 40f;
                life -= damage;
                if (!disparado)
                {
                    fx_sound.PlayOneShot(disparo_clip, DeadHunter.effects_volumen * 0.5f);
                    disparado = true;
                }
                Debug.LogWarning("HITINFO:" + hit.transform.name + "  life" + life, transform);
                updateprogressbar();
                GameObject blood = Instantiate(bloodSplatter, hit.point, Quaternion.LookRotation(direction.normalized)) as GameObject;
                if (life <= 0f)
                {
                    Debug.LogWarning("ESTAS MUERTO!");
                    isDead = true;
                    CancelInvoke("francotirador_dispara");
                    // The ragdoll is pushed along the shot direction at 25 times unit length, and
                    // activaBody scales that by 35 again.
                    activaBody(25f * direction.normalized, hit.transform, hit.point);
                    show_endpanel();
                }
                else
                {
                    anim.SetTrigger("zombiehit");
                    fx_sound.PlayOneShot(zombie_dead, DeadHunter.effects_volumen*0.5f);
                }
            }
            else
            {
                // A shot that hits no body part leaves a concrete splatter facing out along the
                // surface normal.
                Quaternion rotation = Quaternion.LookRotation(hit.normal, Vector3.down);
                GameObject splatter = Instantiate(concreteSplatter, hit.point, rotation) as GameObject;
            }
        }
        if (!isDead || !isPlaying)
        {
            // The method reschedules itself, so shots keep coming every 0.5 to 1 s while this
            // condition holds.
            Invoke("francotirador_dispara", Random.Range(0.5f, 1f));
        }
    }

    public void updateBody()
    {
        // cuerpo_id indexes both arrays, so they must have matching order and length. Reading
        // materials returns this renderer's own instances, so the texture change stays on this
        // zombie.
        bodyrenderer.materials[0].mainTexture = zombie_maintextures[cuerpo_id];
        meshrenderer.sharedMesh = human_bodies[cuerpo_id];
    }

    void paso1()
    {
        actualspeed = 3f;
        anim.SetFloat("speed", actualspeed);
    }

    public void humano_mordido()
    {
        humanos_mordidos++;
        update_humanos_mordidos_ui();
        // Uses >= rather than ==, so bites past the goal still call show_endpanel, which its
        // unfinal guard then ignores.
        if (humanos_mordidos>= humanos_maximo) {
            show_endpanel();
        }
    }

    private void update_humanos_mordidos_ui()
    {
        // Shows how many humans are still left to bite, not how many have been bitten.
        humanos_mordidos_ui.text = string.Empty + (humanos_maximo - humanos_mordidos);
        humanos_mordidos_ui.Commit();
    }

    public void muerde()
    {
        if (isDead) {
            return;
        }
        fx_sound.PlayOneShot(zombie_morder, DeadHunter.effects_volumen);
        // A bite stops movement and freezes Update through estamordiendo until dejamorder runs 3 s
        // later. It also adds 10 s to the clock.
        anim.SetBool("ataca", true);
        estamordiendo = true;
        dejar_correr();
        Invoke("dejamorder",3f);
        addExtraTime(10);
        humano_mordido_signalUI.SetActive(true);
    }

    private void dejamorder()
    {
        anim.SetBool("ataca", false);
        estamordiendo = false;
        humano_mordido_signalUI.SetActive(false);
    }

    /// <summary>
    /// Update recomputes avanzar and offsetMove from the joystick on every frame it runs, so values
    /// set by these methods are replaced on the next such frame. esta_corriendo is not recomputed
    /// there.
    /// </summary>
    void andar()
    {
        avanzar = true;
    }

    void dejar_andar()
    {
        avanzar = false;
    }

    void correr()
    {
        avanzar = true;
        esta_corriendo = true;
    }

    void dejar_correr()
    {
        avanzar = false;
        esta_corriendo = false;
    }

    void girar_izquierda()
    {
        offsetMove = -0.5f;
    }

    void girar_derecha()
    {
        offsetMove = 0.5f;
    }

    void dejar_girar()
    {
        offsetMove = 0f;
    }

    public void rebote_moving()
    {
   
    }

    void Update()
    {
        // The character stands still while biting, dead, not yet started, or ragdolled.
        if (estamordiendo || isDead || !isPlaying || isRigidbodyActivated)
        {
            return;
        }
        Vector2 myjoypos = myjoystick.JoystickPosition;
        if (myjoypos != Vector2.zero) // si tenemos que pulsar en pantalla
        {
            avanzar = true;
            if (esta_corriendo)
            {
                // For example, joystick y 0.8 gives speed 3.6 when running and 2.4 when walking. A
                // negative y gives 0.
                actualspeed = Mathf.Max(0, 4.5f*myjoypos.y);
            } else
            {
                actualspeed = Mathf.Max(0, 3f * myjoypos.y);
            }

            // There is a ±0.2 dead zone on x, and the remainder is halved. x = 0.6 gives a 0.2
            // sideways offset, and x = -1 gives -0.4.
            if (myjoypos.x > 0.2f)
            {
                offsetMove = (myjoypos.x-0.2f) * 0.5f;
            } else if (myjoypos.x < -0.2f)
            {
                offsetMove = (myjoypos.x + 0.2f) * 0.5f;
            }else
            {
                offsetMove = 0f;
            }
        }else
        {
            offsetMove = 0f;
            avanzar = false;
        }
        float BlendSpeed = 1;
        if (avanzar)
        {
            BlendSpeed = 1;
            // When advancing, the target is 10 m ahead and shifted sideways to steer. When idle it
            // sits 1 m ahead, so the look rotation still has a direction.
            actualtarget.position = tr.position + tr.forward * 10 + tr.right * offsetMove;
        }
        else
        {
            actualspeed = 0;
            BlendSpeed = 0.125f;
            actualtarget.position = tr.position + tr.forward + tr.right * offsetMove;
        }
        // The target is flattened to the zombie's own height, so facing is computed on the
        // horizontal plane when it isn't advancing.
        Vector3 temp = new Vector3(actualtarget.position.x, tr.position.y, actualtarget.position.z);
        if (avanzar)
        {
            Vector3 VectorDistance = actualtarget.position - tr.position;
            float sqrDist = VectorDistance.sqrMagnitude;
            sqrDistmax = sqrDist;
            if (sqrDist < 0.2f)
            {
                actualspeed = 0;
                anim.SetFloat("speed", actualspeed);
            }
            // While advancing, the target takes the sampled ground height. MoveTowards then moves
            // actualspeed metres per second toward it.
            temp = new Vector3(temp.x, posY, temp.z);
            // animacion de Y axis
            tr.position =Vector3.MoveTowards(tr.position, temp, Time.deltaTime * actualspeed * multiplier_speed_transform);
            // A height gap over 5 cm is also closed by a lerp. At 0.02 s per frame that covers 20%
            // of the gap each frame.
            if (Mathf.Abs(tr.position.y - posY) > 0.05f)
            {
                tr.position = Vector3.Lerp(tr.position, new Vector3(tr.position.x, temp.y, tr.position.z), Time.deltaTime * rapidezYaxis);
            }
        }

        // rotacion solo a destino
        var lookPos = temp - tr.position;
        Quaternion rotation = Quaternion.LookRotation(lookPos);

        // BlendSpeed 1 snaps straight to the new facing. The idle value 0.125 turns 12.5% of the
        // way each frame.
        tr.rotation = Quaternion.Lerp(tr.rotation, rotation, BlendSpeed);
        if (avanzar && !esta_corriendo)
        {
            // Walking caps the animator's speed parameter at 1.5 and plays the animator at 1.5x.
            anim.SetFloat("speed", Mathf.Min(1.5f, actualspeed));
            anim.speed = 1.5f;
        }
        else
        {
            anim.SetFloat("speed", actualspeed);
        }
    }

    void rayYaxis()
    {
        // The ray starts 1 m above the feet and looks down 100 m on onlyRaycast layers. Hits
        // closer than 0.15 m are ignored. A 0.5 m step ahead gives a 0.5 m hit distance and raises
        // posY, but a surface 0.9 m up gives a distance of 0.1 m and is skipped.
        var ray = new Ray(tr.position + Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 100f, onlyRaycast))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            if (hit.distance > 0.15f)
            {
                posY = (hit.point.y);
            }
        }
    }

    public void activaBody(Vector3 fuerza, Transform objeto, Vector3 punto)
    {
        // Repeated calls while ragdolled do nothing, so only the first force of a collapse is
        // applied.
        if (!isRigidbodyActivated)
        {
            targetCam.parent = centro.transform;
            if (myzombierigidbodys == null)
            {
                // Each bone gets a Rigidbody and a CharacterJoint to its parent bone. Hips and
                // chest join centro, legs join hips, neck and shoulders join the chest, and arms
                // join the shoulders. centro is the joint-free root.
                myzombierigidbodys = new List<Rigidbody>();
                centro.gameObject.AddComponent("Rigidbody");
                cadera1.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj1 = cadera1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj1.connectedBody = centro.rigidbody;
                myzombierigidbodys.Add(centro.rigidbody);
                myzombierigidbodys.Add(cadera1.rigidbody);
                cadera2.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj2 = cadera2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj2.connectedBody = centro.rigidbody;
                myzombierigidbodys.Add(cadera2.rigidbody);
                pierna1.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj3 = pierna1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj3.connectedBody = cadera1.rigidbody;
                myzombierigidbodys.Add(pierna1.rigidbody);
                pierna2.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj4 = pierna2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj4.connectedBody = cadera2.rigidbody;
                myzombierigidbodys.Add(pierna2.rigidbody);
                pecho.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj5 = pecho.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj5.connectedBody = centro.rigidbody;
                myzombierigidbodys.Add(pecho.rigidbody);
                cuello.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj6 = cuello.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj6.connectedBody = pecho.rigidbody;
                myzombierigidbodys.Add(cuello.rigidbody);
                hombro1.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj7 = hombro1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj7.connectedBody = pecho.rigidbody;
                myzombierigidbodys.Add(hombro1.rigidbody);
                hombro2.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj8 = hombro2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj8.connectedBody = pecho.rigidbody;
                myzombierigidbodys.Add(hombro2.rigidbody);
                brazo1.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj9 = brazo1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj9.connectedBody = hombro1.rigidbody;
                myzombierigidbodys.Add(brazo1.rigidbody);
                brazo2.gameObject.AddComponent("Rigidbody");
                CharacterJoint myj10 = brazo2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
                myj10.connectedBody = hombro2.rigidbody;
                myzombierigidbodys.Add(brazo2.rigidbody);
            }
            else {
                // On later activations the existing bodies only leave kinematic mode.
                foreach (Rigidbody r in myzombierigidbodys) {
                    r.isKinematic = false;
                }
            }
            progressBar.Value = 0;
            isRigidbodyActivated = true;
            // The impulse is 35 times fuerza at punto, applied only if objeto has a Rigidbody. For
            // example, counterdown's Vector3.up on centro gives a 35-unit upward impulse.
            Rigidbody orb = objeto.GetComponent<Rigidbody>();
            if (orb)
            {
                orb.AddForceAtPosition(35 * fuerza, punto, ForceMode.Impulse);
            }
            progressBar.gameObject.SetActive(false);
            // Turning off the animator lets physics drive the bones.
            anim.enabled = false;
        }
    }

    public void DesactivaBody()
    {
        // A dead zombie stays a ragdoll. Only a live one can be restored here.
        if (isDead) {
            return;
        }
        if (isRigidbodyActivated)
        {
            isDead = false;
            isRigidbodyActivated = false;
            foreach (Rigidbody r in myzombierigidbodys)
            {
                // The bodies go back to kinematic for the animator, and the root moves to 0.25 m
                // below centro so the zombie stands up where the ragdoll lay. The camera target
                // goes back under centro's parent at a fixed local offset.
                r.isKinematic = true;
            }
            anim.enabled = true;
            tr.position = centro.position + new Vector3(0, -0.25f, 0);
            targetCam.parent = centro.transform.parent;
            targetCam.localPosition = new Vector3(0, 2.415f, 0);
            targetCam.localRotation = new Quaternion(0,0,0,0);
            anim.SetTrigger("downzombie");
            anim.SetTrigger("upandzombie");
            if (life>0)
            {
                progressBar.gameObject.SetActive(true);
                updateprogressbar();
            }
        }
    }

    public void booster()
    { // incrementa velocidad 10s
        if (!esta_corriendo)
        {
            // The first call runs for 10 s, and calls while running add 5 s. For example, boosting
            // at 0 s and again at 3 s leaves 7 + 5 = 12 s, so running ends around 15 s.
            esta_corriendo = true;
            Invoke("check_booster", 1f);
            tiempo_booster = 10;
        }
        else {
            tiempo_booster = tiempo_booster + 5;
        }
    }

    private void check_booster()
    {
        // Ticks once a second and stops rescheduling when the counter reaches zero, resetting it
        // to 10 for the next booster.
        tiempo_booster--;
        if (tiempo_booster <= 0)
        {
            esta_corriendo = false;
            tiempo_booster = 10;
        }
        else
        {
            Invoke("check_booster", 1f);
        }
    }

    public void activaTrampa(Vector3 direction, float multiplier, float desviacion)
    {
        // The push is multiplier times direction, plus random jitter of up to ±desviacion on each
        // axis, applied at centro.
        activaBody(multiplier*direction + new Vector3(Random.Range(-1f * desviacion, desviacion), Random.Range(-1f * desviacion, desviacion), Random.Range(-1f * desviacion, desviacion)), centro.transform, centro.position);
        avanzar = false;
        actualspeed = 0;
        anim.SetFloat("speed", actualspeed);
        // Stronger traps (multiplier 5 or more) keep the zombie down for 6 s instead of 5 before
        // DesactivaBody restores it.
        if (multiplier >= 5) {
            Invoke("DesactivaBody", 6f);
        }
        else
        {
            Invoke("DesactivaBody", 5f);
        }
    }

    private void show_endpanel()
    {
        if (unfinal) {
            return;
        }
        JoystickOBJ.SetActive(false);
        if (DeadHunter.music_volumen > 0f && music)
        {
            // The music fades to silence over 2 s, but only when a music volume is set and a music
            // source is assigned.
            iTween.AudioTo(music.gameObject, iTween.Hash("volume", 0, "time", 2, "easetype", iTween.EaseType.linear));
        }
        fx_sound.PlayOneShot(zombie_dead, DeadHunter.effects_volumen);

        unfinal = true;
        PreEndGame.SetActive(true);
        // The message checks death first, then timeout, then completion. If none holds, the label
        // keeps its previous text.
        if (life <= 0)
        {
            PreEndGame_text.text = LoadLanguage.gettext("YOU DIED");
        } else if (TimerCounterDown <= 0) {
            PreEndGame_text.text = LoadLanguage.gettext("TIME OUT");
        }else if (humanos_maximo <= humanos_mordidos)
        {
            PreEndGame_text.text = LoadLanguage.gettext("COMPLETED!");
        }
        PreEndGame_text.Commit();
        // The final buttons appear 3 s after the message.
        Invoke("show_endpanel_2",3f);
    }

    private void show_endpanel_2()
    {
        // pantalla final del juego
        beZombieUI.SetActive(false);
        // The button prefab is loaded by path from Resources.
        GameObject finalbtns = Instantiate(Resources.Load("Prefabs/UIFinalGameBeZombie")) as GameObject;
        // Its exit button, whose target a prefab can't know, leaves through salir.
        tk2dAssignTargetToButton btnsalir = finalbtns.GetComponent<tk2dAssignTargetToButton>();
        btnsalir.newtarget = gameObject;
        btnsalir.updatetarget();
    }

    private void salir()
    {
        // Clears both multiplayer mode flags before loading the "main" scene.
        DeadHunter.MODE_MULTIPLAYER = false;
        DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = false;
        Application.LoadLevel("main");
    }
}
