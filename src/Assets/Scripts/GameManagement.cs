/*
 * Runs a play session. On Start it resets points and player life and spawns a first wave. Each
 * frame it toggles pause on one joystick button through Time.timeScale, adds 10 points per
 * unpaused second, and loads the Menu scene once the player is dead. It also spawns another wave
 * whenever the sound component reports a spike. isActive is static, so every instance shares it;
 * when it is true, Start removes this component instead.
 */
using UnityEngine;

public class GameManagement : MonoBehaviour
{
    public bool isPaused { get; set; }

    [SerializeField]
    private float points;


    [SerializeField]
    private Player player;

    [SerializeField]
    private GestionSons gestionSon;

    public Ennemy EnnemyRed;
    public Ennemy EnnemyBlue;
    public Ennemy EnnemyGreen;
    public Ennemy EnnemyYellow;
    public Vector3 spawningValues;
    public float spawnWait;
    public int NumberOfEnnemiesPerWave;
    private const int POINTS_PAR_SECONDES = 10;

    static bool isActive = false;

    // Use this for initialization
    void Start()
    {
		if (GameManagement.isActive) {
			// Removes only this component, not its GameObject.
			Destroy (this);
		}
		else {
			InitializeLevel ();
			SpawnMoreEnnemies();
			isPaused = false;
		}
    }

    void InitializeLevel()
    {
        points = 0;
        player.Initiate();
        NumberOfEnnemiesPerWave = 1;
    }

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Joystick1Button7))
		{
			if (!isPaused) {
				// With timeScale at 0, Time.deltaTime is 0, so points and any movement scaled by
				// deltaTime stop; the button is still read each Update, so the game can be
				// resumed.
				Time.timeScale = 0f;
				isPaused = true;
			} else {
				isPaused = false;
				Time.timeScale = 1f;
			}
		}
		if (!isPaused) {
			points += POINTS_PAR_SECONDES * Time.deltaTime;
			if (player.isDead()){
				StopGame();
			}
		}
        // Spike polling runs even while paused; spike() clears its flag, so each detected spike
        // yields one wave.
        if (gestionSon.spike())
        {
            SpawnMoreEnnemies();
        }
    }

    void StopGame()
    {
        Application.LoadLevel("Menu");
    }
    
    void SpawnMoreEnnemies()
    {
        int radius = 20;
        for (int i=0; i < NumberOfEnnemiesPerWave; i++)
        {
			// Integer Random.Range excludes its upper bound, so angle is a whole degree from 1 to
			// 360 and the type roll below is 1 to 4; the default case is never reached.
			int angle = Random.Range(1, 361);
            Debug.Log(Mathf.Cos(Mathf.PI / 180 * angle));
            // Point on a circle of radius 20 around the player, with z left at 0; for example,
            // angle 90 gives (x, y + 20).
            Vector3 spawnPosition = new Vector3(player.transform.position.x + (radius * Mathf.Cos((Mathf.PI/180) * angle)), player.transform.position.y + radius * Mathf.Sin((Mathf.PI / 180) * angle));
            Quaternion spawnRotation = Quaternion.identity;
            switch (Random.Range(1, 5))
            {
                case 1:
                    Instantiate(EnnemyRed, spawnPosition, spawnRotation);
                    break;
                case 2:
                    Instantiate(EnnemyBlue, spawnPosition, spawnRotation);
                    break;
                case 3:
                    Instantiate(EnnemyGreen, spawnPosition, spawnRotation);
                    break;
                case 4:
                    Instantiate(EnnemyYellow, spawnPosition, spawnRotation);
                    break;
                default:
                    break;
            }
        }
    }

}
