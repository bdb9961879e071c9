/*
 * Plays audio from one AudioSource and watches its spectrum. Every half second, Update averages a
 * low-frequency band into a level and raises a spike flag when it goes past a threshold; spike()
 * hands that flag out once and clears it. playGroup swaps the source's clip for one of m_samples
 * chosen from a character code. Start must run first, since it fetches the AudioSource and
 * allocates the spectrum buffer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GestionSons : MonoBehaviour {

    public List<AudioClip> m_samples;
    private float m_lastTime;

    private const float SPIKE_FREQUENCY_MAX = 30.0f;

    private const int SAMPLE_DE_BASE = 0;

	private float SPIKE_VALUE_UP = 1f;
	private float SPIKE_VALUE_DOWN = -1f;

    private int m_lastNumberOfWave;

    private int m_rushNumber;

    private bool isSpike;
    
    // Use this for initialization
    void Start()
    {
        m_lastTime = Time.time;
        foreach (AudioClip clip in m_samples)
        {
            Debug.Log(clip.frequency);
        }
        audio = GetComponent<AudioSource>();
        audio.Play();
        freqData = new float[nSamples];
        // Nyquist frequency: the spectrum bins span 0 to half the output sample rate.
        fMax = AudioSettings.outputSampleRate / 2;
    }

    private int nSamples = 1024;
    private float[] sample = new float[8192];
    private float[] freqData;
    private float fMax;
    private AudioSource audio;

    // Update is called once per frame
    void Update()
    {
        // Checks at most once per 0.5 seconds of Time.time.
        if (Time.time - m_lastTime > 0.5)
        {
            float intensite = BandVol(20, SPIKE_FREQUENCY_MAX);
            Debug.Log(intensite);
            if (intensite > SPIKE_VALUE_UP || intensite < SPIKE_VALUE_DOWN)
            {
				isSpike = true;
            }
            m_lastTime = Time.time;
        }
    }

    float BandVol(float fLow, float fHigh)
    {
        // Keeps fLow within 20..fMax and fHigh between fLow and fMax.
        fLow = Mathf.Clamp(fLow, 20, fMax);
        fHigh = Mathf.Clamp(fHigh, fLow, fMax);
        audio.GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
        // Maps a frequency to a bin index. With fMax 24000 and 1024 bins, 20 Hz gives floor(0.85)
        // = 0 and 30 Hz gives floor(1.28) = 1, so the band covers bins 0 and 1 and the divisor
        // below is 2.
        int n1 = (int)Mathf.Floor(fLow * nSamples / fMax);
        int n2 = (int)Mathf.Floor(fHigh * nSamples / fMax);
        float sum = 0;
        for (int i = n1; i <= n2; i++)
        {
            sum += freqData[i];
        }
        return sum / (n2 - n1 + 1);
    }

    public void playGroup(char letter)
    {
        // The character's code modulo the clip count picks the clip; for example, 'A' (65) with 4
        // clips selects clip 1.
        audio.clip = m_samples[letter % m_samples.Count];
        audio.Play();
    }

    public bool spike()
    {
        if (isSpike)
        {
            isSpike = false;
            return true;
        }
        return false;
    }
    
}
