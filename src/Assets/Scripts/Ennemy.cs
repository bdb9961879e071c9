/*
 * Drives one enemy. On Start it picks one of two looks at random and picks a facing from the angle
 * of its spawn position around the world origin. Each frame it then moves back along that starting
 * position toward the origin. When a trigger tagged Bullet touches it, it adds 50 to Player.score
 * and destroys itself.
 */
using UnityEngine;

public class Ennemy : MonoBehaviour {

    Animator anim;
    float x, y, z;
    Vector2 pos;
    SpriteRenderer sr;
    float speed = 0.1f;

    public int damage { get; set; }

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        int r = Random.Range(0, 2);
        if (r == 0) { anim.SetTrigger("isNote"); }
        else { anim.SetTrigger("isOeil"); }
        // Angle in degrees from the +x axis, taken from acos of x over the distance. Acos only
        // gives 0 to 180, so the next line mirrors it into 180 to 360 when y is negative. Example:
        // position (0, -5) gives acos(0) = 90, then 180 + (180 - 90) = 270, which falls in the
        // isBot range.
        float angle = (180 / (Mathf.PI) * Mathf.Acos(transform.position.x / transform.position.magnitude));
        if (transform.position.y < 0) { angle = 180 + (180 - angle); }
        if (angle > 45 && angle <= 135)
        {
            anim.SetTrigger("isTop");
        }
        else if (angle > 135 && angle <= 225)
        {
            anim.SetTrigger("isLeft");
        }
        else if (angle > 225 && angle <= 315)
        {
            anim.SetTrigger("isBot");
        }
        else if (angle <= 45 || angle > 315)
        {
            sr.flipX = true;
            anim.SetTrigger("isRight");
        }
        else
        {
            Debug.Log("AH BON");
        }
        pos = transform.position;
        // Player reads this value when this enemy touches it.
        damage = 5;
	}
	
	// Update is called once per frame
	void Update () {
        Move();
    }

    void Move()
    {
        // Each second it moves by speed times the starting offset, so with no rotation a speed of
        // 0.1 covers the whole offset in about 10 seconds; the step does not shrink near the
        // origin.
        transform.Translate(-pos * Time.deltaTime * speed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet")
        {
            Player.score+=50;
            Destroy(gameObject);
        }

    }

}
