/*
 * Reads joystick input each physics step to fire bullets, aim and choose a sprite. A held face
 * button fires the matching bullet prefab from the player's position and rotation, at most once
 * per delai_tir seconds, and sets attack mode. The analog stick sets the z rotation and one of
 * eight direction sprites, taken from the attack or normal list. Touching a trigger not tagged
 * Bullet subtracts that object's Ennemy damage, destroys it, and writes the remaining life to
 * UIBPM.life; GameManagement checks life through isDead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour
{

    public GameObject cursor;
	public GameObject perso;

    public Bullet bulletA, bulletB, bulletY, bulletX;
    /// <summary>
    /// About one sixtieth of a second between shots.
    /// </summary>
    public float delai_tir = 0.0166666f;
    float temps_dernier_tire;

    [SerializeField]
    int VieMaxDuJoueur= 10;

    int vieActuelleDuJoueur;

	int indexOfSprite = 3;
	
	public List<Sprite> spriteNormal;
    public List<Sprite> spriteAttack;

    SpriteRenderer actualSprite;

    public static int score;

    bool onAttack = false;
    // Use this for initialization
    void Start()
    {
		actualSprite = perso.GetComponent<SpriteRenderer>();
		// Index 3 is the sprite RotatePlayer picks for angles near 0, which matches
		// indexOfSprite's start value; both sprite lists need at least eight entries.
		actualSprite.sprite = spriteNormal[3];

        temps_dernier_tire = Time.time;
        Initiate();
    }

    public void Initiate()
    {
        vieActuelleDuJoueur = VieMaxDuJoueur;
    }

    public bool isDead()
    {
        return vieActuelleDuJoueur <= 0;
    }

    void FixedUpdate()
	{

        if (Input.GetKey(KeyCode.Joystick1Button0) || Input.GetKey(KeyCode.Joystick1Button1) || Input.GetKey(KeyCode.Joystick1Button2) || Input.GetKey(KeyCode.Joystick1Button3))
        {
            onAttack = true;
        }

        // The timer resets even when no button is held, so the delay counts from the last check,
        // not the last shot.
        if (Time.time - temps_dernier_tire > delai_tir)
        {
			Vector3 spawnPosition = transform.position;
            // Only one bullet per step: when several buttons are held, the first match in the
            // order 0, 1, 3, 2 wins.
            if (Input.GetKey(KeyCode.Joystick1Button0))
            {
                Instantiate(bulletA, spawnPosition, transform.rotation);
            }
            else if (Input.GetKey(KeyCode.Joystick1Button1))
            {
                Instantiate(bulletB, spawnPosition, transform.rotation);
            }
            else if (Input.GetKey(KeyCode.Joystick1Button3))
            {
                Instantiate(bulletY, spawnPosition, transform.rotation);
            }
            else if (Input.GetKey(KeyCode.Joystick1Button2))
            {
                Instantiate(bulletX, spawnPosition, transform.rotation);
            }
            temps_dernier_tire = Time.time;
        }
        if (!Input.GetKey(KeyCode.Joystick1Button0) && !Input.GetKey(KeyCode.Joystick1Button1) && !Input.GetKey(KeyCode.Joystick1Button2) && !Input.GetKey(KeyCode.Joystick1Button3))
        {
            onAttack = false;
        }

        float ver = CrossPlatformInputManager.GetAxis("Vertical");
        float hor = CrossPlatformInputManager.GetAxis("Horizontal");

        float angle = 0f;

        if (hor != 0 || ver != 0)
        {
            // Only the sign of ver matters here. hor 1 gives 0, hor 0 gives 90 and hor -1 gives
            // 180; a non-positive ver mirrors the angle below the x axis. Example: hor 0, ver -1
            // gives 90, then 180 + (180 - 90) = 270.
            angle = 90 * (1 - hor);
            if (ver <= 0)
            {
                angle = 180 + (180 - angle);
            }
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));

            RotatePlayer(angle);
        }
        
        updateSprite();

	}

    void updateSprite()
    {
        if (onAttack) {
            actualSprite.sprite = spriteAttack [indexOfSprite];
        } else {
            actualSprite.sprite = spriteNormal [indexOfSprite];
        }
    }

    void RotatePlayer(float angle)
    {
        // The child sprite object is kept at zero world rotation, so direction is shown by
        // swapping sprites rather than turning the image.
        perso.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        // Splits the circle into eight 45-degree sectors centred on multiples of 45; for example,
        // 270 falls between 247.5 and 292.5 and selects index 0.
        if (angle <= 337.5 && angle > 292.5)
        {
            indexOfSprite = 4;
        }
        else if (angle <= 292.5 && angle > 247.5)
        {
            indexOfSprite = 0;
        }
        else if (angle <= 247.5 && angle > 202.5)
        {
            indexOfSprite = 5;
        }
        else if (angle <= 202.5 && angle > 157.5)
        {
            indexOfSprite = 2;
        }
        else if (angle <= 157.5 && angle > 112.5)
        {
            indexOfSprite = 6;
        }
        else if (angle <= 112.5 && angle > 67.5)
        {
            indexOfSprite = 1;
        }
        else if (angle <= 67.5 && angle > 22.5)
        {
            indexOfSprite = 7;
        }
        else if (angle <= 22.5 || angle > 337.5)
        {
            indexOfSprite = 3;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // Any non-Bullet trigger must carry an Ennemy component, because its damage is read
        // directly.
        if (other.gameObject.tag != "Bullet")
        {
            ReduceLife(other.transform.GetComponent<Ennemy>().damage);
            Destroy(other.gameObject);
        }
    }

    private void ReduceLife(int dmg)
    {
        vieActuelleDuJoueur -= dmg;
        // UIBPM copies this string into its life text each frame.
        UIBPM.life = "Life : " + vieActuelleDuJoueur.ToString();
    }
   

    private enum Direction { Left, Right }



}
