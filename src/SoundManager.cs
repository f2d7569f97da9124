using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip[] clips;

	// Plays the clip of that name on this object's AudioSource, only while the menu's sound is on.
	public void PlaySound(string clipName){
		if(!MenuManager.soundStatus){
			return;
		}
		AudioSource source = GetComponent<AudioSource>();
		for(int i=0;i<clips.Length;i++){
			if(clips[i].name == clipName){
				source.clip = clips[i];
				source.Play();
			}
		}
	}
}
