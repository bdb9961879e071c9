using UnityEngine;

public class Menu : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.JoystickButton0))
        {
            Application.Quit();
        }
        else if (Input.GetKey(KeyCode.JoystickButton3) && !Input.GetKey(KeyCode.JoystickButton1) && !Input.GetKey(KeyCode.JoystickButton2))
        {
            Application.LoadLevel("TestScene");
        }
    }
}
