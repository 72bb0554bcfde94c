using UnityEngine;

public class Lightflicker : MonoBehaviour {
	
	// Use this for initialization
	private Light mylight;
	//you can choose two intensities 
	public float minFlickerIntensity = 0.5f;
	public float maxFlickerIntensity = 2.5f;
	//all lights are set at the same non flickering intensity
	//but each one has a random intensity offset
	private float randomintensity;
	void Start () {
		// A per-light offset along the noise x axis keeps the lights flickering out of step.
		randomintensity = Random.Range(0f,6f);
	}
	
	// Update is called once per frame
	void Update () {
			float Noisy = Mathf.PerlinNoise(randomintensity, Time.time);
			mylight = GetComponent<Light>();
			// PerlinNoise gives roughly 0 to 1, so with the defaults 0.5 maps to an intensity of
			// 1.5.
			mylight.intensity = Mathf.Lerp(minFlickerIntensity , maxFlickerIntensity , Noisy);
	}
}
