using UnityEngine;

public class Bullet : MonoBehaviour {

    public int speed;
    Vector2 start;
    Vector3 target = new Vector3(7, 0);
    float t0;

    // Use this for initialization
    void Start () {
        start = transform.position;
        t0 = Time.time;
        
    }
	
	// Update is called once per frame
	void Update () {
        // Each frame translates by the point that MoveTowards returns, stepping from start toward
        // (7, 0) by at most deltaTime * speed.
        transform.Translate(Vector3.MoveTowards(start, target, Time.deltaTime * speed));
        // Bullets always destroy themselves two seconds of game time after Start.
        if (Time.time - t0 > 2f)
        {
            Destroy(gameObject);
        }
    }

}
