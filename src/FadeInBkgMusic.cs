/*
 * Starts the attached AudioSource silent and eases its volume toward 0.35 each frame at
 * musicFadeSpeed.
 */
using UnityEngine;

public class FadeInBkgMusic : MonoBehaviour {

	public float musicFadeSpeed = 1f;

	private void Awake ()
	{
		GetComponent<AudioSource>().volume = 0f;
	}

	private void Update ()
	{
		MusicFadeIn ();
	}

	void MusicFadeIn ()
	{
		GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0.35f, musicFadeSpeed * Time.deltaTime);
	}
}
