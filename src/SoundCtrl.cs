/*
 * Plays a looping 3D sound on this object's AudioSource. The clip comes from AssetsCtrl's "sounds"
 * group by file name when it is found there; otherwise it is streamed from the URL as Ogg Vorbis.
 * PlayUrl and StopAll both cancel a pending LoadAudioStream by name, so a download that finishes
 * late cannot replace a newer sound. If PlayUrl finds no AudioSource, it adds one with linear
 * rolloff between the given distances; a source that already exists keeps its own distance
 * settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.IO;

public class SoundCtrl : MonoBehaviour
{
    GUIGameController GUIGC;
    Spawner spawner;
    Hashtable SoundsByName;
    AudioSource audioSource;

    void Start()
    {
        GUIGC = GUIGameController.getInstance();
        spawner = Spawner.getInstance();

         SoundsByName = new Hashtable();
         InitSounds();
         audioSource = GetComponent<AudioSource>();
    }

    void InitSounds()
    {
         // Replaces the empty table created in Start with a reference to the Spawner's own table,
         // so both refer to the same object.
         SoundsByName = spawner.SoundsByName;

    }

    public void StopAll()
    {
        // StopCoroutine with a string only stops coroutines that were started by name, which is
        // why PlayUrl starts LoadAudioStream with a string.
        StopCoroutine("LoadAudioStream");
        if (audioSource == null)
        {
            return;
        }

        audioSource.Stop();
        audioSource.clip = null;
    }

    public void PlayUrl(string url, float minDistance, float maxDistance)
    {
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.minDistance = minDistance;
            audioSource.maxDistance = maxDistance;
            audioSource.spatialBlend = 1f;
            audioSource.rolloffMode  = AudioRolloffMode.Linear;
        }
       
        // A sound still downloading would replace this one when it arrives.
        StopCoroutine("LoadAudioStream");
        audioSource.loop = true;
        audioSource.outputAudioMixerGroup = SoundsManager.SFX;

        // Only the bare file name is used for the local lookup: a url ending in "/music/crowd.ogg"
        // is looked up as "crowd".
        string soundName = Path.GetFileNameWithoutExtension(url);
       
        AudioClip audioClip = AssetsCtrl.get<AudioClip>("sounds", soundName);
        if (audioClip != null)
        {
            audioSource.clip = audioClip;
            audioSource.Play();
            return;
        }
        else
        {
            StartCoroutine("LoadAudioStream", url);
        }   
    }
    IEnumerator LoadAudioStream(string url)
    {
        using (var request = UnityWebRequestMultimedia.GetAudioClip(url, AudioType.OGGVORBIS))
        {
            yield return request.SendWebRequest();
            // On failure the source is left unchanged, so whatever it held before keeps its state.
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.LogError("Błąd pobierania: " + request.error);
            }
            else
            {
                // The clip arrives after PlayUrl has returned, and it plays with the loop flag and
                // mixer group that PlayUrl set.
                AudioClip clip = DownloadHandlerAudioClip.GetContent(request);
                clip.LoadAudioData();
                audioSource.clip = clip;
                audioSource.Play();
            }
        }
    }
}
