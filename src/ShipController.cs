/*
 * Moves the player's ship, handles its deaths and runs its timed buffs in a Unity 2D shooter. Each
 * frame, pointer drags set a target point, which is clamped to the screen, and the ship moves
 * toward it. Enemy bullet hits pass through the invulnerable and shield checks before they start
 * the death sequence. Buff coroutines count down at the game controller's power-up rate and apply
 * each change to every variant in listShips, though only the current variant stays active.
 * SetPilotTraining reads the saved upgrade levels first; after that, the intro, revive and outro
 * sequences switch moveAble, shipOut, invulnerable and isDead, which the movement and buff entry
 * points check.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Holds one set of buff timers shared by all ship variants, so a variant switch keeps the running
/// buffs and power stacks.
/// </summary>
public class ShipController : MonoBehaviour {

    /// <summary>
    /// Cached in Awake; myTransform returns null if read before Awake runs.
    /// </summary>
    private Transform mytransform;
    public Transform myTransform {
        get {
            return mytransform;
        }
    }

    // ship properties
    private BoxCollider2D boxCollider;
    /// <summary>
    /// The second child of this transform. It is hidden on death and shown again on revive or
    /// reset, which hides or shows every ship variant at once.
    /// </summary>
    private GameObject ships;
    [SerializeField]
    private List<BaseShip> listShips = new List<BaseShip>();
    /// <summary>
    /// World units per second passed to MoveTowards. At 60 fps, 35 gives steps of about 0.58 units,
    /// so the ship reaches most drag targets almost at once.
    /// </summary>
    private float movingSpeed = 35;
    /// <summary>
    /// Loaded in Awake from the PlayerPrefs key "ControlStyle", where a missing key counts as 1, or
    /// style A. ChangeControlStyle saves it under the same key.
    /// </summary>
    private bool controlStyleA = true;
    /// <summary>
    /// Offset captured when the pointer goes down. In style A it is pointer minus ship, so the ship
    /// keeps its gap to the finger. In style B it is Vector2.up, so the ship aims one unit above
    /// the pointer.
    /// </summary>
    private Vector2 transVector = Vector2.zero;
    
    /// <summary>
    /// The setter only stores the index; ChangeShip and SwitchShip are what actually swap
    /// currentShip and its visibility.
    /// </summary>
    public int CurrentShipIndex {
        get {
            return currentShipIndex;
        }
        set {
            currentShipIndex = value;
        }
    }
    [SerializeField]
    private int currentShipIndex;

    private BaseShip currentShip;
    public BaseShip CurrentShip {
        get {
            return currentShip;
        }
    }

    private DummyTarget dummyTarget;
    [HideInInspector]
    public Magnet magnet;

    public float MovingSpeed {
        get {
            return movingSpeed;
        }
    }
    
    public bool ControlStyleA {
        get {
            return controlStyleA;
        }
    }

    #region shooting buffs
    public int CurrentPowerUp {
        get {
            return currentPowerUp;
        }
    }
    [SerializeField]
    private int maxPowerUp = 5;
    public int MaxPowerUp {
        get {
            return maxPowerUp;
        }
    }
    /// <summary>
    /// Number of gun upgrade stacks. PowerUp raises it by one only when its flying effect arrives,
    /// and ChangeShipPower sets it directly.
    /// </summary>
    private int currentPowerUp = 0;
    /// <summary>
    /// Set by SetPilotTraining at gun upgrade level 3; it makes every arrived or overflow power-up
    /// also call OverLoad.
    /// </summary>
    private bool activeOverloadWhenGetGunUpgrade = false;
    private float powerUpDamagePercento = 0f;

    #region magnet buff
    private bool magnetUpgrading;
    /// <summary>
    /// Seconds left on the magnet buff. A fresh pickup resets it to 10 while the countdown is still
    /// running, which extends the buff.
    /// </summary>
    private float magnetUpgradeCoolDown;
    private float magnetDefaultRadius;
    #endregion

    //overload buff
    [HideInInspector]
    public bool overLoading;
    /// <summary>
    /// Seconds left of overload. OverLoad only ever raises it, and GunOverLoad counts it down each
    /// frame.
    /// </summary>
    private float overLoadCoolDown;
    private float overloadDuration = 6;
    private float overloadDamageMultiply = 1.35f;

    // shield buff
    [SerializeField]
    private bool shielding;
    public bool Shielding {
        get {
            return shielding;
        }
    }
    [SerializeField]
    private bool shieldHit;
    private float shieldCoolDown;
    /// <summary>
    /// Loop flag of ShieldCoolDownToBreak; it is cleared once shieldCoolDown reaches zero.
    /// </summary>
    private bool shieldCoolDownToBreak;
    private float shieldDuration;
    /// <summary>
    /// Grace seconds the shield stays up after a hit, capped by whatever shieldCoolDown has left.
    /// </summary>
    private float shieldDurationAfterBroken;
    /// <summary>
    /// When true, Revive grants a real shield through ShieldUp instead of showing only the
    /// reviveShield visual.
    /// </summary>
    public bool gainShieldOnRevive = false;

    // missile buff
    private float missileDamageMultiply;
    /// <summary>
    /// Number of missiles per volley; their launch directions are spread evenly over 360 degrees.
    /// </summary>
    private int missileCount;
    private bool missileDoSplashDamage;

    //lightning storm buff
    [SerializeField]
    private LightningManager lightningManager;
    [SerializeField]
    private float lightningBaseDamage;
    [SerializeField]
    private bool strikeLightning;
    [SerializeField]
    private bool ableToStrikeLightning;
    /// <summary>
    /// Seconds between chain lightning strikes while overload lasts.
    /// </summary>
    private float strikeLightningCoolDown = 2.5f;

    // buff effects
    [SerializeField]
    GameObject shipMagnetEffect;
    [SerializeField]
    GameObject shipShield;
    [SerializeField]
    GameObject shipGunUpgradeEffect;
    [SerializeField]
    GameObject shipOverloadEffect;
    public GameObject reviveShield;
    #endregion

    #region Buff besides getting item

	/// <summary>
	/// Starts true so hits are ignored during the intro. It is cleared in FlyInDone when no
	/// tutorial runs, or by ShipVulnerable 1.5 s after a revive flight lands.
	/// </summary>
	public bool invulnerable = true;
    bool isMouseDown;

    //move
    Vector2 lastMousePosition;
    /// <summary>
    /// Movement bounds, kept half a unit inside Static.MaxX and Static.MaxY so the hull does not
    /// cross the screen edge; set in Start.
    /// </summary>
    float maxX;
    float maxY;

    // item buffs
    public bool gunBooster;
    public bool overloadBooster;
    public bool shieldBooster;
    /// <summary>
    /// How many PowerUp calls ApplyBooster makes, spaced 0.5 s apart.
    /// </summary>
    const float gunBoosterPowerUpCount = 2f;
    /// <summary>
    /// Replaces the normal overload duration once; OverLoad clears overloadBooster after using it.
    /// </summary>
    const float overloadBoosterDuration = 30f;
    /// <summary>
    /// Replaces the normal shield duration once; ShieldUp clears shieldBooster after using it.
    /// </summary>
    const float shieldBoosterDuration = 60f;
    // slow
    bool beingSlowed = false;
    [SerializeField]
    float slowModifier = 1;
    public float SlowModifier {
        get {
            return slowModifier;
        }
	}

	// ship level system
    int currentEvolveLevel;
    /// <summary>
    /// Starts at 1 so test mode setup in Start has a valid level before SetupShip or SwitchShip
    /// assigns the real one.
    /// </summary>
    int currentShipLevel = 1;
	public int CurrentShipEvolve
	{
		get
		{
			return currentEvolveLevel;
		}
	} 
	public int CurrentShipLevel
	{
		get
		{
			return currentShipLevel;
		}
	} 

    #endregion
    

    #region Init
    /// <summary>
    /// The overload effect is switched on here and off again at the end of Start, so it stays
    /// active in between.
    /// </summary>
    private void Awake() {
        mytransform = transform;
        boxCollider = GetComponent<BoxCollider2D>();
        controlStyleA = PlayerPrefs.GetInt("ControlStyle", 1) == 1 ? true : false;
        ships = myTransform.GetChild(1).gameObject;
        shipOverloadEffect.SetActive(true);
    }

    /// <summary>
    /// magnet must be fetched before SetPilotTraining, because that method writes
    /// magnet.magnetRange.
    /// </summary>
    private void Start() {
		maxY = Static.MaxY - 0.5f;
		maxX = Static.MaxX - 0.5f;

        magnet = GetComponent<Magnet>();
        dummyTarget = DummyTarget.Instance;

        // Test mode builds every variant under the ids "Ship01", "Ship02" and so on from its list
        // position, then keeps only currentShipIndex active.
        if (Static.testMode) {
            for (int i = 0; i < listShips.Count; i++) {
                listShips[i].SetupShip("Ship0" + (i + 1), listShips[i].currentShipEvolve, currentShipLevel);
                if (i == currentShipIndex) {
                    currentShip = listShips[i];
                } else {
                    listShips[i].gameObject.SetActive(false);
                }
            }
        }

		SetPilotTraining();

        // Purchased boosters are read only for regular levels, not in endless or ship-test runs.
        if (!GameController.Instance.isEndless && !GameController.Instance.isTestShip) {
            SetBooster();
        }

        shipOverloadEffect.SetActive(false);
    }

    /// <summary>
    /// A press records the start point and the offset, and holding then steers the ship. The whole
    /// frame is skipped while the pointer is over a UI element.
    /// </summary>
    private void Update() {
        if (EventSystem.current.IsPointerOverGameObject()) {
            return;
        }
        Vector2 mousePosition = Input.mousePosition;
        // Converts screen pixels to world space; the Vector2 cast drops the camera's z.
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        if (Input.GetMouseButtonDown(0)) {
            if(EventSystem.current.IsPointerOverGameObject()) {
                isMouseDown = false;
                return;        
            }
            isMouseDown = true;
            lastMousePosition = mousePosition;
            // Style A example: the ship is at (0,-3) and the press is at (1,-4), so transVector is
            // (1,-1). Dragging to (2,-4) then gives the target (1,-3), a move of one unit right.
            if (controlStyleA) {
                transVector = mousePosition - (Vector2)myTransform.position;
            } else {
                transVector = Vector2.up;
            }
        } else if (Input.GetMouseButton(0) && isMouseDown) {
            Move(mousePosition);
            lastMousePosition = mousePosition;
        }
    }

    /// <summary>
    /// Hides every variant and puts the ship at inScreenPosition, movement off and invulnerable;
    /// re-enabling a variant is left to calls such as ChangeShip or SwitchShip.
    /// </summary>
    public void ResetShip() {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].gameObject.SetActive(false);
        }

        isDead = false;
        moveAble = false;
        ships.SetActive(true);
        invulnerable = true;
        myTransform.position = inScreenPosition;
    }
    #endregion
    #region Collision

    /// <summary>
    /// Only colliders tagged "Bullet" count, and each must carry a Bullet component. The hit is
    /// resolved on the ship before the bullet's own HitEnemy runs.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision) {
        if(collision.tag.Equals("Bullet")) {
			// enemy bullet
			ShipGetHit();
			Bullet b = collision.GetComponent<Bullet>();
			b.HitEnemy();
        }
    }
    #endregion

    #region Setup

    /// <summary>
    /// Every variant is configured with the same id, and BaseShip.SetupShip takes evolve before
    /// level. The variant whose GameObject name equals the data's shipName becomes current and the
    /// rest are deactivated; if none matches, currentShip keeps its earlier value.
    /// </summary>
    public void SetupShip(string shipId, int shipLevel, int evolveLevel) {
        ShipData shipData = GameData.Instance.ships[shipId];
        for(int i = 0; i < listShips.Count; i++) {
            listShips[i].SetupShip(shipId, evolveLevel, shipLevel);
            if (listShips[i].gameObject.name.Equals(shipData.shipName)) {
                currentShip = listShips[i];
                currentShipLevel = shipLevel;
                currentEvolveLevel = evolveLevel;
            } else {
                listShips[i].gameObject.SetActive(false);
            }
        }
        // Lightning damage is the serialized base damage scaled by the ship-level modifier, so it
        // must be reset whenever the ship level changes through this method.
        lightningManager.SetDamage(lightningBaseDamage * Formula.GetShipUpgradeModifier(shipLevel));
    }

	/// <summary>
	/// Each upgrade track's levels build on each other: level 1 sets the first value, level 2 the
	/// second, and level 3 turns on an extra effect. For example, shield level 2 gives 22.5 s of
	/// shield, 3 s of grace after a hit and no shield on revive.
	/// </summary>
	void SetPilotTraining ()
	{
		int gunUpgradeLevel = GameData.Instance.dataKeeper.GetGunUpgradeLevel ();
		if (gunUpgradeLevel >= 1) {
			maxPowerUp = 5;
			if (gunUpgradeLevel >= 2) {
				powerUpDamagePercento = 4f;
				activeOverloadWhenGetGunUpgrade = gunUpgradeLevel >= 3;// has overload upgrade level 3
			} else {
				powerUpDamagePercento = 0f;
			}
		} else {
			maxPowerUp = 4;
			powerUpDamagePercento = 0f;
			activeOverloadWhenGetGunUpgrade = false;
		}
		// The UI power bar is sized only after maxPowerUp is final, 4 below gun level 1 and 5 from
		// it on.
		UINaviInGame.Instance.SetPowerBarCount ();
		int overloadLevel = GameData.Instance.dataKeeper.GetOverloadLevel ();
		if (overloadLevel >= 1) {
			overloadDuration = 7.2f;
			if (overloadLevel >= 2) {
                overloadDamageMultiply = 1f;
				// Chain lightning during overload is unlocked only at overload level 3.
				ableToStrikeLightning = overloadLevel >= 3; // has lightning upgrade level 3
			} else {
                overloadDamageMultiply = 1f;
            }
		} else {
			overloadDuration = 6f;
            overloadDamageMultiply = 1f;
        }
		int shieldLevel = GameData.Instance.dataKeeper.GetShieldLevel ();
		if (shieldLevel >= 1) {
			shieldDuration = 22.5f;
			if (shieldLevel >= 2) {
				shieldDurationAfterBroken = 3f;
				gainShieldOnRevive = shieldLevel >= 3; // has shield upgrade level 3
			} else {
				shieldDurationAfterBroken = 2f;
			}
		} else {
			shieldDuration = 15f;
			shieldDurationAfterBroken = 2f;
			gainShieldOnRevive = false;
		}
		int missileLevel = GameData.Instance.dataKeeper.GetMissileLevel ();
		if (missileLevel >= 1) {
			missileDamageMultiply = 1.25f;
			if (missileLevel >= 2) {
				missileCount = 8;
				missileDoSplashDamage = missileLevel >= 3; // has missle upgrade level 3
			} else {
				missileCount = 6;
			}
		} else {
			missileDamageMultiply = 1f;
			missileCount = 6;
			missileDoSplashDamage = false;
		}
		int wealthLevel = GameData.Instance.dataKeeper.GetWealthLevel ();
        // The default drop settings are applied first so that only wealth level 3 overrides them
        // with larger values.
        GameController.Instance.SetDropRate(5, 4);
        GameController.Instance.dropItemPauseCountDownWhileWaveEnd = true;
		if (wealthLevel >= 1) {
			magnetDefaultRadius = 1.56f; // custom setup
			if (wealthLevel >= 2) {
				GameController.Instance.dropItemDisappearRate = 0.7f;
                if (wealthLevel >= 3) {
					GameController.Instance.SetDropRate(6, 4.8f);
                }
			} else {
				GameController.Instance.dropItemDisappearRate = 1f;
			}
		} else {
			magnetDefaultRadius = 1.2f; // default
			GameController.Instance.dropItemDisappearRate = 1f;
		}
		// The resting magnet range set here is also the one CancelMagnet restores after a magnet
		// buff.
		magnet.magnetRange = magnetDefaultRadius;
		// The drone multiplier reaches the drones in InitDrone, and the two flags change
		// SetDroneAttackSpeed: level 2 adds the overload bonus and level 3 adds the per-stack
		// bonus.
		int droneTrainingLevel = GameData.Instance.dataKeeper.GetDroneTrainingLevel ();
		if (droneTrainingLevel >= 1) {
			droneDamageMultiplier = 1.15f; // custom setup
			if (droneTrainingLevel >= 2) {
				overloadEffectDrone = true;
				gunUpgradeEffectDrone = droneTrainingLevel >= 3;
			} else {
                overloadEffectDrone = false;
            }
		} else {
			droneDamageMultiplier = 1f;
		}
	}

    /// <summary>
    /// Copies the purchased booster flags and reports each one to analytics as 1 or 0.
    /// ApplyBooster, OverLoad and ShieldUp later use up these flags.
    /// </summary>
    private void SetBooster() {
        gunBooster = UIPlayerInfor.Instance.IsGunBoostActived;
        overloadBooster = UIPlayerInfor.Instance.IsOverLoadBoostActived;
        shieldBooster = UIPlayerInfor.Instance.IsShieldBoostActived;

        AnalyticDataCollector.Instance.analIngame.booster_gunupgrade = gunBooster ? 1 : 0;
        AnalyticDataCollector.Instance.analIngame.booster_shield = shieldBooster ? 1 : 0;
        AnalyticDataCollector.Instance.analIngame.booster_overload = overloadBooster ? 1 : 0;
    }

    /// <summary>
    /// Saves the choice right away, so the next scene's Awake reads the same style.
    /// </summary>
    public bool ChangeControlStyle(bool styleA) {
        controlStyleA = styleA;
        PlayerPrefs.SetInt("ControlStyle", controlStyleA ? 1 : 0);
        return controlStyleA;
    }
    #endregion

    #region Actions

    /// <summary>
    /// When moveAble is true the ship moves freely in 2D. When it is false but the ship has not
    /// flown out, as during intro and revive waits, the target's y is replaced by the current y so
    /// only sideways steering works.
    /// </summary>
    private void Move(Vector2 mousePosition) {
        if (moveAble) {
            Vector2 mPosition = Vector2.zero;
            if (controlStyleA) {
                mPosition = ControlA(mousePosition);
            } else {
                mPosition = ControlB(mousePosition);
            }
            if (beingSlowed) {
                // When slowed, the normal step is worked out first and then scaled. For example, a
                // 0.58-unit step with slowModifier 0.5 moves 0.29 units.
                Vector3 newPos = Vector2.MoveTowards(myTransform.position, mPosition, MovingSpeed * Time.deltaTime);
                myTransform.position += (newPos - myTransform.position) * slowModifier;
            } else {
                myTransform.position = Vector2.MoveTowards(myTransform.position, mPosition, MovingSpeed * Time.deltaTime);
            }
        } else if (!shipOut) {
            Vector2 mPosition = Vector2.zero;
            if (controlStyleA) {
                mPosition = ControlA(mousePosition);
            } else {
                mPosition = ControlB(mousePosition);
            }
            mPosition.y = myTransform.position.y;
            myTransform.position = Vector2.MoveTowards(myTransform.position, mPosition, MovingSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Keeps the ship at the same offset from the pointer as at the press, then clamps it to the
    /// bounds.
    /// </summary>
    private Vector2 ControlA(Vector2 mousePosition) {
        Vector2 mPosition = mousePosition - transVector;
        mPosition.x = Mathf.Clamp(mPosition.x, -maxX, maxX);
        mPosition.y = Mathf.Clamp(mPosition.y, -maxY, maxY);
        return mPosition;
    }

    /// <summary>
    /// Aims one unit above the pointer, because transVector is Vector2.up in this style, then
    /// clamps to the bounds.
    /// </summary>
    private Vector2 ControlB(Vector2 mousePosition) {
        Vector2 mPosition = mousePosition + transVector;
        mPosition.x = Mathf.Clamp(mPosition.x, -maxX, maxX);
        mPosition.y = Mathf.Clamp(mPosition.y, -maxY, maxY);
        return mPosition;
    }

    /// <summary>
    /// Sets the stack count directly, without checking it against maxPowerUp, and pushes it to
    /// every variant and the power UI.
    /// </summary>
    public void ChangeShipPower(int power) {
        currentPowerUp = power;
        for(int i = 0; i < listShips.Count; i++) {
            listShips[i].GunUpgrade(currentPowerUp);
        }
        UINaviInGame.Instance.SetNumPowerActivated(currentPowerUp);
    }

    /// <summary>
    /// Rebuilds each variant with an id made from its list position, so list order must match the
    /// ids "Ship01", "Ship02" and so on.
    /// </summary>
    public void ChangeShipEvolve(int evolve) {
        currentEvolveLevel = evolve;
        for(int i = 0; i < listShips.Count; i++) {
			listShips[i].SetupShip("Ship" + (i + 1).ToString("00"), currentEvolveLevel, currentShipLevel); // test only
        }
    }

    /// <summary>
    /// Same rebuild as ChangeShipEvolve, keeping the current evolve level.
    /// </summary>
    public void ChangeShipLevel(int level) {
        currentShipLevel = level;
        for(int i = 0; i < listShips.Count; i++) {
			listShips[i].SetupShip("Ship" + (i + 1).ToString("00"), currentEvolveLevel, currentShipLevel); // test only
        }
    }

    /// <summary>
    /// Cycles with wraparound: with three ships, next from index 2 gives 0 and previous from 0
    /// gives 2. Unlike SwitchShip, it does not move the drones to the new ship.
    /// </summary>
    public void ChangeShip(bool isNext = true) {
        if (isNext) {
            currentShipIndex++;
            if (currentShipIndex > (listShips.Count - 1)) {
                currentShipIndex = 0;
            }
        } else {
            currentShipIndex--;
            if (currentShipIndex < 0) {
                currentShipIndex = listShips.Count - 1;
            }
        }

        for (int i = 0; i < listShips.Count; i++) {
            if (i == currentShipIndex) {
                currentShip = listShips[i];
                currentShip.EnableShip();
            } else {
                listShips[i].DisableShip();
            }
        }
    }

    /// <summary>
    /// Loads the saved evolve and level for the chosen index, re-applies the current power stacks
    /// to the new ship, then points the drones at it.
    /// </summary>
    public void SwitchShip(int shipId) {
        currentShipIndex = shipId;
        for (int i = 0; i < listShips.Count; i++) {
            if (i == currentShipIndex) {
                currentShip = listShips[i];
                ShipInfo shipInfo = GameData.Instance.dataKeeper.GetShipInfo(i);
                currentShip.SetupShip("Ship" + (i + 1).ToString("00"), shipInfo.evolve, shipInfo.level);
                currentShip.EnableShip();
                currentShip.GunUpgrade(currentPowerUp);
                currentShipLevel = shipInfo.level;
                currentEvolveLevel = shipInfo.evolve;
            } else {
                listShips[i].DisableShip();
            }
        }
        ChangeDroneMotherShip();
    }

    /// <summary>
    /// An active shield takes the first hit and starts its grace period. Any later hits while
    /// shieldHit is set are ignored until the shield drops, and only an unshielded hit kills.
    /// </summary>
    public void ShipGetHit() {
        if (invulnerable) {
            return;
        }
        if (shielding) {
            if (!shieldHit) {
                GameObject fx_shield_hit = Pooling.Instance.SpawnObject("Fx_Enemies_Shield_Hit", myTransform.position, true, "Effects/");
                Pooling.Instance.ReturnObject("Fx_Enemies_Shield_Hit", fx_shield_hit, 1);
                ShieldHit();
            }
        } else {
            StartCoroutine(ShipDie());
        }
    }

    /// <summary>
    /// Tears down every buff and hides the ship right away; the win or loss decision comes 2 s
    /// later.
    /// </summary>
    IEnumerator ShipDie() {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].ShipDie();
        }
        GameObject charDie = Pooling.Instance.SpawnObject("CharacterDie", myTransform.position, true, "Effects/");
        InGameSound.Instance.ShipExplode();
        isDead = true;
        shipGunUpgradeEffect.SetActive(false);
        // Cancels every pending Invoke on this component, including a ShipVulnerable still queued
        // from Revive.
        CancelInvoke();
        moveAble = false;
        CancelMagnet();
        magnet.CancelPull();
        CancelOverload();
        ships.SetActive(false);
        // Without the collider no further triggers reach OnTriggerEnter2D. GameLose follows 2 s
        // later; if the level has ended meanwhile, its exit revives the ship, and the death still
        // fails the second star's condition.
        boxCollider.enabled = false;
        DroneDie();
        yield return new WaitForSeconds(2f);
        Pooling.Instance.ReturnObject("CharacterDie", charDie, 5);
        if (GameController.Instance.isGameEnd) {
            GameController.Instance.FailConditionTwo = true;
        } else {
            GameController.Instance.GameLose();
        }
    }

    /// <summary>
    /// Turns on movement and the collider again; CheckItem on the magnet runs again for the revived
    /// ship.
    /// </summary>
    public void ShipRevive() {
        shipGunUpgradeEffect.SetActive(false);
        moveAble = true;
        isDead = false;
        ships.SetActive(true);
        magnet.CheckItem();
        boxCollider.enabled = true;
    }

    /// <summary>
    /// Starts firing on every variant, not only the current one, and sets the drones shooting too.
    /// </summary>
    public void ShipShoot() {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].ShipStart();
        }
        DroneShoot();
    }

    public void ShipStopShooting() {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].ShipStop();
        }
        DroneStopShoot();
    }

	/// <summary>
	/// Turns off only the collider; ShipRevive turns it back on.
	/// </summary>
	public void DisableAllHitBox() {
		boxCollider.enabled = false;
	}

	#region Buffs

    #region magnet
    /// <summary>
    /// The timer is reset before the state check, so a second pickup extends the running countdown
    /// and only refreshes its UI. A first pickup grows the effect for 0.5 s before the countdown
    /// starts, and if the ship died during that tween the buff is cancelled instead.
    /// </summary>
    public void MagnetUpgrade() {
        if (shipOut) { return; }
        magnetUpgradeCoolDown = 10f;
        if (magnetUpgrading) {
            ItemUI.Instance.MagnetCoolDown(10f, true);
        } else {
            magnetUpgrading = true;
            shipMagnetEffect.SetActive(true);
            Transform magnetEffect = shipMagnetEffect.transform;
            magnetEffect.localScale = Vector3.zero;
            magnetEffect.DOScale(Vector3.one, 0.5f).OnComplete(delegate {
                ItemUI.Instance.MagnetCoolDown(10f, false);
                if (!isDead) {
                    StartCoroutine(MagnetUpgradeCountDown());
                } else {
                    CancelMagnet();
                }
            });
        }
    }

    /// <summary>
    /// The range is raised to 5 for the buff's length. A powerupCountDownRate of 2, for example,
    /// makes the 10 s buff last 5 s.
    /// </summary>
    IEnumerator MagnetUpgradeCountDown() {
        magnet.magnetRange = 5f;
        do {
            magnetUpgradeCoolDown -= Time.deltaTime * GameController.Instance.powerupCountDownRate;
            yield return null;
        } while (magnetUpgradeCoolDown > 0);
        CancelMagnet();
    }

    /// <summary>
    /// Puts the range back to the trained default, then shrinks the effect over 0.5 s before hiding
    /// it.
    /// </summary>
    public void CancelMagnet() {
        magnetUpgrading = false;
        magnet.magnetRange = magnetDefaultRadius;
        InGameSound.Instance.StopMagnetLoop();
		ItemUI.Instance.CancelMagnetCoolDown();
        shipMagnetEffect.transform.DOScale(Vector3.zero, 0.5f).OnComplete(delegate {
            shipMagnetEffect.SetActive(false);
        });
    }

    public void SetUseMaxMagnetRange(bool useIt) {
        magnet.useMaxRange = useIt;
    }
    #endregion

    #region power up
    /// <summary>
    /// Full stacks skip the flying effect and only trigger overload when that is unlocked.
    /// Otherwise the stack is counted when the effect reaches the UI slot, not when this method is
    /// called.
    /// </summary>
    public void PowerUp() {
        if (shipOut) { return; }
        if (currentPowerUp >= maxPowerUp) {
            if (activeOverloadWhenGetGunUpgrade) {
                OverLoad();
            }
        } else {
            Transform powerUp = Pooling.Instance.SpawnObject("Fx_powerUp_Damage", "Effects/").GetComponent<Transform>();
            powerUp.position = myTransform.position;
            // Clears the trail so a pooled effect does not draw a streak from where it was last
            // used.
            powerUp.GetChild(2).GetComponent<TrailRenderer>().Clear();
            Vector3 endPosition = UINaviInGame.Instance.NextPowerUpPosition();
            endPosition.z = 0;
            Vector2 angleVector = endPosition - myTransform.position;
            float distance = Vector2.Distance(endPosition, myTransform.position);
            // The flight time is distance divided by 8, and the bend point sits halfway along a
            // direction turned 8 to 15 degrees either way. For example, 6 units gives 0.75 s with
            // a bend 3 units out.
            float time = distance / 8;
            distance = distance / 2;
            angleVector.Normalize();
            angleVector = Static.VectorByRotateAngle(Random.Range(8, 16) * (Random.value < 0.5f ? -1 : 1), angleVector);
            Vector3 passMiddle = Static.GetPointFromPoint(distance, angleVector, myTransform.position);
            Vector3[] drawnPath = new[] { myTransform.position, passMiddle, endPosition };
            powerUp.DOPath(drawnPath, time, PathType.CatmullRom, PathMode.TopDown2D, 5, Color.red).SetEase(Ease.InQuad).OnComplete(delegate {
                // Switched off and on so the effect is re-enabled even when a previous upgrade
                // left it active.
                shipGunUpgradeEffect.SetActive(false);
                shipGunUpgradeEffect.SetActive(true);
                currentPowerUp++;
                // During overload the guns stay at MaxPowerUp. The new stack is still counted, and
                // CancelOverload applies it later.
                if (!overLoading) {
                    for (int i = 0; i < listShips.Count; i++) {
                        listShips[i].GunUpgrade(currentPowerUp);
                    }
                }
                UINaviInGame.Instance.InCreaseNumPowerActived();
                GameObject powerUpEffect = Pooling.Instance.SpawnObject("Fx_powerUp_Damage_Exp", powerUp.position, true, "Effects/");
                Pooling.Instance.ReturnObject("Fx_powerUp_Damage_Exp", powerUpEffect, 0.8f);
                Pooling.Instance.ReturnObject("Fx_powerUp_Damage", powerUp.gameObject, 0);
				if (activeOverloadWhenGetGunUpgrade) {
                    OverLoad();
                } else {
                    SetDroneAttackSpeed();
                }   
            });
        }
    }
	#endregion

	#region overload
	/// <summary>
	/// A booster grants 30 s once. Otherwise the timer is raised to at least overloadDuration,
	/// never added to: 2 s left with a 7.2 s duration becomes 7.2 s, and 10 s left stays 10 s.
	/// </summary>
	public void OverLoad() {
        if (shipOut) { return; }
		
		if(overloadBooster){
			overLoadCoolDown = overloadBoosterDuration;
			overloadBooster = false;
		} else {
			if (overLoadCoolDown < overloadDuration) {
				overLoadCoolDown = overloadDuration;
			}
		}
        
        // When overload is already running, only the UI and effect are refreshed, because the
        // running GunOverLoad reads the updated timer each frame.
        if (overLoading) {
			ItemUI.Instance.OverLoadCoolDown(overLoadCoolDown, true);
            UIInGame.Instance.OverloadOff();
            UIInGame.Instance.OverloadOn();
            shipOverloadEffect.SetActive(true);
        } else {
            shipOverloadEffect.SetActive(true);
            shipOverloadEffect.transform.localScale = Vector3.zero;
            UIInGame.Instance.OverloadOn();
            StartCoroutine(GunOverLoad());
            ItemUI.Instance.OverLoadCoolDown(overLoadCoolDown, false);
            if (ableToStrikeLightning) {
                StartCoroutine(StrikeChainLightning());
            }
        }
    }

    /// <summary>
    /// Applies the overload damage multiplier and full gun level to every variant, then counts down
    /// at the power-up rate.
    /// </summary>
    IEnumerator GunOverLoad() {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].SetOverLoadDamage(overloadDamageMultiply);
            listShips[i].GunUpgrade(MaxPowerUp);
        }
        overLoading = true;
        SetDroneAttackSpeed();
        do {
            overLoadCoolDown -= Time.deltaTime * GameController.Instance.powerupCountDownRate;
            yield return null;
        } while (overLoadCoolDown > 0);
        CancelOverload();
    }

    /// <summary>
    /// Sets damage back to 1 and the guns back to the counted stacks. Clearing strikeLightning ends
    /// the lightning loop after its current wait.
    /// </summary>
    public void CancelOverload() {
        overLoading = false;
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].SetOverLoadDamage(1);
            listShips[i].GunUpgrade(currentPowerUp);
        }
        shipOverloadEffect.SetActive(false);
        UIInGame.Instance.OverloadOff();
        strikeLightning = false;
        ItemUI.Instance.CancelOverloadCoolDown();
        SetDroneAttackSpeed();
    }
    #endregion

    #region shield
    /// <summary>
    /// Duration works like OverLoad, with a one-time booster or a raise to at least shieldDuration.
    /// A pickup while the shield is already broken repairs it through ShieldRecover.
    /// </summary>
    public void ShieldUp() {
		if (shipOut) { return; }
		
        if(shieldBooster){
			shieldCoolDown = shieldBoosterDuration;
			shieldBooster = false;
		} else {
	        if (shieldCoolDown < shieldDuration) {
	            shieldCoolDown = shieldDuration;
	        }
		}

        if (shielding) {
            if (shieldHit) {
                ShieldRecover();
            }
            ItemUI.Instance.ShieldCoolDown(shieldCoolDown, true);
        } else {
            shipShield.SetActive(true);
            shipShield.transform.GetChild(1).gameObject.SetActive(true);
			shipShield.transform.GetChild(2).gameObject.SetActive(false);
            shieldHit = false;
            shielding = true;
            Transform shieldTransform = shipShield.transform;
            shieldTransform.localScale = Vector3.zero;
            shieldTransform.DOScale(Vector3.one, 0.3f);
            UIInGame.Instance.ShieldOn();
            QuestDataCollection.Instance.EnableShield();
            ItemUI.Instance.ShieldCoolDown(shieldCoolDown, false);

            this.PostEvent(EventID.SHIELD_UP);

            // Started by name so TurnOffShield can stop it by name. StopCoroutine(string) only
            // stops coroutines started with the string overload.
            StartCoroutine("ShieldCoolDownToBreak");
        }
    }
    /// <summary>
    /// Started by name and stopped by name in TurnOffShield. When time runs out during a post-hit
    /// grace period, ShieldCoolDown does the turning off instead.
    /// </summary>
    IEnumerator ShieldCoolDownToBreak() {
        shieldCoolDownToBreak = true;
        do {
            shieldCoolDown -= Time.deltaTime * GameController.Instance.powerupCountDownRate;
            if (shieldCoolDown <= 0) {
                shieldCoolDownToBreak = false;
            }
            yield return null;
        } while (shieldCoolDownToBreak);
        if (!shieldHit) {
            TurnOffShield();
        }
    }

    /// <summary>
    /// The grace period is the smaller of the time left and shieldDurationAfterBroken: 10 s left
    /// with a 2 s grace gives 2 s, and 1.2 s left gives 1.2 s.
    /// </summary>
    void ShieldHit() {
        shieldHit = true;
        StartCoroutine("ShieldCoolDown");
		ItemUI.Instance.ShieldCoolDown(shieldCoolDown > shieldDurationAfterBroken ? shieldDurationAfterBroken : shieldCoolDown, true);
        InGameSound.Instance.ShieldHitEffect(true);
        UIInGame.Instance.ShieldBreak(true);
    }

    /// <summary>
    /// Stops the grace countdown by name, which works because ShieldHit started it with the string
    /// overload.
    /// </summary>
    void ShieldRecover() {
        shieldHit = false;
        StopCoroutine("ShieldCoolDown");
		shipShield.GetComponent<Animation>().Stop();
        InGameSound.Instance.ShieldHitEffect(false);
        UIInGame.Instance.ShieldBreak(false);
    }

    /// <summary>
    /// Counts down in plain deltaTime, so powerupCountDownRate does not speed up the grace period
    /// as it does the other timers.
    /// </summary>
    IEnumerator ShieldCoolDown() {
		shipShield.GetComponent<Animation>().Play();
        float coolDown = shieldCoolDown > shieldDurationAfterBroken ? shieldDurationAfterBroken : shieldCoolDown;
        do {
            coolDown -= Time.deltaTime;
            yield return null;
        } while (coolDown > 0);
        
        InGameSound.Instance.ShieldDownEffect();
        TurnOffShield();
    }

    /// <summary>
    /// Shrinks the shield to 0.1 before hiding it. ShieldUp sets its scale to zero before growing
    /// it again.
    /// </summary>
    public void TurnOffShield() {
        StopCoroutine("ShieldCoolDownToBreak");
        shielding = false;
        shieldHit = false;
        UIInGame.Instance.ShieldOff();
        QuestDataCollection.Instance.DisableShield();

        this.PostEvent(EventID.SHIELD_OFF);
        shipShield.GetComponent<Animation>().Stop();
        shipShield.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.3f).OnComplete(delegate {
            shipShield.SetActive(false);
        });
    }
    #endregion

    #region missle
    /// <summary>
    /// Ignored while the ship is dead.
    /// </summary>
    public void ShootMissle() {
        if (isDead) {
            return;
        }
        StartCoroutine(ShootHeatSeekingMissle());
    }
    IEnumerator ShootHeatSeekingMissle() {
        // Spreads the missiles evenly: 6 missiles are 60 degrees apart and 8 are 45 degrees apart,
        // starting straight up.
        float spacingAngle = 360f / missileCount;
        Vector2 shootDirection = Static.VectorByRotateAngle(0, Vector2.up);
        // Targets are taken from the enemies on screen at launch and picked at random for each
        // missile, so several missiles can share a target.
        BaseEnemy[] inScreenEnemies = GameController.Instance.enemies.Where(enemy => enemy.inScreen).ToArray();
        InGameSound.Instance.RocketLaunch();
        for (int i = 0; i < missileCount; i++) {
            HeatSeekingMissile missile = Pooling.Instance.SpawnObject("HeatSeekingMissile", myTransform.position, true, "Bullets/").GetComponent<HeatSeekingMissile>();
            missile.myTransform.position = myTransform.position;
            // Damage is based on the current ship's level scaled by the trained missile
            // multiplier.
            missile.SetDamage(currentShip.currentShipLevel, missileDamageMultiply);
            if (inScreenEnemies.Length > 0) {
                BaseEnemy target = inScreenEnemies[Random.Range(0, inScreenEnemies.Length)];
                missile.Shoot(target.myTransform, shootDirection, doSplashDamage: missileDoSplashDamage);
            } else {
                missile.Shoot(null, shootDirection, doSplashDamage: missileDoSplashDamage);
            }
            shootDirection = Static.VectorByRotateAngle(spacingAngle, shootDirection);
        }
        yield return null;
    }
    #endregion

    #region storm
    /// <summary>
    /// Every strikeLightningCoolDown seconds it strikes the nearest enemy, skipping the dummy
    /// target. The flag is checked only after each wait, so one more wait passes after it is
    /// cleared.
    /// </summary>
    public IEnumerator StrikeChainLightning() {
        strikeLightning = true;
        do {
            Transform target = GameController.Instance.EnemyNearestToObject(myTransform);
            if (target != null && target != dummyTarget.myTransform) {
                lightningManager.ChainLightning(myTransform, target, 3);
            }
            yield return new WaitForSeconds(strikeLightningCoolDown);
        } while (strikeLightning);
    }

    #endregion

    #endregion

    #endregion

    #region ShortTermBuff
    /// <summary>
    /// Sets the same damage factor on every variant; CountDownDamageBuff uses 1 to remove it.
    /// </summary>
    public void ShortTermBuffDamage(float buffPercent) {
        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].SetDamageBuff(buffPercent);
        }
    }

    /// <summary>
    /// Lowers the factor in a straight line to 1 over expireTime. For example, 1.5 over 5 s drops
    /// by 0.1 each second, and the factor is then set to exactly 1.
    /// </summary>
    IEnumerator CountDownDamageBuff(float buffPercent, float expireTime) {
        float decreaseRate = (buffPercent - 1) / expireTime;
        
        do {
            buffPercent -= decreaseRate * Time.deltaTime;
            for (int i = 0; i < listShips.Count; i++) {
                listShips[i].SetDamageBuff(buffPercent);
            }
            expireTime -= Time.deltaTime;
            yield return null;
        } while (expireTime > 0);

        for (int i = 0; i < listShips.Count; i++) {
            listShips[i].SetDamageBuff(1);
        }
    }
    #endregion

    #region booster
    public void UseBooster() {
        StartCoroutine(ApplyBooster());
    }

    /// <summary>
    /// Applies each purchased booster in turn, 0.5 s apart: two gun power-ups, then overload, then
    /// shield. OverLoad and ShieldUp clear their own flags.
    /// </summary>
    IEnumerator ApplyBooster() {
        if (gunBooster) {
            UIInGame.Instance.ShowGetItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_gun"), myTransform.position);
            UIInGame.Instance.SetTextStyleItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_gun"));
            
            for (int i = 0; i < gunBoosterPowerUpCount; i++) {
                if (i != 0) {
                    yield return new WaitForSeconds(0.5f);
                }
                PowerUp();
            }

            gunBooster = false;
            QuestDataCollection.Instance.UseBoosterAchivements();
        }

        if (overloadBooster) {
            yield return new WaitForSeconds(0.5f);
            OverLoad();
            UIInGame.Instance.ShowGetItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_overload"), myTransform.position);
            UIInGame.Instance.SetTextStyleItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_overload"));
            QuestDataCollection.Instance.UseBoosterAchivements();
        }

        if (shieldBooster) {
            yield return new WaitForSeconds(0.5f);
            UIInGame.Instance.ShowGetItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_shield"), myTransform.position);
            UIInGame.Instance.SetTextStyleItemText(UILocalization.Instance.GetLocalizedValue("txt_booster_shield"));
            ShieldUp();
            QuestDataCollection.Instance.UseBoosterAchivements();
        }
    }
    #endregion

    #region slow and stop
    /// <summary>
    /// Values of 1 or above are capped to 1 and end the slow. Smaller values are stored as the step
    /// fraction, so 0 stops movement completely.
    /// </summary>
    public void SetSlow(float value = 1) {
        if (value >= 1) {
            value = 1;
            beingSlowed = false;
        } else {
            beingSlowed = true;
        }
        slowModifier = value;
    }
    #endregion

    #region complete and revive

    public bool moveAble;
    public bool isDead;

    // destination
    [SerializeField]
    private Vector3 inScreenPosition;
    [SerializeField]
    private Vector3 startPosition;

    /// <summary>
    /// Set once the exit has begun; it blocks buff pickups and the sideways-only movement in Move.
    /// </summary>
    private bool shipOut = false;

    /// <summary>
    /// Flies the ship from startPosition to inScreenPosition over 1 s. The ship is invulnerable
    /// during the flight and for 1.5 s after it lands, through Invoke. The reviveShield visual
    /// shows only when no real shield is granted.
    /// </summary>
    public void Revive() {
        invulnerable = true;
        ships.SetActive(true);
        moveAble = false;
        myTransform.position = startPosition;

        if (!gainShieldOnRevive) {
            reviveShield.gameObject.SetActive(true);
        }
        magnet.CheckItem();
        myTransform.DOMove(inScreenPosition, 1f, false).SetEase(Ease.OutQuad).OnComplete(delegate {
            SpawnDrone();
            isDead = false;
            // If the level ended while the ship was dead, landing restarts the exit instead of
            // resuming play.
            if (GameController.Instance.isGameEnd) {
                StartCoroutine(ToInfinityAndBeyond());
            } else {
                ShipRevive();
                ShipShoot();
                this.PostEvent(EventID.SHIP_READY);
            }
            Invoke("ShipVulnerable", 1.5f);
        });
        // The revive shield is granted at the start of the flight and is skipped when the level
        // has already ended.
        if (!GameController.Instance.isGameEnd && gainShieldOnRevive) {
            ShieldUp();
        }
        
        // Revives are counted only for players whose saved highest level in the current mode is
        // above 1.
        if (GameController.Instance.isHardMode) {
            if (GameData.Instance.dataKeeper.GetMaxHardLevel() > 1) {
                GameData.Instance.dataKeeper.CountRevivePerHour();
            }
        } else if (GameData.Instance.dataKeeper.GetMaxLevel() > 1) {
            GameData.Instance.dataKeeper.CountRevivePerHour();
        }
    }

    private void ShipVulnerable() {
        reviveShield.gameObject.SetActive(false);
        invulnerable = false;
    }

    #region Intro
    /// <summary>
    /// Creates the drones before waiting. After the wait, a tutorial run only posts ShipInPosition
    /// and leaves the ship invulnerable. Otherwise the ship is armed, the level starts and boosters
    /// apply.
    /// </summary>
    public IEnumerator FlyInDone(float time) {
        InitDrone();
        shipOut = false;
        yield return new WaitForSeconds(time);
        SpawnDrone();
        shipOut = false;
        InGameSound.Instance.PlayShipEngine(0.1f);
        if (GameController.Instance.showTutorial) {
            this.PostEvent(EventID.ShipInPosition);
        } else {
            invulnerable = false;
            ShipRevive();
            ShipShoot();
            GameController.Instance.StartLevel();
            UseBooster();
            this.PostEvent(EventID.SHIP_IN);
            this.PostEvent(EventID.SHIP_READY);
            if (Static.inTesting && GameObject.Find("TestController") != null) {
                TestController.Instance.ShowTestPanel();
            }
        }
    }
    #endregion

    #region Outro
    public IEnumerator ToInfinityAndBeyond() {
        // A dead ship is revived first; the revive flight starts the exit again on arrival.
        if (isDead) {
            Revive();
            yield break;
        }
        // Waits until there are no enemies, then 0.8 s more, before turning off every buff and
        // flying to (0,-1,0) in 0.75 s.
        yield return new WaitUntil(() => isDead == false);
        if (GameController.Instance.enemies.Count > 0) {
            yield return new WaitUntil(() => GameController.Instance.enemies.Count == 0);
            yield return new WaitForSeconds(0.8f);
        }
        moveAble = false;
        DisableAllHitBox();
        ShipStopShooting();
        TurnOffShield();
        CancelMagnet();
        CancelOverload();
        CurrentShip.PlayFlyOutAnimation();
        shipOut = true;
        myTransform.DOMove(new Vector3(0f, -1f, 0f), 0.75f, false).OnComplete(delegate {
            StartCoroutine(FlyOut());
        });
        yield return null;
    }

    /// <summary>
    /// LevelWin follows 2.2 s after the ship reaches its exit point, with the drones leaving 1.25 s
    /// in.
    /// </summary>
    IEnumerator FlyOut() {
        yield return new WaitForSeconds(1.25f);
        DroneFlyOut(15, 10.5f);
        yield return new WaitForSeconds(0.95f);
        InGameSound.Instance.StopShipEngine();
        GameController.Instance.LevelWin();
    }


    #endregion Outro
    #endregion complete and revive

    #region Drone

    /// <summary>
    /// Set by SetPilotTraining and handed to the drones once in InitDrone.
    /// </summary>
    private float droneDamageMultiplier = 1f;
    [SerializeField]
    DroneController droneController;
    // ship drones
    private bool gunUpgradeEffectDrone;
    private bool overloadEffectDrone;


    /// <summary>
    /// Test mode uses two fixed drones at evolve 1 and level 1, and ship tests use the chosen test
    /// drone at evolve 4 and level 60. Other runs use the saved drones in slots 0 and 1. The drones
    /// then follow SHIP_READY to move into place.
    /// </summary>
    void InitDrone() {
        droneController = Instantiate(VResources.Load<GameObject>("Prefabs/Drones/PlayerDrone")).GetComponent<DroneController>();
        droneController.gameObject.name = "MyDrone";
        if (Static.testMode) {
            droneController.InitDroneController(CurrentShip.ActiveShip, DRONE_NAME.Falcon, DRONE_NAME.Grosbeak);
            droneController.SetupDrone(evolve: 1, level: 1);
        } else if (GameController.Instance.isTestShip) {
            droneController.InitDroneController(CurrentShip.ActiveShip, UIPlayerInfor.Instance.CurrentTestDrone, DRONE_NAME.Empty);
            droneController.SetupDrone(evolve: 4, level: 60);
        } else {
            droneController.InitDroneController(CurrentShip.ActiveShip, GameData.Instance.dataKeeper.SelectedDrone(0), GameData.Instance.dataKeeper.SelectedDrone(1));
            droneController.SetupDrone();
            AnalyticDataCollector.Instance.analIngame.UseDrone(GameData.Instance.dataKeeper.SelectedDrone(0), GameData.Instance.dataKeeper.SelectedDrone(1));
        }
        droneController.SetDroneDamage(droneDamageMultiplier);
        this.RegisterListener(EventID.SHIP_READY, (obj) => {
            MoveDrone();
        });
    }

    public BaseDrone[] CurrentDrones {
        get {
            return droneController.CurrentDrones;
        }
    }

    public void ChangeDrone(int side, DRONE_NAME droneName) {
        droneController.SwitchDrone(droneName, side);
    }

    public void SetupDrone(int evolve, int level) {
        droneController.SetupDrone(evolve, level);
    }

    /// <summary>
    /// Overload gives 1.3 at drone training 2, and training 3 multiplies in 3% per stack, capped at
    /// 15%. For example, 4 stacks give 1.12, 6 stacks are capped at 1.15, and with overload 4
    /// stacks give 1.456.
    /// </summary>
    void SetDroneAttackSpeed() {
        float attackSpeedMul = 1;
        if (overLoading && overloadEffectDrone) {
            attackSpeedMul = 1.3f; // theo style concept thi la + 30% attack speed (doi voi drone)
        } else {
            attackSpeedMul = 1;
        }
        if (gunUpgradeEffectDrone) {
            float gunUpgradeStackBonus = currentPowerUp * 0.03f; // theo style concept thi la + 3% moi stack
            if (gunUpgradeStackBonus > 0.15f) {
                gunUpgradeStackBonus = 0.15f;
            }
            gunUpgradeStackBonus += 1;
            attackSpeedMul *= gunUpgradeStackBonus ;
        }
        droneController.SetDroneAS(attackSpeedMul);
    }

    private void SpawnDrone() {
        droneController.SpawnDrone();
    }

    private void MoveDrone() {
        droneController.MoveDrone(true);
    }

    private void DroneShoot() {
        droneController.SetShooting(true);
    }

    private void DroneStopShoot() {
        droneController.SetShooting(false);
    }

    private void DroneDie() {
        droneController.DroneDie();
    }

    /// <summary>
    /// Called from SwitchShip so the drones follow the newly active ship.
    /// </summary>
    private void ChangeDroneMotherShip() {
        droneController.ChangeMotherShip(CurrentShip.ActiveShip);
    }

    /// <summary>
    /// Passes the exit height and speed on to the drone controller's own exit.
    /// </summary>
    public void DroneFlyOut(float y, float speed) {
        droneController.ToInfinityAndBeyond(y, speed);
    }
    #endregion Drone
}
