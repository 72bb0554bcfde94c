/*
 * Plays a random impact clip at a slightly varied pitch when the collision speed is above 2 and
 * nothing is already playing.
 */
using UnityEngine;

public class ImpactAudio : MonoBehaviour {
	
	public AudioClip[] impactSounds;
	private AudioSource myaudio;
	
	void Start () {
		myaudio = GetComponent<AudioSource>();	
	}
	
	void OnCollisionEnter(Collision collision) {
		
		if(collision.relativeVelocity.magnitude > 2f && ! myaudio.isPlaying)
		{
			// The range starts at 1, and the played clip is then swapped into slot 0, so the same
			// clip is never picked twice in a row.
			int randomSound = Random.Range(1, impactSounds.Length);
			
			myaudio.clip = impactSounds[randomSound];

			// Pitch falls between 0.9 and 1.0.
			myaudio.pitch = 0.9f + 0.1f * Random.value;
			
			myaudio.PlayOneShot(myaudio.clip);
			impactSounds[randomSound] = impactSounds[0];
			impactSounds[0] = myaudio.clip;
			
			
			
		}
	}
}
