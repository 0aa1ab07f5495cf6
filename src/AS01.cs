/*
 * Plays a clip once through the assigned AudioSource, so overlapping sounds layer.
 */
using UnityEngine;

public class AS01 : MonoBehaviour{

	public AudioSource source;

	public void PlaySfx(AudioClip clip){
		source.PlayOneShot(clip);
	}
	
}
