using UnityEngine;
using System.Collections;

/// <summary>
/// Every Play* call overwrites the shared index and position, so a second call before the first
/// Invoke fires makes both play the second clip at the second position.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour {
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
	
	/// <summary>
	/// The clip is picked now but played after delay seconds; an empty hits array makes
	/// Random.Range return 0 and the later lookup fail.
	/// </summary>
	public void PlayHit(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, hits.Length);
		
		Invoke("playHit", delay);
	}
	
	public void playHit()
	{
        AudioSource.PlayClipAtPoint(hits[index], posToPlay);
	}
	
	public void PlayDemage(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, objectDemage.Length);
		
		Invoke("playDemage", delay);
	}
	
	public void playDemage()
	{
        AudioSource.PlayClipAtPoint(objectDemage[ index ], posToPlay);
	}

	/// <summary>
	/// The index drawn here is never read by playCash, which always plays the single cash clip.
	/// </summary>
	public void PlayCash(float delay, Vector3 pos)
	{
		posToPlay = pos;
		
		index = Random.Range(0, objectDemage.Length - 1);
		
		Invoke("playCash", delay);
	}
	
	public void playCash()
	{
        AudioSource.PlayClipAtPoint(cash, posToPlay);
	}
}
