/*
 * Plays one looping environment sound through the AudioSource on this object, which is reached
 * through a static instance set in Start. Play first looks for the clip by file name in the
 * "sounds" asset group. If none is found, it streams the clip as Ogg Vorbis from the URL in a
 * coroutine. Stop halts both paths, and the shared isEnabled flag makes Play do nothing when
 * false.
 */
using System.IO;
using UnityEngine;
public class EnvSounds : MonoBehaviour
{ 
private static EnvSounds instance;
private AudioSource AS;
bool Stoped=false;
public static bool isEnabled = true;
void Start () { 
instance=this;
AS=transform.GetComponent<AudioSource>();
 }

public static EnvSounds getInstance()
{
		return instance;
}
	public void Play(string url)
	{
		if(!isEnabled)
			return;

		Stoped=false;
		// A sound still downloading would replace this one when it arrives.
		StopCoroutine("LoadAudioStream");
		// Only the file name, without folder or extension, is used as the asset key; for example,
		// a/b/rain.ogg becomes rain.
		var soundName = System.IO.Path.GetFileNameWithoutExtension(url);
		var clip=AssetsCtrl.get<AudioClip>("sounds",soundName);
		if(clip!=null)
		{
			AS.clip = clip;
			AS.loop=true;
			AS.Play();
			UnityEngine.Debug.Log("EnvSound: "+soundName);
		}
		else
		{
			// The date query gives the request URL a different eight-digit value each day.
			url+="?t="+cTime.Now.ToString("yyyyMMdd");
			UnityEngine.Debug.Log("EnvSound:"+url);
			StartCoroutine("LoadAudioStream", url);
		}

	}

	/// <summary>
	/// Started by name so that StopCoroutine with the same name can cancel it.
	/// </summary>
	private System.Collections.IEnumerator LoadAudioStream(string url)
	{
		using (var request = UnityEngine.Networking.UnityWebRequestMultimedia.GetAudioClip(url, UnityEngine.AudioType.OGGVORBIS))
		{
			yield return request.SendWebRequest();

			if (request.isNetworkError || request.isHttpError)
			{
				UnityEngine.Debug.LogError("Błąd pobierania: " + request.error);
			}
			else
			{
				var clip = UnityEngine.Networking.DownloadHandlerAudioClip.GetContent(request);
				// On success the streamed clip replaces the current one and loops; on failure the
				// current sound keeps playing.
				clip.LoadAudioData();
				AS.clip = clip;
				AS.loop=true;
				AS.Play();
			}
		}
	}

	public void Stop()
	{
		Stoped=true;
		StopCoroutine("LoadAudioStream");
		AS.Stop();
	}
}
