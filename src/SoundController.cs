/*
 * Plays one-shot sound clips at world positions after a delay, through a single instance that
 * Start publishes for getInstance. Each Play* method picks a clip index, stores it and the
 * position in shared fields, and starts playLater. The lowercase play* methods play at once from
 * those shared fields, so they use whatever the most recent Play* call stored.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each Play* call hands its own clip index and position to the delayed play, so calls that overlap
/// do not take each other's.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour {
	/// <summary>
	/// Set in Start, so getInstance returns null until a Start has run, and after that it returns
	/// whichever instance started last.
	/// </summary>
	static SoundController instance;

	public AudioClip[] hits, objectDemage;
	public AudioClip cash;
	public Hashtable clips;
	
	private int index;
	Vector3 posToPlay = Vector3.zero;
	
	public static SoundController getInstance()
	{
		return instance;
	}
	
	void Start()
	{
		instance = this;
	}
	
	public void PlayHit(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, hits.Length);
		
		StartCoroutine(playLater(hits, index, posToPlay, delay));
	}
	
	public void playHit()
	{
        AudioSource.PlayClipAtPoint(hits[index], posToPlay);
	}
	
	public void PlayDemage(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, objectDemage.Length);
		
		StartCoroutine(playLater(objectDemage, index, posToPlay, delay));
	}
	
	public void playDemage()
	{
        AudioSource.PlayClipAtPoint(objectDemage[ index ], posToPlay);
	}

	public void PlayCash(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, objectDemage.Length - 1);
		
		StartCoroutine(playLater(new AudioClip[] { cash }, 0, posToPlay, delay));
	}
	
	public void playCash()
	{
        AudioSource.PlayClipAtPoint(cash, posToPlay);
	}

	/// <summary>
	/// Waits delay seconds of scaled game time, then plays clips[i] at pos through
	/// PlayClipAtPoint's temporary AudioSource.
	/// </summary>
	IEnumerator playLater(AudioClip[] clips, int i, Vector3 pos, float delay)
	{
		yield return new WaitForSeconds(delay);
        AudioSource.PlayClipAtPoint(clips[i], pos);
	}
}
