using UnityEngine;

/// <summary>
/// Background music and the button click, each played only while its setting is on.
/// </summary>
public class Sound_Controller : MonoBehaviour {
	public AudioSource ref_music;
	public AudioSource ref_click;

	void Awake(){
		Singleton<Game_Controller>.Instance.ref_soundController = this;
	}

	public void Play_backGroundMusic(){
		if (Singleton<Game_Controller>.Instance.ref_Constants._Get_Music_Status ()) {
			if (!ref_music.isPlaying)
				ref_music.Play ();
		} else {
			ref_music.Stop ();
		}
	}

	public void _BtnSound(){
		if (Singleton<Game_Controller>.Instance.ref_Constants._Get_Sound_Status ())
			ref_click.Play ();
	}
}
