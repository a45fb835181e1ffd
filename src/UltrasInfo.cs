/*
 * Holds a character's name, side, club data and health, and drives a floating info box built from
 * InfoBoxController's prefab that follows this object's "InfoBox" child. ShowIt creates the box on
 * first use, caches its widgets, and fills in the name and club. The actual show or hide waits for
 * the next Update through StatusChange. Update also hides an emote three seconds after Emote shows
 * it. ToPool and FromPool hide and reactivate the box for reuse, and OnDestroy removes it together
 * with this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UltrasInfo : MonoBehaviour
{
    public bool LastShowHideInfoBox = false;
    public string nick { get; set; }
    public int uid { get; set; }

    public int sid { get; set; }
    /// <summary>
    /// Static and shared by all instances; each Awake looks it up only while it is still null.
    /// </summary>
    static InfoBoxController IBC;
    public GameObject InfoBox;
	
	public ArrayList klub;
	/// <summary>
	/// FZ holds health as a fraction, starting at 1, so a new character counts as alive.
	/// </summary>
	public bool isLife
	{
		get { return FZ>0; }
	}
	
	public string getTeamColor()
	{
		switch(sid)
		{
			case 0: return "green";
			case 1: return "cyan";
			case 2: return "red";	
			default: return "white";
		}
	}
	
	void Awake()
	{
		if(IBC == null)
			IBC = InfoBoxController.getInstance();
		
		// By default index 0 is an int and index 1 an empty name. Index 2 is an int here, but
		// ShowIt reads it as a sprite name only when index 0 is nonzero.
		klub = new ArrayList { 0, string.Empty, 0 };
	}
	
	private bool StatusChange = false;
	
    public void Config(string n, int s, ArrayList k)
    {
        nick = n;
        sid = s;
		StatusChange = true;
		
		// The caller's list must hold an int at 0 and strings at 1 and, when 0 is nonzero, at 2;
		// otherwise the casts in ShowIt throw.
		klub = k;
    }

    public bool Show = false;
    public void ShowIt(bool s)
    {
        Show = s;
		StatusChange = true;

        // The first call builds the box at y -1000 and attaches it to follow the InfoBox child;
        // later calls reuse the cached references.
        if (InfoBox == null)
        {
            InfoBox = Instantiate(IBC.InfoBoxPrefab, new Vector3(0, -1000, 0), Quaternion.identity);
            InfoBox.GetComponent<UIFollowTarget>().target = transform.Find("InfoBox");

			T_NICK = InfoBox.transform.Find ("LabelName");
			T_NICK2 = InfoBox.transform.Find ("LabelName2");
			T_FLAG = InfoBox.transform.Find ("Flag");
			
			UILnick = InfoBox.transform.Find ("LabelName").GetComponent<UILabel> ();
			UILnick2 = InfoBox.transform.Find ("LabelName2").GetComponent<UILabel> ();
			uitEmote = InfoBox.transform.Find("Emote").GetComponent<UITexture>();
			
            AvatarInfo = InfoBox.transform.Find("AvatarInfo").GetComponent<HUDText>();
            Say = InfoBox.transform.Find("Say").GetComponent<HUDText>();
            UIPB = InfoBox.transform.Find("ProgressHP").GetComponent<UIProgressBar> ();
            UIPBS = InfoBox.transform.Find("ProgressHP").GetComponent<UISprite> ();

        }
		
		// Runs on every call, so the flag sprite and labels are refreshed from the current nick
		// and klub, and any showing emote is hidden.
		Transform T_SPRITE = InfoBox.transform.Find("Flag").transform;

		UISprite UIS = T_SPRITE.GetComponent<UISprite> ();
		
		if ((int)klub[0] != 0)
        {
            UIS.spriteName = (string)klub[2];
            UIS.enabled = true;
        }
        else
        {
            UIS.enabled = false;
        }

        UILnick.text = nick;
		UILnick2.text = (string)klub[1];
        uitEmote.gameObject.SetActive(false);
    }
    void Update()
    {
        if (StatusChange == true)
        {
            StatusChange = false;
            // Show starts false, so a Config call with no ShowIt queues a hide.
            ShowHideInfoBox(Show);
        }
        
        if (RotateNickKlub == true && RotateNickKlubTime < Time.time)
        {
            RotateNickKlubTime = Time.time + 5.0f;
			var klubN = (string)klub[1];
            UILnick.text = UILnick.text == nick ? klubN : nick;
        }

        // tShowEmote starts at construction time, so when no Emote is running this check passes
        // every frame, but SetActive is called only while the emote is visible.
        if (tShowEmote < cTime.Now && uitEmote != null) {
            if (uitEmote.gameObject.activeSelf)
            {
                uitEmote.gameObject.SetActive(false);
            }
        }
    }

    public void Emote(string spriteName)
    {
        Texture2D emote = AssetsCtrl.get<Texture2D>("emotes", spriteName);

        if (emote != null && uitEmote != null)
        {
            uitEmote.mainTexture = emote;
            tShowEmote = cTime.Now.AddSeconds(3);
            uitEmote.gameObject.SetActive(true);
        }
    }

    public void ShowHideInfoBox(bool b, bool isPooling = false)
    {
        LastShowHideInfoBox = b;
        if (T_NICK != null) T_NICK.gameObject.SetActive(b);
        if (T_NICK2 != null) T_NICK2.gameObject.SetActive(b);
        if (T_FLAG != null) T_FLAG.gameObject.SetActive(b);
        if (InfoBox != null)
        {
            // This object's name must be its numeric WID. The box of the player's own character is
            // shown or hidden only when pooling, while its name, club and flag children still
            // follow b.
            short WID = Int16.Parse(transform.name);
            if (Me.WID != WID || isPooling == true)
            {
                InfoBox.SetActive(b);
            }
        }
    }
	
	private float FZ = 1f;
	public void UpdateZdrowie(int z)
	{		
		// Health arrives as a percentage: z = 75 gives 0.75, and 0 or below makes isLife false.
		FZ = z / 100f;
		if ( UIPB != null ) {
			UIPB.value = FZ;
        }
	}

    public void UpdateZdrowie(int z, float delay)
    {
        StartCoroutine(UpdateZdrowieWithDelay(z, delay));
    }

    public IEnumerator UpdateZdrowieWithDelay(int z, float delay)
    {
        // FZ changes at once, so isLife and getZdrowie see the new value during the delay; only
        // the bar waits. Overlapping calls each set the bar when their own delay ends.
        FZ = z / 100f;
        yield return new WaitForSeconds(delay);
        if (UIPB != null)
        {
            UIPB.value = FZ;
        }
    }

    public float getZdrowie()
	{
		return FZ;
	}
	
	public void UpdateAgresja(int a)
	{
	}
	
	public string flag = "pl";
	public string SoundType = string.Empty;
	
	private bool ShowProgressHP = false;

    private Transform T_NICK,T_NICK2,T_FLAG;
    private UIProgressBar UIPB;
    private UISprite UIPBS;
    private UILabel UILnick,UILnick2;
    private UITexture uitEmote;
    DateTime tShowEmote = cTime.Now;

    private bool RotateNickKlub = false;
    private float RotateNickKlubTime = 0;

    //HUDText
    public HUDText AvatarInfo,Say;

    public void setHPColor(Color c)
    {
        // UIPBS is set only on ShowIt's first call, so this needs ShowIt to have run.
        UIPBS.color = c;
    }

    public void ToPool()
    {
        // Pooling also hides the box of the player's own character, which ordinary show/hide
        // leaves alone.
        ShowHideInfoBox(false, true);
    }

    public void FromPool()
    {
        // Reactivates only the box object. The name, club and flag children stay as
        // ShowHideInfoBox last left them, which after ToPool is hidden.
        if (InfoBox != null)
        {
            InfoBox.SetActive(true);
        }
    }

    public void OnDestroy()
    {
        if (InfoBox != null)
        {
            
            // The box was instantiated at the scene root rather than as a child, so it would
            // outlive this object without this Destroy.
            Destroy(InfoBox);
        }
    }
}
