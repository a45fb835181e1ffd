/*
 * Streams an audio clip from url at start, and plays it whenever the clip is ready but not
 * playing, so it restarts after finishing.
 */
using UnityEngine;

public class DownloadAndPlay : MonoBehaviour {
	public string url;

	void Start () {
		WWW www = new WWW(url);
		GetComponent<AudioSource>().clip = www.GetAudioClip(false,true);
	}

	void Update () {
		if(!GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip.isReadyToPlay) {
			GetComponent<AudioSource>().Play();
		}
	}
}
