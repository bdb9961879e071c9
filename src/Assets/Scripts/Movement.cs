using UnityEngine;


public class Movement : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves up one unit per second along the main camera's own axes.
        transform.Translate(Vector3.up * Time.deltaTime, Camera.main.transform);
    }
}
