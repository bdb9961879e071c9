/*
 * Feeds a character seed to GestionSons. Start fills an empty seed with 150 random characters.
 * Once 5 seconds have passed since level load, Update plays one seed character's clip every
 * DuréeDesRush seconds and advances nextLetter each time. Initiate restarts from the first
 * character of a fresh seed.
 */
using System;
using UnityEngine;

public class Level : MonoBehaviour {
    
    [SerializeField]
    private GestionSons sons;

    [SerializeField]
    private char[] seed;

    [SerializeField]
    private float DuréeDesRush;

    private float dernierTemps;

    private int nextLetter;

	// Use this for initialization
	void Start () {
		
        if (seed.Length == 0)
        {
            seed = generateSeed(150).ToCharArray();
        }
        computeLevel();

    }
	
	// Update is called once per frame
	void Update () {
		if (Time.timeSinceLevelLoad>5 &&Time.timeSinceLevelLoad - dernierTemps > DuréeDesRush)
        {
            sons.playGroup(seed[nextLetter]);
            nextLetter++;
            dernierTemps = Time.timeSinceLevelLoad;
        }
	}

    private string generateSeed(int length)
    {
        System.Random random = new System.Random();
        string seed = string.Empty;
        for (int i = 0; i < length; i++)
        {
            // System.Random.Next excludes its upper bound, so the characters have codes 48 to 125.
            seed += (char)random.Next(48, 126);
        }
        return seed;
    }

    private void computeLevel()
    {
    }

    public void Initiate()
    {
        nextLetter = 0;
        seed = generateSeed(150).ToCharArray();
        computeLevel();
    }
}
