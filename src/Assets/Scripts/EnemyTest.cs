using UnityEngine;

public class EnemyTest : MonoBehaviour {

    BoxCollider2D b2d;
    public float speed = 2f;


	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.left * Time.deltaTime * speed);
    }

    /// <summary>
    /// Any trigger contact destroys this enemy, whatever the other collider is.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(gameObject);
    }
}
