using UnityEngine;

// On a music player: keeps its volume at the music volume of the options.
public class MusicVolume : MonoBehaviour {

	void Start () {
		updateVolume();
	}

	public void updateVolume() {
		if(audio)
		{
			audio.volume = DeadHunter.music_volumen;
		}
	}
}
