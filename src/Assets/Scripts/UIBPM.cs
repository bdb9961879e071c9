using UnityEngine;

public class UIBPM : MonoBehaviour {

    public TextMesh score;
    public static string life = "Life : ";
    public TextMesh lifeMesh;

	// Use this for initialization
	void Start () {
        score.text = "Score : " + Player.score.ToString();
    }
	
	// Update is called once per frame
	void Update () {
        score.text = "Score : " + Player.score.ToString();
        // life is static and written by Player.ReduceLife.
        lifeMesh.text = life;
    }
}
