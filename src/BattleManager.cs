/*
 * Sets up a battle scene: Start picks a background, places the player at a random height on one
 * side, spawns enemies on the other side, then scales each enemy's stats from the player's. The
 * enemy list and boss level come from the persistent CombatStateManager when it holds ships;
 * otherwise a random set is rolled. SpawnPlayer must run before SpawnEnemies because it sets
 * playerLeft, which chooses the enemy side. The "BattleFighter" scene uses its own prefab set and
 * allows larger random groups.
 */
using UnityEngine;
using System.Linq;

public class BattleManager : MonoBehaviour {
    /// <summary>
    /// These are the x positions of the two sides: X is the right side and Y_LEFT the left.
    /// </summary>
    private const float X = 17f;
    private const float Y_LEFT = -16f;

    private CombatStateManager combatState;
    public GameObject crf;
    public GameObject ngc;
    public GameObject pirate;
    public GameObject aug;
    public GameObject crf_f;
    public GameObject ngc_f;
    public GameObject pirate_f;
    public GameObject aug_f;
    public GameObject crf_big;
    public GameObject ngc_big;
    public GameObject pirate_big;
    public GameObject aug_big;
    public int lvl;
    public int diff;
    public string ship;
    private bool playerLeft = false;

    // Use this for initialization
    void Start () {
        if(GameObject.Find("CombatStateManager")){
            this.combatState = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
        }

        if(PlayerPrefs.GetString("Options_Control") == "Touch"){
            GameObject.Find("Joystick").SetActive(false);
        }

        // A missing Options_Difficulty counts as 1, the options' default.
        diff = PlayerPrefs.GetInt("Options_Difficulty", 1);
        ChooseBattleBack();
        SpawnPlayer();
        SpawnEnemies();
    }

    private void ChooseBattleBack(){
        // The roll is 0, 1 or 2, and 0 selects bg_battleback4.
        int rand = Random.Range(0,3);
        if(rand == 1){
            GameObject.Find("background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Backgrounds/bg_battleback1");
        }else if(rand == 2){
            GameObject.Find("background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Backgrounds/bg_battleback2");
        }else{
            GameObject.Find("background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Backgrounds/bg_battleback4");
        }
    }

    private void SpawnPlayer(){
        // Values run from -2 to 1, so the player starts on the left in three rolls of four, with
        // rotation reset to 0. On the right, the rotation is left as it was.
        int rand = Random.Range(-2,2);
        float x = Y_LEFT;
        float x_right = X;
        float y = Random.Range(-9f, 9f);
        
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;

        if(rand <= 0){
            player.position = new Vector2(x, y);
            player.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            playerLeft = true;
        }else{
            player.position = new Vector2(x_right, y);
            playerLeft = false;
        }
    }

    private void SpawnEnemies()
    {
        // With no ships handed over, it rolls 2 to 3 enemies, or 2 to 8 in BattleFighter, since
        // the integer maximum is excluded.
        if(combatState.ships.Length < 1){
            string[] ships = new string[]{"crf", "aug", "pirate", "ngc"};
            int num = 4;
            if(Application.loadedLevelName == "BattleFighter"){
                num = 9;
            }
            int enemyNum = Random.Range(2,num);
            for(int i = 0; i < enemyNum; i++){
                int ran = Random.Range(0,ships.Length);
                // Each enemy gets level 1 or 2 at random, or the boss level when that is higher.
                int diffLvl = Mathf.Max(combatState.bossLevel, Random.Range(1,3));
                SpawnEnemy(ships[ran], diffLvl);
            }
        }else{
            for(int i = 0; i < combatState.ships.Length; i++){
                int diffLvl = Mathf.Max(combatState.bossLevel, Random.Range(1,3));
                SpawnEnemy(combatState.ships[i], diffLvl);
            }
        }
    }
    
    private void SpawnEnemy(string _enemy, int difficulty){
        GameObject _prefab = null;
        
        // In BattleFighter, plain names map to the _f prefabs and "_big" names to the big ones.
        // The other scene knows only the four plain names. A name that matches none leaves _prefab
        // null.
        if(Application.loadedLevelName == "BattleFighter"){
            if(_enemy == "crf_big"){
                _prefab = crf_big;
            }else if(_enemy == "aug_big"){
                _prefab = aug_big;
            }else if(_enemy == "pirate_big"){
                _prefab = pirate_big;
            }else if(_enemy == "ngc_big"){
                _prefab = ngc_big;
            }else if(_enemy == "crf"){
                _prefab = crf_f;
            }else if(_enemy == "aug"){
                _prefab = aug_f;
            }else if(_enemy == "pirate"){
                _prefab = pirate_f;
            }else if(_enemy == "ngc"){
                _prefab = ngc_f;
            }
        }else{
            if(_enemy == "crf"){
                _prefab = crf;
            }else if(_enemy == "aug"){
                _prefab = aug;
            }else if(_enemy == "pirate"){
                _prefab = pirate;
            }else if(_enemy == "ngc"){
                _prefab = ngc;
            }
        }

        // Enemies appear on the side opposite the player.
        float x = Y_LEFT;
        if(playerLeft){
            x = X;
        }

        float y = Random.Range(-9f, 9f);

        GameObject enemy = Instantiate(_prefab, new Vector3(x, y, 0), Quaternion.identity) as GameObject;

        LoadPrefs(enemy, difficulty);
    }

    private void LoadPrefs(GameObject enemyObj, int difficulty){
        Enemy enemy = enemyObj.GetComponent<Enemy>();
        Fighter fighter = enemyObj.GetComponent<Fighter>();
        PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        
        // This divisor is applied to the enemy's main stats: 1.0 for a difficulty setting of 3 or
        // less, 1.4 above.
        float diffPointer = 1.4f;
        
        if(diff <= 3){
            diffPointer = 1.0f;
        }
        
        if(enemy){
            enemy.speed = player.speed/1.2f;
            // Stats scale with the level passed in and round up. For example, player hull 100 at
            // level 2 with divisor 1.4 gives ceil(142.86) = 143.
            enemy.hull = Mathf.CeilToInt( player.hull * difficulty / diffPointer);
            enemy.shield = Mathf.CeilToInt( player.shield * difficulty / diffPointer);
            enemy.laser_dmg = Mathf.CeilToInt( player.laser_dmg * difficulty / diffPointer);
            enemy.missile_dmg = Mathf.CeilToInt( player.missile_dmg * difficulty / diffPointer);
            
            // Carried fighters get 80% of the player's fighter shield and hull, rounded up.
            enemy.f_shield = Mathf.CeilToInt( player.fighter_shield - player.fighter_shield * 0.2f );
            enemy.f_hull = Mathf.CeilToInt( player.fighter_hull - player.fighter_hull * 0.2f );
            enemy.f_speed = player.fighter_speed;
            enemy.f_laser_dmg = player.fighter_laser_dmg;
            enemy.f_missile_dmg = player.fighter_missile_dmg;
            
            // For example, main_missiles 6 gives ceil(6 / 2) = 3 at divisor 1 and ceil(6 / 2.8) =
            // 3 at divisor 1.4.
            enemy.f_missiles = Mathf.CeilToInt( player.main_missiles / (diffPointer*2f) );
            enemy.missiles = player.main_missiles;
            
            // The fighter cap is the player's offensive plus defensive fighter totals, floored,
            // plus 3.
            enemy.maxFightersAllowed = Mathf.FloorToInt(player.main_offensive_fighters_total + player.main_defensive_fighters_total) + 3;
        }
        
        if(fighter){
            fighter.speed = player.speed/1.2f;
            fighter.hull = Mathf.CeilToInt( player.hull * difficulty / diffPointer);
            fighter.shield =  Mathf.CeilToInt( player.shield * difficulty / diffPointer);
            fighter.laser_dmg = Mathf.CeilToInt( player.laser_dmg * difficulty / diffPointer);
            fighter.missile_dmg = Mathf.CeilToInt( player.missile_dmg * difficulty / diffPointer);

            // Fighters at x scale 2 get double hull and shield before the reduction below.
            if(fighter.transform.localScale.x == 2){
                fighter.hull = fighter.hull * 2;
                fighter.shield = fighter.shield * 2;
            }

            // Removes 0.6/difficulty of the value, e.g. 60% at difficulty 1 or 15% at 4.
            fighter.hull -= Mathf.FloorToInt(fighter.hull * (0.6f / diff) );
            fighter.shield -= Mathf.FloorToInt(fighter.shield * (0.6f / diff) );
        }
    }
}
