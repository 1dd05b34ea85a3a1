/*
 * Drives the player's ship. Awake converts saved upgrade levels into stats, and Start sets up the
 * HUD, effect sprites and control mode. Each frame then fades effects, ticks timers, recharges the
 * shield, checks for death and reads touch or joystick input to pick a point to turn toward. The
 * public ability methods act and then reset their interval_* field to the configured length kept
 * in temp_interval_*, and AbilityCooldown counts those fields back down. The scene name chooses
 * between navigation, fighter and main-ship behaviour.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : Ship {
 
    public GameObject gameOver;
    public GameObject gameWin;
    public GameObject touchEffect;

    /// <summary>
    /// Seconds left to keep turning toward rotateTarget; each steering input sets it to 0.3.
    /// </summary>
    private float rotateTime;

    private SpriteRenderer boosterEffect;
    /// <summary>
    /// Each effect keeps its original colour, so restoring it shows the sprite at full alpha after
    /// a fade to 0.
    /// </summary>
    private Color boosterColor;
 
    private SpriteRenderer igniteEffect;
    private Color igniteColor;
    private Animator igniteAnim;
 
    private SpriteRenderer armorEffect;
    private Color armorColor;
    private Animator armorAnim;
 
    public Animator anim;
    private PlayerHPGUI hullGUI;
    private PlayerHPGUI shieldGUI;

    /// <summary>
    /// While GUITouched is true, touches don't steer the ship; GUICooldown clears the flag once
    /// GUIcooldown reaches zero.
    /// </summary>
    public bool GUITouched;
    public float GUIcooldown;

    /// <summary>
    /// Seconds between shield recharge ticks. rechargeInterval counts down and
    /// temp_rechargeInterval holds the full length.
    /// </summary>
    public float rechargeInterval;
    private float temp_rechargeInterval;

    /// <summary>
    /// Set by Action_Armor outside fighter mode and cleared by ArmorFade when main_shieldTime runs
    /// out.
    /// </summary>
    public bool invincible;

    private int max_hull;
    private int max_shield;

    // UPGRADEABLES
    public float interval_fire;
    public float interval_defensiveSquad;
    public float interval_offensiveSquad;
    public float interval_boost;
    public float interval_missile;
    public float interval_repair;

    /// <summary>
    /// Configured cooldown lengths, copied from the interval_* fields in Start before those are
    /// zeroed to track remaining time.
    /// </summary>
    public float temp_interval_fire;
    public float temp_interval_defensiveSquad;
    public float temp_interval_offensiveSquad;
    public float temp_interval_boost;
    public float temp_interval_missile;
    public float temp_interval_repair;
 
    private int main_boost;
    public int main_missiles;
    public int main_defensive_fighters_total;
    public int main_offensive_fighters_total;
    private int main_repair;
    /// <summary>
    /// Seconds of armor left. Each armor use resets it to main_repair seconds, one per repair
    /// level.
    /// </summary>
    public float main_shieldTime;

    /// <summary>
    /// Stats handed to deployed fighters, and in fighter mode used for the player's own ship.
    /// </summary>
    public int fighter_laser_dmg;
    public int fighter_missile_dmg;
    
    public int fighter_shield;
    public int fighter_hull;
    public int fighter_speed;

    public bool navigation;

    /// <summary>
    /// Ensures the GameOver coroutine starts only once, since hull stays at or below zero on later
    /// frames.
    /// </summary>
    private bool gameOverFlag;

    private Vector3 rotateTarget;
    private GUITexture joystick;
    private Joystick joystickPos;
    private float xInput;
    private float yInput;

    private Vector3 pos;
    private Vector3 touchPosition;

    private int stopFire;

    /// <summary>
    /// Joystick knob offset in pixels from its rest rectangle, updated each frame in joystick mode.
    /// </summary>
    public float joyx;
    public float joyy;

    /// <summary>
    /// Slerp rate for turning. At 60 fps the ship closes about 14/60, roughly 23%, of the remaining
    /// angle per frame.
    /// </summary>
    private float rotateSpeed = 14f;

    /// <summary>
    /// Only the value "Joystick" selects the joystick; any other value uses touch.
    /// </summary>
    private string userControlPref;
 
    /// <summary>
    /// Stats must be loaded before Start, which copies hull and shield as their maxima.
    /// </summary>
    void Awake()
    {
        LoadPlayerPrefs();
    }
    // Use this for initialization
    void Start () {
        // Keeps the configured cooldowns, then zeroes the live ones below so every ability starts
        // ready.
        temp_interval_fire = interval_fire;
        temp_interval_defensiveSquad = interval_defensiveSquad;
        temp_interval_offensiveSquad = interval_offensiveSquad;
        temp_interval_boost = interval_boost;
        temp_interval_missile = interval_missile;
        temp_interval_repair = interval_repair;
        temp_rechargeInterval = rechargeInterval;
        // The starting hull and shield become the caps for repair and recharge.
        max_hull = hull;
        max_shield = shield;

        main_shieldTime = main_repair * 1.0f;

        interval_fire = 0;
        interval_defensiveSquad = 0;
        interval_offensiveSquad = 0;
        interval_boost = 0;
        interval_missile = 0;
        interval_repair = 0;
 
        hullGUI = GameObject.Find("PlayerHull").GetComponent<PlayerHPGUI>();
        shieldGUI = GameObject.Find("PlayerShield").GetComponent<PlayerHPGUI>();

        // Each effect sprite starts fully transparent. Showing it later only needs its stored
        // colour restored.
        boosterEffect = transform.Find("Booster").GetComponent<SpriteRenderer>();
        boosterColor = boosterEffect.GetComponent<SpriteRenderer>().color;
        boosterEffect.color = new Color(boosterColor.r, boosterColor.g, boosterColor.b, 0f);
 
        igniteEffect = transform.Find("Ignite").GetComponent<SpriteRenderer>();
        igniteAnim = transform.Find("Ignite").GetComponent<Animator>();
        igniteAnim.speed = 3;
        igniteColor = igniteEffect.GetComponent<SpriteRenderer>().color;
        igniteEffect.color = new Color(igniteColor.r, igniteColor.g, igniteColor.b, 0f);
 
        armorEffect = transform.Find("Armor").GetComponent<SpriteRenderer>();
        armorAnim = transform.Find("Armor").GetComponent<Animator>();
        armorAnim.speed = 2f;
        armorColor = armorEffect.GetComponent<SpriteRenderer>().color;
        armorEffect.color = new Color ( armorColor.r, armorColor.g, armorColor.b, 0f );

        // The end screens are hidden only when both references are set.
        if (gameOver && gameWin)
        {
            gameOver.SetActive(false);
            gameWin.SetActive(false);
            
        }        

        // The Navigation scene uses no joystick, skips the HUD update and always uses touch.
        navigation = (Application.loadedLevelName == "Navigation");
        if (!navigation)
        {
            joystick = GameObject.Find("Joystick").GetComponent<GUITexture>();
            joystickPos = GameObject.Find("Joystick").GetComponent<Joystick>();
            hullGUI.UpdateStat(hull);
            shieldGUI.UpdateStat(shield);
            userControlPref = PlayerPrefs.GetString("Options_Control");
        }
        else
        {
            userControlPref = "Touch";
        }
 
    }
    // Update is called once per frame
	void Update () {
        BoosterFade();
        IgniteFade();
        ArmorFade();

        RotateCooldown();
        GUICooldown();
        AbilityCooldown();
        ShieldRecharge();
 
        GameOverSequence();

        // Turns only while input time remains after RotateCooldown's decrement earlier this frame.
        if (rotateTime >= 0)
        {
            RotateToPoint(rotateTarget, rotateSpeed);
        }

        if (userControlPref == "Joystick")
        {
            GetJoystickControl();
        }
        else
        {
            GetClickControl();
        }

        // Debug keys, in development builds only: X resets saved data, V forces a win.
        ClearPrefs();
        Victory();
    }

    /// <summary>
    /// Keeps only the paid flag across the wipe. Defaults are rewritten through LoadPlayerPrefs,
    /// then credits are seeded: 5000 when paid is 1, otherwise 1000.
    /// </summary>
    void ClearPrefs()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.X))
        {
            int paid = PlayerPrefs.GetInt("paid");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("paid", paid);
            LoadPlayerPrefs();
            if (PlayerPrefs.GetInt("paid") != 1)
            {
                PlayerPrefs.SetInt("credits", 1000);
            }
            else
            {
                PlayerPrefs.SetInt("credits", 5000);
            }
        }
    }
    void Victory()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.V))
        {
            gameWin.SetActive(true);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Starts a 0.3 s turn toward the tapped world point. The touch marker is moved and then cloned
    /// there. In navigation the booster also shows, which restarts the boost cooldown.
    /// </summary>
    void ClickMoveAction(Vector3 position)
    {
        rotateTarget = position;
        rotateTime = 0.3f;

        touchEffect.transform.position = new Vector2(position.x, position.y);
        Instantiate(touchEffect);
        if (navigation)
        {
            ShowBooster();
        }
    }

    void GetJoystickControl()
    {
        // Example: a knob moved 30 px right gives joyx 30, so the ship aims 30 world units to its
        // right.
        joyx = joystick.guiTexture.pixelInset.x - joystickPos.defaultRect.x;
        joyy = joystick.guiTexture.pixelInset.y - joystickPos.defaultRect.y;
        // Ignores input only while both axes are centred.
        if (joyx != 0 || joyy != 0)
        {
            // The pixel offset is a direction from the ship.
            rotateTarget = transform.position + new Vector3(joyx, joyy, 1);
            rotateTime = 0.3f;
        }
    }
    void GetClickControl()
    {
        // Only the first touch steers, only in its Began phase, and only when no HUD control was
        // touched recently and no IMGUI control holds focus (hotControl 0).
        if (Input.touches.Length >= 1 )
        {
            Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            if (!GUITouched && GUIUtility.hotControl == 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ClickMoveAction(clickPos);
                }
            }
        }
    }
    /// <summary>
    /// In battle scenes the ship thrusts every physics step; navigation moves without this thrust.
    /// </summary>
    void FixedUpdate()
    {
        if (!navigation)
        {
            ThrustForward();
        }
    }
 
    /// <summary>
    /// Alpha drops by frame time, so a full booster fades in about 1 s and the ignite glow below in
    /// about 5 s.
    /// </summary>
    void BoosterFade(){
        if ( boosterEffect ){
            if (boosterEffect.color.a >= 0){
                boosterEffect.color = new Color ( boosterColor.r, boosterColor.g, boosterColor.b, boosterEffect.color.a - Time.deltaTime );
            }
        }
    }
    void IgniteFade(){
        if ( boosterEffect ){
            if (igniteEffect.color.a >= 0){
                igniteEffect.color = new Color ( igniteColor.r, igniteColor.g, igniteColor.b, igniteEffect.color.a - ( Time.deltaTime / 5 ) );
            }
        }
    }
    /// <summary>
    /// Armor time runs down only while invincible. At zero the shield animation plays backwards
    /// from its end and invincibility ends.
    /// </summary>
    void ArmorFade()
    {
        if ( invincible )
        {
            main_shieldTime -= Time.deltaTime;
            if (main_shieldTime <= 0)
            {
                armorAnim.speed = -2;
                armorAnim.Play("shield", -1, 1.0f);
                invincible = false;
            }
        }
    }
    /// <summary>
    /// When turn time runs out, the turn target resets to Vector3.one.
    /// </summary>
    void RotateCooldown()
    {
        if (rotateTime <= 0)
        {
            rotateTarget = Vector3.one;
        }
        else
        {
            rotateTime -= Time.deltaTime;
        }
    }
    void GUICooldown()
    {
        if (GUIcooldown <= 0)
        {
            GUITouched = false;
        }
        else
        {
            GUIcooldown -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Each positive cooldown drops by frame time, so it can end slightly below zero.
    /// </summary>
    void AbilityCooldown(){
        if ( interval_boost > 0 ){
            interval_boost -= Time.deltaTime;
        }
        if (interval_defensiveSquad > 0)
        {
            interval_defensiveSquad -= Time.deltaTime;
        }
        if ( interval_fire > 0 ){
            interval_fire -= Time.deltaTime;
        }
        if ( interval_missile > 0 ){
            interval_missile -= Time.deltaTime;
        }
        if (interval_offensiveSquad > 0)
        {
            interval_offensiveSquad -= Time.deltaTime;
        }
        if (interval_repair > 0)
        {
            interval_repair -= Time.deltaTime;
        }
    }

    void ShieldRecharge()
    {
        // When the countdown ends a tick happens and the countdown restarts from
        // temp_rechargeInterval, whether or not the shield was below max.
        if (rechargeInterval <= 0)
        {
            // With the default shield level 3, max_shield is 90, so each tick adds max(1,
            // floor(1.8)) = 1.
            if (shield < max_shield)
            {
                // Regains 2% of max shield per tick, floored but at least 1, up to the max.
                shield = Mathf.Min(shield + Mathf.Max(1, Mathf.FloorToInt(max_shield * 0.02f)), max_shield);
                updateGUI();
            }
            rechargeInterval = temp_rechargeInterval;
        }
        else
        {
            rechargeInterval -= Time.deltaTime;
        }
    }
    void GameOverSequence(){
        if ( hull <= 0 && !gameOverFlag ){
            gameOverFlag = true;
            StartCoroutine("GameOver");
        }
    }

    /// <summary>
    /// Hides the ship sprite and plays death effects. After 1 s of scaled time it shows the
    /// game-over screen, destroys the ship and freezes time.
    /// </summary>
    IEnumerator GameOver () {
        BattleSounds.Instance.ShipDestroyed();
        VisualEffects.Instance.DeathEffect(transform.position);
        VisualEffects.Instance.SparkEffect(transform.position);
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        yield return new WaitForSeconds(1);
       
        gameOver.SetActive(true);
        Destroy(gameObject);
        Time.timeScale = 0;
    }

    public void CheckWinCondition()
    {
        StartCoroutine("EndGame");
    }
    /// <summary>
    /// Counts Enemy-tagged objects after a 2 s wait. Two or more get one of two random phrasings,
    /// exactly one gets its own line, and none shows the win screen and freezes time.
    /// </summary>
    IEnumerator EndGame () {
        yield return new WaitForSeconds(2);
        int enemsLeft = GameObject.FindGameObjectsWithTag("Enemy").Length;
        Dialogue dialogue = GameObject.Find("Text").GetComponent<Dialogue>();
    	if ( enemsLeft >= 2 ){
            if ( Random.value < 0.5f ){
                dialogue.showText(string.Empty, "Computer: " + enemsLeft + " enemies left.");
            }
            else{
                dialogue.showText(string.Empty, "Computer: " + enemsLeft + " remaining.");
            }
        }
        if ( enemsLeft == 1 ){
            dialogue.showText(string.Empty, "Computer: One enemy remaining.");
        }
        if ( enemsLeft < 1 ){
            gameWin.SetActive(true);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// In fighter mode this fires a burst of ten lasers 0.1 s apart. Otherwise it plays a charge
    /// sound and ignite pulse and fires one laser after 0.5 s. Either way the fire cooldown
    /// restarts at once, before the shot.
    /// </summary>
    public void Action_DefaultFire(){
        if(IsFighterMode()){
            StartCoroutine("DefaultFire_Fighter");
        }
        else{
            BattleSounds.Instance.MainLaserCharge();
            StartCoroutine("DefaultFire");
            igniteEffect.color = igniteColor;
            igniteAnim.Play("pulser", -1, 0);
        }
        interval_fire = temp_interval_fire;
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at timeScale 0.5 this 3 s wait lasts about 6 real
    /// seconds.
    /// </summary>
    IEnumerator resetTime()
    {
        yield return new WaitForSeconds(3);
        Time.timeScale = 1;
    }
    /// <summary>
    /// In fighter mode this slows time to half instead of granting invincibility. Both paths
    /// restart the repair cooldown, which Action_Repair shares, and reset main_shieldTime.
    /// </summary>
    public void Action_Armor(){
        if (IsFighterMode())
        {
            Time.timeScale = 0.5f;
            StartCoroutine(resetTime());
        }
        else
        {
            armorEffect.color = armorColor;
            armorAnim.speed = 2f;
            armorAnim.Play("shield", -1, 0);
            invincible = true;
        }
        BattleSounds.Instance.MainRepair();
        interval_repair = temp_interval_repair;
        main_shieldTime = main_repair * 1.0f;
    }
    IEnumerator DefaultFire(){
        yield return new WaitForSeconds(0.5f);
        igniteEffect.color = igniteColor;
        BattleSounds.Instance.MainLaser();
        ShootLaser();
    }
    IEnumerator DefaultFire_Fighter()
    {
        for (int i = 0; i < 10; i++)
        {
            ShootLaser();
            BattleSounds.Instance.FighterLaser();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void Action_Repair(){
        // Heals a damaged hull by the repair amount, up to its max.
        if ( hull < max_hull ){
            // Example: hull 55 of 60 with main_repair 5 repairs 5, while hull 58 repairs 2. At
            // full hull nothing happens and the cooldown does not restart.
            Repair(Mathf.Min(main_repair, max_hull - hull));
            interval_repair = temp_interval_repair;
            BattleSounds.Instance.MainRepair();
        }
    }

    /// <summary>
    /// In fighter mode this is a dash: a force of 70 times speed along local up, with the booster
    /// shown. Otherwise it tops up AllyFighter-tagged fighters to main_offensive_fighters_total;
    /// for example 2 alive of 5 deploys 3. The cooldown restarts even when none are deployed.
    /// </summary>
    public void Action_DeployOffensiveSquad()
    {
        if (IsFighterMode())
        {
            BattleSounds.Instance.MainBoost();
            boosterEffect.color = boosterColor;
            rigidbody2D.AddForce(transform.up * speed * 70);
        }
        else
        {
            GameObject[] allies = GameObject.FindGameObjectsWithTag("AllyFighter");
            if (allies.Length < main_offensive_fighters_total)
            {
                BattleSounds.Instance.FighterDeploy();
                DeployFighters(main_offensive_fighters_total - allies.Length, fighter_shield, fighter_hull, fighter_speed, fighter_missile_dmg, fighter_laser_dmg, "Enemy", "Enemy");
            }
        }
        interval_offensiveSquad = temp_interval_offensiveSquad;
    }

    /// <summary>
    /// Mirrors Action_DeployOffensiveSquad. In fighter mode it dashes along -up; otherwise it
    /// counts AllyDFighter-tagged fighters and passes "Player" instead of "Enemy" as the last
    /// argument.
    /// </summary>
    public void Action_DeployDefensiveSquad()
    {
        if (IsFighterMode())
        {
            BattleSounds.Instance.MainBoost();
            boosterEffect.color = boosterColor;
            rigidbody2D.AddForce(-transform.up * speed * 70);
        }
        else
        {
            GameObject[] allydfighters = GameObject.FindGameObjectsWithTag("AllyDFighter");
            if (allydfighters.Length < main_defensive_fighters_total)
            {
                BattleSounds.Instance.FighterDeploy();
                DeployFighters(main_defensive_fighters_total - allydfighters.Length, fighter_shield, fighter_hull, fighter_speed, fighter_missile_dmg, fighter_laser_dmg, "Enemy", "Player");
            }
        }
        interval_defensiveSquad = temp_interval_defensiveSquad;
    }
    
    /// <summary>
    /// Launches main_missiles missiles with target "Enemy" and restarts the missile cooldown.
    /// </summary>
    public void Action_Missiles()
    {
        StartCoroutine(ShootMissiles(main_missiles, "Enemy"));
        interval_missile = temp_interval_missile;
    }

    /// <summary>
    /// The boost cooldown restarts through ShowBooster.
    /// </summary>
    public void Action_Boost(){
        BattleSounds.Instance.MainBoost();
        BoostSpeed(main_boost);
        ShowBooster();
    }

    private void ShowBooster(){
        boosterEffect.color = boosterColor;
        interval_boost = temp_interval_boost;
    }

    /// <summary>
    /// Writes a default level for each missing key, so every read below finds a value, then turns
    /// levels into stats. With the defaults: missile_dmg 8, speed 1.6 (4*2/5), main_repair 5, laser
    /// 20, shield 90, hull 60, fighter shield and hull 6 (ceil of 4*1.5), main_boost 3 (floor of
    /// 5/1.5).
    /// </summary>
    private void LoadPlayerPrefs()
    {
        if (!PlayerPrefs.HasKey("combat_boost")) { PlayerPrefs.SetInt("combat_boost", 5); }
        if (!PlayerPrefs.HasKey("combat_missiles")) { PlayerPrefs.SetInt("combat_missiles", 5); }
        if (!PlayerPrefs.HasKey("combat_defensive_fighters")) { PlayerPrefs.SetInt("combat_defensive_fighters", 5); }
        if (!PlayerPrefs.HasKey("combat_fighters")) { PlayerPrefs.SetInt("combat_fighters", 5); }
        if (!PlayerPrefs.HasKey("combat_repair")) { PlayerPrefs.SetInt("combat_repair", 5); }
        if (!PlayerPrefs.HasKey("combat_laser_dmg")) { PlayerPrefs.SetInt("combat_laser_dmg", 2); }
        if (!PlayerPrefs.HasKey("combat_missile_dmg")) { PlayerPrefs.SetInt("combat_missile_dmg", 4); }
        if (!PlayerPrefs.HasKey("combat_shield")) { PlayerPrefs.SetInt("combat_shield", 3); }
        if (!PlayerPrefs.HasKey("combat_hull")) { PlayerPrefs.SetInt("combat_hull", 2); }
        if (!PlayerPrefs.HasKey("combat_speed")) { PlayerPrefs.SetInt("combat_speed", 4); }

        if (!PlayerPrefs.HasKey("f_combat_shield")) { PlayerPrefs.SetInt("f_combat_shield", 4); }
        if (!PlayerPrefs.HasKey("f_combat_hull")) { PlayerPrefs.SetInt("f_combat_hull", 4); }
        if (!PlayerPrefs.HasKey("f_combat_speed")) { PlayerPrefs.SetInt("f_combat_speed", 7); }
        if (!PlayerPrefs.HasKey("f_combat_laser_dmg")) { PlayerPrefs.SetInt("f_combat_laser_dmg", 1); }
        if (!PlayerPrefs.HasKey("f_combat_missile_dmg")) { PlayerPrefs.SetInt("f_combat_missile_dmg", 1); }

        main_boost = PlayerPrefs.GetInt("combat_boost");
        main_missiles = PlayerPrefs.GetInt("combat_missiles");
        main_defensive_fighters_total = PlayerPrefs.GetInt("combat_defensive_fighters");
        main_offensive_fighters_total = PlayerPrefs.GetInt("combat_fighters");

        missile_dmg = Mathf.CeilToInt(PlayerPrefs.GetInt("combat_missile_dmg") * 2);
        speed = PlayerPrefs.GetInt("combat_speed") * 2 / 5f;
        main_repair = Mathf.CeilToInt(PlayerPrefs.GetInt("combat_repair") * 1);

        laser_dmg = PlayerPrefs.GetInt("combat_laser_dmg") * 10;
        shield = PlayerPrefs.GetInt("combat_shield") * 30;
        hull = PlayerPrefs.GetInt("combat_hull") * 30;

        fighter_shield = Mathf.CeilToInt(PlayerPrefs.GetInt("f_combat_shield") * 1.5f);
        fighter_hull = Mathf.CeilToInt(PlayerPrefs.GetInt("f_combat_hull") * 1.5f);
        fighter_speed = PlayerPrefs.GetInt("f_combat_speed");
        fighter_laser_dmg = PlayerPrefs.GetInt("f_combat_laser_dmg");
        fighter_missile_dmg = PlayerPrefs.GetInt("f_combat_missile_dmg");

        main_boost = Mathf.FloorToInt(main_boost / 1.5f);

        // Fighter mode replaces the main-ship stats. With the defaults this gives hull and shield
        // 12, laser 1, missile 1 and speed floor(7/1.5) = 4.
        if (IsFighterMode())
        {
            laser_dmg = fighter_laser_dmg;
            missile_dmg = fighter_missile_dmg;

            hull = fighter_hull * 2;
            shield = fighter_shield * 2;

            speed = Mathf.FloorToInt(fighter_speed / 1.5f);
        }
    }
    /// <summary>
    /// Pushes the current hull and shield to the HUD; Projectile calls this after contact with the
    /// Player.
    /// </summary>
    public void updateGUI()
    {
        hullGUI.UpdateStat(hull);
        shieldGUI.UpdateStat(shield);
    }
}
