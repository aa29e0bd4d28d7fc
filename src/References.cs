/*
 * Holds scene-wide references and applies the reactions that the player's hits cause on props,
 * people and traffic cars; other scripts reach it through References.Instance. Awake gathers the
 * colliders of Road-tagged objects, and Start looks up the camera follower, HUD handler, points
 * manager and tutorial manager, then requests an ad. The hit methods give the object a Rigidbody,
 * push it, play a sound and effect, optionally add score and clear its tag, with coroutines or
 * Invoke delaying the score, death and cleanup steps. EnableControlls, Disablecontrols,
 * PlayerInWater and PlayerOnLand choose which UI control group is shown and which PlayerController
 * mode applies.
 */
using UnityEngine;
using System.Collections;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tactical;
using UnityStandardAssets.Utility;

public class References : SingletonForScripts<References> {


    /// <summary>
    /// Not assigned anywhere in this class. The hit methods read its PlayerController and its right
    /// axis, so it must be set before any hit is applied.
    /// </summary>
    public Transform player;//This is player object
    public Animator RoboAnimator;
    public Animator SharkAnimator;

    public NPCDetectionManager _npcDetectionManager;
    public PlayerController _playerController;
    public RoboAttackController _RoboAttackController;
    public SharkAttackController _SharkAttackController;
    public PlayerAttackController _playerAttackController;
    public HealthController _playerHealthController;
    public EventHandlerHUD _eventHandlerHUD;
    /// <summary>
    /// Replaced in Start by the SmoothFollowNew on the MainCamera-tagged object when one exists;
    /// otherwise the Inspector value stays.
    /// </summary>
    public SmoothFollowNew smooth_follow;
    /// <summary>
    /// Overwritten in Start with the PointsManager on this same GameObject, which every score
    /// update here uses.
    /// </summary>
    public PointsManager _pointsmanager;
    public TutorialManager _tutorialManager;

    public bool isLevelEnded = false;
    [HideInInspector]
    public Collider[] all_ground_colliders;
    //Controls UI references that to be activated and deactivated accordingly
    public GameObject roboLandControls;
    public GameObject roboWaterControls;
    public GameObject sharkWaterControls;
    public GameObject sharkLandControls;
    /// <summary>
    /// EnableControlls shows only one of these two at a time: the button for the form the player is
    /// not currently in.
    /// </summary>
    public GameObject sharkTransformButton;
    public GameObject robotTransformButton;

    public GameObject[] hit_effects;
    public LayerMask humanAILayerMask;

    public GameObject lightningEffect;
    public GameObject sparks;

    /*••••  Holders for the environments  ••••*/
    private GameObject[] all_ground_tag_gameobjects;

    /// <summary>
    /// The last person grabbed, read by initMaleParts two seconds after ApplyGrabEffect. A second
    /// grab within that time overwrites it, so both spawned effects use the newer person's
    /// position.
    /// </summary>
    private GameObject tempEnemy;

    /// <summary>
    /// Write index for all_ground_colliders. It is never reset, so GetAllColliderOfTagGround fills
    /// the array from the start only on its single call from Awake.
    /// </summary>
    private int counter = 0;

    /// <summary>
    /// Four HUD layouts, one for each form and terrain, each matched to one of the control
    /// GameObjects above.
    /// </summary>
    public enum Controls {
        RobotLand,
        RobotWater,
        SharkLand,
        SharkWater
    }

    /// <summary>
    /// Awake runs before any Start, so all_ground_colliders is already filled for scripts that read
    /// it in their own Start.
    /// </summary>
    private void Awake() 
	{
        GetAllColliderOfTagGround();
    }

    /// <summary>
    /// The MainCamera and Hud lookups each check first that the tagged object exists. In a scene
    /// without one, the Inspector value is left in place instead of a null dereference.
    /// </summary>
    void Start () 
	{
        if(GameObject.FindGameObjectWithTag("MainCamera"))
        smooth_follow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollowNew>();
             
        _pointsmanager = GetComponent<PointsManager>();

        _tutorialManager = FindObjectOfType<TutorialManager>();

        if(GameObject.FindWithTag("Hud"))
         _eventHandlerHUD = GameObject.FindWithTag("Hud").GetComponent<EventHandlerHUD>();
            
        AdsManager.Instance.RequestForAd();
    }

    /// <summary>
    /// One slot per Road-tagged object, filled in the order FindGameObjectsWithTag returns them.
    /// For example, three roads fill slots 0, 1 and 2. A slot is null when its object has no
    /// Collider.
    /// </summary>
    void GetAllColliderOfTagGround() {
        all_ground_tag_gameobjects = GameObject.FindGameObjectsWithTag("Road");
        all_ground_colliders = new Collider[all_ground_tag_gameobjects.Length];
        foreach (GameObject g in all_ground_tag_gameobjects) {
            all_ground_colliders[counter] = g.GetComponent<Collider>();
            counter++;
        }
    }

    /// <summary>
    /// ForceDelay runs at once up to its first yield, so the Rigidbody, push, effect and sound
    /// happen before the tag is cleared; only the score waits 0.1 seconds. Once the tag is cleared,
    /// checks that match the old tag no longer pick up this object.
    /// </summary>
    public void ApplyCollisionEffectProps(Collider collide, string propName, int soundID, int force, Transform Objecttransform, string effectPath, bool addScore) {
         StartCoroutine(ForceDelay(collide, propName, soundID, force, Objecttransform, effectPath, addScore));
        collide.gameObject.tag = "Untagged";
    }

    IEnumerator ForceDelay(Collider collide, string propName, int soundID, int force, Transform Objecttransform, string effectPath, bool addScore) {
        // A light body of mass 0.01 is added only when none exists, and an existing Rigidbody
        // keeps its own mass. For example, force 10 on a new body changes its speed by 10 / 0.01 =
        // 1000 along Objecttransform.forward.
        AttachRigidbody(collide, 0.01f);
        collide.gameObject.GetComponent<Rigidbody>().AddForce(Objecttransform.forward * force, ForceMode.Impulse);
        // The effect prefab is loaded from Resources by path, spawned at Objecttransform and
        // destroyed after two seconds.
        Destroy(Instantiate(Resources.Load(effectPath), Objecttransform.position, Quaternion.identity), 2);
        SoundManager.Instance.playOtherSound(soundID);
        yield return new WaitForSeconds(0.1f);
        if (addScore)
            _pointsmanager.updateScore(propName);
    }

    /// <summary>
    /// Runs without a coroutine. It pushes along the given direction instead of
    /// Objecttransform.forward, gives a newly added Rigidbody mass 0.5 and scores at once. For
    /// example, force 10 changes a new body's speed by 20 along direction.
    /// </summary>
    public void ApplyCollisionEffectProps(Collider collide, string propName, int soundID, int force, Transform Objecttransform, string effectPath, Vector3 direction, bool addScore) {
        Destroy(Instantiate(Resources.Load(effectPath), Objecttransform.position, Quaternion.identity), 2);
        SoundManager.Instance.playOtherSound(soundID);
        AttachRigidbody(collide, 0.5f);
        collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * force, ForceMode.Impulse);
        if (addScore)
            _pointsmanager.updateScore(propName);
        collide.gameObject.tag = "Untagged";
    }

    public void ApplyCollisionEffectEnemy(Collider collide, Vector3 direction, bool addScore) {

        // The player stays busy for the 0.3 seconds that ForceDelayEnemy waits before clearing
        // this flag.
        player.GetComponent<PlayerController>().isBusy = true;

        // Shooting, navigation and the behaviour tree are stopped at once, so the person stops
        // acting during the delay.
        if (collide.gameObject.GetComponent<Shootable>())
            collide.gameObject.GetComponent<Shootable>().enabled = false;

        if (collide.gameObject.GetComponent<NavMeshAgent>())
            collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;

        if (collide.gameObject.GetComponent<BehaviorTree>())
            collide.gameObject.GetComponent<BehaviorTree>().enabled = false;

        StartCoroutine(ForceDelayEnemy(collide, direction, addScore));
        collide.gameObject.tag = "Untagged";
    }

    IEnumerator ForceDelayEnemy(Collider collide, Vector3 direction, bool addScore) {
        yield return new WaitForSeconds(0.3f);
        player.GetComponent<PlayerController>().isBusy = false;

        if (addScore)
            References.Instance._pointsmanager.updateScore("human");

        // The check is case-sensitive: a name containing "Female" plays the female death sound,
        // and every other name plays the male one.
        if (collide.gameObject.name.Contains("Female")) {
            SoundManager.Instance.DeathSounds("female");
        }
        else {
            SoundManager.Instance.DeathSounds("male");
        }

        // When a ragdoll is present, it handles the whole fall. Otherwise the fallback frees the
        // Rigidbody and gives it an impulse of 15 along direction and a spin of 15 about the
        // player's right axis. It also hides the first particle system found and sets the
        // Animator's Die flag.
        if (collide.gameObject.GetComponent<RagdollObjectRefrence>())
            collide.gameObject.GetComponent<RagdollObjectRefrence>().ActivateRagdoll(direction);
        else {
            if (collide.gameObject.GetComponent<Shootable>())
                collide.gameObject.GetComponent<Shootable>().enabled = false;
            if (collide.gameObject.GetComponent<NavMeshAgent>())
                collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;
            if (collide.gameObject.GetComponent<BehaviorTree>())
                collide.gameObject.GetComponent<BehaviorTree>().enabled = false;
            if (collide.gameObject.GetComponent<Rigidbody>()) {
                collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * 15, ForceMode.Impulse);
                collide.gameObject.GetComponent<Rigidbody>().AddTorque(References.Instance.player.right * 15, ForceMode.Impulse);

            }
            if (collide.gameObject.GetComponentInChildren<ParticleSystem>())
                collide.gameObject.GetComponentInChildren<ParticleSystem>().gameObject.SetActive(false);

            collide.gameObject.GetComponent<Animator>().SetBool("Die", true);
        }

    }

    /// <summary>
    /// Plays sound 5 and optionally scores TrafficCar. It then turns the car into a free physics
    /// body with impulses of 5 along its up axis and 5 along direction, plus a spin of 15 about its
    /// right axis. Traffic AI and navigation are stopped so they no longer steer it, and DestroyCar
    /// handles the cleanup.
    /// </summary>
    public void ApplyCollisionEffectVehicle(Collider collide, Vector3 direction, bool addScore) {

        SoundManager.Instance.playOtherSound(5);
        if (addScore)
            _pointsmanager.updateScore("TrafficCar");

        // A Rigidbody is added only when missing, so the GetComponent calls below find one.
        if (!collide.gameObject.GetComponent<Rigidbody>())
            collide.gameObject.AddComponent<Rigidbody>();
        // The collider is refitted before the car starts tumbling.
        ResetColliderValues(collide);


        collide.GetComponent<Rigidbody>().isKinematic = false;
        collide.GetComponent<Rigidbody>().AddForce(collide.transform.up * 5, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddTorque(collide.transform.right * 15, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddForce(direction * 5, ForceMode.Impulse);

        if (collide.GetComponent<TrafficAI>())
            collide.GetComponent<TrafficAI>().active = false;

        if (collide.GetComponent<NavMeshAgent>())
            collide.GetComponent<NavMeshAgent>().enabled = false;

        StartCoroutine(DestroyCar(collide));
    }

    /// <summary>
    /// Pulls a person into the grabbing part. AI is stopped, the person is parented to parent with
    /// zero local offset so they move with it, and the Grab animation flag is set. Two seconds
    /// later initMaleParts spawns an effect at their position. Half a second after that the person
    /// is destroyed, so the effect appears while they still exist.
    /// </summary>
    public void ApplyGrabEffect(Collider collide, GameObject parent, bool addScore) {
        if (addScore)
            References.Instance._pointsmanager.updateScore("human");//score added for male and female both

        if (collide.gameObject.name.Contains("Female")) // Male Female sounds
        {
            SoundManager.Instance.DeathSounds("female");
        }
        else {
            SoundManager.Instance.DeathSounds("male");
        }

        if (collide.gameObject.GetComponent<Shootable>())
            collide.gameObject.GetComponent<Shootable>().enabled = false;

        if (collide.gameObject.GetComponent<NavMeshAgent>())
            collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;

        if (collide.gameObject.GetComponent<BehaviorTree>())
            collide.gameObject.GetComponent<BehaviorTree>().enabled = false;

        collide.gameObject.transform.SetParent(parent.transform);
        collide.gameObject.transform.localPosition = Vector3.zero;
        collide.gameObject.GetComponent<Animator>().SetBool("Grab", true);
        tempEnemy = collide.gameObject;
        Invoke("initMaleParts", 2);
        Destroy(collide.gameObject, 2.5f);
    }

    /// <summary>
    /// Reads tempEnemy, so it must run only after ApplyGrabEffect has set it. The spawned effect
    /// removes itself after two seconds.
    /// </summary>
    void initMaleParts() {
        GameObject g = (GameObject)Instantiate(Resources.Load("Effects/MaleParts"), tempEnemy.transform.position, Quaternion.identity);
        Destroy(g, 2);
    }

    /// <summary>
    /// When the hit collider's exact type is BoxCollider, it takes the size and center that a
    /// freshly added BoxCollider gets on this object. Every other collider kind is left unchanged.
    /// The temporary collider is then removed, though Destroy only takes effect at the end of the
    /// frame.
    /// </summary>
    void ResetColliderValues(Collider collide) {

        BoxCollider temp = collide.gameObject.AddComponent<BoxCollider>();
        Vector3 initialSize = temp.size;
        Vector3 initialCenter = temp.center;
        if (collide.GetType() == typeof(BoxCollider)) {
            BoxCollider bCollider = (BoxCollider)collide;
            bCollider.center = initialCenter;
            bCollider.size = initialSize;
        }
        Destroy(temp);
    }

    /// <summary>
    /// Runs three stages four seconds apart, about twelve seconds in all: explode and loosen parts,
    /// then turn off collisions, then destroy the car. Before each stage it checks col, because a
    /// destroyed Unity object compares equal to null, so a car removed elsewhere ends the
    /// coroutine.
    /// </summary>
    IEnumerator DestroyCar(Collider col) {
        yield return new WaitForSeconds(4);
        if (col == null) {
            yield break;
        }
        Instantiate(Resources.Load("Effects/Explosion"), col.transform.position, Quaternion.identity);
        // Each child without a Rigidbody gets one, plus a BoxCollider if it lacks one, so the
        // parts can fall separately. Children that already had a Rigidbody are left as they are.
        for (int i = 0; i < col.gameObject.transform.childCount; i++) {
            if (col.transform.GetChild(i).gameObject.GetComponent<Rigidbody>() == null) {
                col.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
                if (col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>() == null) {
                    col.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();

                }
            }
        }
        yield return new WaitForSeconds(4);
        if (col != null)
            col.enabled = false;
        else
            yield break;
        // With the car's collider and its children's box colliders disabled, nothing keeps the
        // bodies resting on the ground before the final destroy.
        for (int i = 0; i < col.gameObject.transform.childCount; i++) {
            if (col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>() != null) {
                col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        yield return new WaitForSeconds(4);
        if (col != null)
            Destroy(col.gameObject);
    }

    /// <summary>
    /// Each overload adds a Rigidbody only when the object has none. Mass and drag are set only on
    /// a newly added body, never on one that already existed. The ControllerColliderHit versions do
    /// the same for hits reported by a CharacterController.
    /// </summary>
    void AttachRigidbody(Collider collide) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }

    void AttachRigidbody(Collider collide, float mass) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody r = collide.gameObject.GetComponent<Rigidbody>();
            r.mass = mass;
        }
    }

    void AttachRigidbody(Collider collide, float mass, float drag) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody r = collide.gameObject.GetComponent<Rigidbody>();
            r.mass = mass;
            r.drag = drag;
        }
    }

    void AttachRigidbody(ControllerColliderHit collide) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }

    void AttachRigidbody(ControllerColliderHit collide, float mass) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody r = collide.gameObject.GetComponent<Rigidbody>();
            r.mass = mass;
        }
    }

    void AttachRigidbody(ControllerColliderHit collide, float mass, float drag) {
        if (collide.gameObject.GetComponent<Rigidbody>() == null) {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody r = collide.gameObject.GetComponent<Rigidbody>();
            r.mass = mass;
            r.drag = drag;
        }
    }

    /// <summary>
    /// The transform button shown always offers the other form: robo shows the shark button,
    /// otherwise the robot button appears. Each case shows one control group and hides the other
    /// three. When the chosen group is already active in the hierarchy, nothing else is changed.
    /// </summary>
    public void EnableControlls(Controls con) {
        if (UserPrefs.isRobo) {
            sharkTransformButton.SetActive(true);
            robotTransformButton.SetActive(false);
        }
        else {
            sharkTransformButton.SetActive(false);
            robotTransformButton.SetActive(true);
        }
        switch (con) {
            case Controls.RobotLand:
                if (!roboLandControls.activeInHierarchy) {
                    roboLandControls.SetActive(true);
                    roboWaterControls.SetActive(false);
                    sharkLandControls.SetActive(false);
                    sharkWaterControls.SetActive(false);
                }
                break;
            case Controls.RobotWater:
                if (!roboWaterControls.activeInHierarchy) {
                    roboWaterControls.SetActive(true);
                    roboLandControls.SetActive(false);
                    sharkLandControls.SetActive(false);
                    sharkWaterControls.SetActive(false);
                }
                break;
            case Controls.SharkLand:
                if (!sharkLandControls.activeInHierarchy) {
                    sharkLandControls.SetActive(true);
                    roboLandControls.SetActive(false);
                    roboWaterControls.SetActive(false);
                    sharkWaterControls.SetActive(false);
                }
                break;
            case Controls.SharkWater:
                if (!sharkWaterControls.activeInHierarchy) {
                    sharkWaterControls.SetActive(true);
                    roboLandControls.SetActive(false);
                    roboWaterControls.SetActive(false);
                    sharkLandControls.SetActive(false);
                }
                sharkWaterControls.SetActive(true);
                break;
            // Reached only for values outside the four named members, such as a cast integer;
            // these fall back to the RobotLand layout.
            default:
                EnableControlls(Controls.RobotLand);
                break;
        }
    }

    /// <summary>
    /// On robo levels 0, 1 and 3, this hides buttons the tutorial has not reached yet, including
    /// both transform buttons; shark play and other levels are unchanged. EnableControlls shows a
    /// transform button again, so this must run after it for the buttons to stay hidden.
    /// </summary>
    public void TutorialsButtonSettings() {
        if (UserPrefs.isRobo) {
            if (UserPrefs.currentLevel.Equals(0)) {
                _eventHandlerHUD.stompLandButton.SetActive(false);
                _eventHandlerHUD.rightAttackButton.SetActive(false);
                _eventHandlerHUD.leftAttackButton.SetActive(false);
                robotTransformButton.SetActive(false);
                sharkTransformButton.SetActive(false);
            }
            else if (UserPrefs.currentLevel.Equals(1)) {
                _eventHandlerHUD.runButton.SetActive(false);
                _eventHandlerHUD.rightAttackButton.SetActive(false);
                _eventHandlerHUD.leftAttackButton.SetActive(false);
                robotTransformButton.SetActive(false);
                sharkTransformButton.SetActive(false);
            }
            else if (UserPrefs.currentLevel.Equals(3)) {
                _eventHandlerHUD.lazerAttack.SetActive(false);
                _eventHandlerHUD.stompWaterButton.SetActive(false);
                robotTransformButton.SetActive(false);
                sharkTransformButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every control group, both transform buttons and the joystick. The next EnableControlls
    /// call brings one group and one transform button back.
    /// </summary>
    public void Disablecontrols() {
        sharkWaterControls.SetActive(false);
        roboLandControls.SetActive(false);
        roboWaterControls.SetActive(false);
        sharkLandControls.SetActive(false);
        robotTransformButton.SetActive(false);
        sharkTransformButton.SetActive(false);
        _eventHandlerHUD.ShowHideJoystick(false);
    }

    /// <summary>
    /// Pairs the water layout with the matching PlayerController mode for the current form.
    /// PlayerOnLand does the same for land.
    /// </summary>
    public void PlayerInWater() {
        if (UserPrefs.isRobo) {
            References.Instance.EnableControlls(References.Controls.RobotWater);
            player.GetComponent<PlayerController>().SetPlayersSettings(PlayerController.PlayerSettingsMode.RoboWater);
        }
        else {
            References.Instance.EnableControlls(References.Controls.SharkWater);
            player.GetComponent<PlayerController>().SetPlayersSettings(PlayerController.PlayerSettingsMode.SharkWater);
        }
    }
    public void PlayerOnLand() {
        if (UserPrefs.isRobo) {
            References.Instance.EnableControlls(References.Controls.RobotLand);
            player.GetComponent<PlayerController>().SetPlayersSettings(PlayerController.PlayerSettingsMode.RoboLand);
        }
        else {
            References.Instance.EnableControlls(References.Controls.SharkLand);
            player.GetComponent<PlayerController>().SetPlayersSettings(PlayerController.PlayerSettingsMode.SharkLand);
        }
    }
}
