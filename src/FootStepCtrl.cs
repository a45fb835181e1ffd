using UnityEngine;
using System;

/// <summary>
/// Plays a random footstep clip when a foot trigger touches an object tagged Terrain.
/// </summary>
public class FootStepCtrl : MonoBehaviour
{
    AudioSource AS;
    private SphereCollider SC;
    private AudioClip[] ACFS;
    private GUIGameController GUIGC;
    private Spawner SPAWNER;

    // Use this for initialization
    void Start()
    {
        GUIGC = GUIGameController.getInstance();
        SPAWNER = Spawner.getInstance();
        // If either singleton is missing no collider is added, so no trigger event reaches the
        // handler below.
        if (GUIGC == null || SPAWNER == null)
        {
            return;
        }


        SC = this.gameObject.AddComponent<SphereCollider>();

        // Small trigger sphere so only near contact with the ground counts as a step.
        SC.radius = 0.3f;
        SC.isTrigger = true;//ustawienie jako trigger

        AS = this.gameObject.AddComponent<AudioSource>();

        AS.minDistance = 3;//ustalenie od jakiej odleglosci slychac dzwiek

        ACFS = SPAWNER.FootSteps; //wciagniecie z singletona tablicy z dzwiekami kroków
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)//wjechanie w trigger (trigger na nogach w animacji)
    {
        if (other.gameObject.tag == "Terrain" && GUIGC.isSfxSoundEnabled())//jeœli jesteœmy na terenie i dŸwiêk nie jest wy³¹czony
        {
            int AccFSSize = ACFS.Length;//wziêcie rozmiaru tablicy docatków
            // Int Range excludes the upper bound, so every clip index 0..Length-1 can be picked.
            int RandomStep = UnityEngine.Random.Range(0, AccFSSize);//wylosowanie jednego z krokow
            AudioClip RS = ACFS[RandomStep];//przypisanie naswego sounda tego odtworznego
            AS.clip = RS;
            AS.Play();//w³¹czenie odtworzenia
        }
    }
}
