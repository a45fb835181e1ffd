/*
 * Turns mouse and keyboard input for the locally controlled character into requests sent through
 * UltraConnection. Clicking terrain sets a move target, hovering a hostile fighter with an attack
 * input sends an attack, clicking draggable objects sends drag requests, and number and letter
 * keys send boosts and taunts. Only the instance chosen by setInstance reads input; others disable
 * themselves in Update. Every 0.2 seconds it also scans a 0.8 radius around the character. It
 * sends drags for nearby crates and loot on each scan, and for flags, bases and world entries once
 * per approach. Move and attack sends are throttled to one per 0.1 seconds, and a fresh click or
 * key release resets the throttle.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityConstants;

public class UltrasController : MonoBehaviour
{
    [HideInInspector]
    public int sid;
    public string Nick { get; set; }
    public Camera myCamera;

    private static UltrasController instance = null;
    private bool buttonDown = false;
    private Vector3 currentMoveToPos;

    private float walkSpeed;
    private float runSpeed;
    private float ciosTime;
    private float hitTime;
    private float slowTime;

    private float velocity = 0;
    private float lastTimeHit;
    private float lastHorisontal = 0;

    private float NextTestTime = 0;
    
    private bool GuiActive;

    private float distanceCoords;
    private float timeToSendHit;
    private bool isRunning;
    public bool isLocked;
    private bool isHitting;
    private bool lockMouse;
    private bool isMoving;
    private Collider hitTarget;
    private Transform cameraTransform;
    protected Animator animator;
    public float directionHoristontal;
    public float horAxis;
    public float vertAxis;
    private bool flagTrigger;
    private bool baseTrigger;
    private bool WorldEnterTrigger;
    public GUIWindowsCtrl GUIWC;
    public GUIGameController GUIGC;
    public UltraConnection UC;
    private float NextSendMoveTime;
    private float NextSendAtakTime;
    private bool shift = true;
    private float rayCastDistance = 500f;
    public bool guiRectYFromBottom = true;
    private Vector2 MousePosition = Vector2.zero;
    private Vector3 distanceOffset = Vector3.zero;
    private Vector3 movementCoords = Vector3.zero;
    private string aktualEnemyWID = string.Empty;
    private float timeToCheckEnergy = 1.1f;
    private int energyLeft = 2000;
    public float DirectionDampTime = 0.25f;

    /// <summary>
    /// Disables the previous controlled instance before taking over, so only one instance reads
    /// input at a time.
    /// </summary>
    public void setInstance()
    {
        if (instance != null) instance.enabled = false;
        instance = this;
        enabled = true;
    }

    public static UltrasController getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Stores the values exactly as given for the getters below; nothing here checks them.
    /// </summary>
    public void setSpeed(float walk, float run, float cios, float hit, float slow)
    {
        runSpeed = run;
        walkSpeed = walk;
        hitTime = hit;
        ciosTime = cios;
        slowTime = slow;
    }

    void Start()
    {
        lastTimeHit = 50;
        myCamera = Camera.main;
        if (myCamera == null)
        {
            Debug.LogError("No main camera, please add camera or set camera to MainCamera in the tag option.");
        }

        GUIWC = GUIWindowsCtrl.getInstance();
        GUIGC = GUIGameController.getInstance();
        UC = UltraConnection.getInstance();
    }

    void SendingCoords()
    {
    }
    public void GUIActive(bool a)
    {
        GuiActive = a;
    }
    void Update()
    {
        // An instance that setInstance has replaced turns itself off here on its next frame.
        if (instance != this)
        {
            enabled = false;
            return;
        }

        // While any window is open or the pointer is over the UI, the whole raycast block is
        // skipped. Keyboard boosts, taunts and the proximity scan still run.
        GUIActive(GUIWC.isAnyWindowOpened);

        if (UICamera.isOverUI == false && GuiActive == false)
        {
            // Generate a ray from the cursor position
            Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            LayerMask layer = Layers.MouseHitTestMask;
            
            if (Physics.Raycast(ray, out hit,rayCastDistance,layer))
            {
                if (hit.transform.tag == "Terrain")
                {
                    // Holding either button keeps moving the target to the cursor. The first frame
                    // of a press also spawns a click marker and clears NextSendMoveTime, so that
                    // press is sent at once.
                    if(Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        currentMoveToPos = hit.point;

                        buttonDown = true;
                        if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)){
                            Spawner SPAWNER = Spawner.getInstance();
                            Instantiate(SPAWNER.ArrowClick,currentMoveToPos,Quaternion.identity);
                            NextSendMoveTime = 0.0f;
                        }

                        // At most one SendMove per 0.1 s while a button is held. For example, a
                        // hold starting at t=1.00 sends at 1.00, then on the first frame after
                        // 1.10, and so on.
                        if (NextSendMoveTime < Time.time)
                        {
                            UC.SendMove(currentMoveToPos.x, currentMoveToPos.y, currentMoveToPos.z);
                            NextSendMoveTime = Time.time + 0.1f;
                        }
                    }
                }
                // Fighters and destroyable objects must carry woInfo. Targets that Me.isFriend
                // reports as friends get neither an attack nor the red glow.
                if (hit.transform.tag == "Fighter" || hit.transform.tag == "DestroyObjects")
                {
                    Transform HitTarget = hit.transform;

                    woInfo WI = HitTarget.GetComponent<woInfo>();
                    int WID = WI.WID;
					bool isFriend = Me.isFriend(WID);

					if (!isFriend)
					{
						// Later checks win. Held inputs are tested in the order mouse, Q, W, E, R,
						// so holding Q and R gives 5. A fresh mouse press or key release then
						// overrides them and clears NextSendAtakTime, so that action is sent this
						// frame. Each attack also needs AtakIsAvailable to accept its "AtakN"
						// name.
						short Atak = 0;

						if (GUIGC.KeybordEnabled)
						{
							if (Input.GetMouseButton(0) && GUIGC.AtakIsAvailable("Atak" + 1))
							{
								Atak = 1;
							}

							if (Input.GetKey(KeyCode.Q) && GUIGC.AtakIsAvailable("Atak" + 2))
							{
								Atak = 2;
							}

							if (Input.GetKey(KeyCode.W) && GUIGC.AtakIsAvailable("Atak" + 3))
							{
								Atak = 3;
							}

							if (Input.GetKey(KeyCode.E) && GUIGC.AtakIsAvailable("Atak" + 4))
							{
								Atak = 4;
							}

							if (Input.GetKey(KeyCode.R) && GUIGC.AtakIsAvailable("Atak" + 5))
							{
								Atak = 5;
							}

							if (Input.GetMouseButtonDown(0) && GUIGC.AtakIsAvailable("Atak" + 1))
							{
								NextSendAtakTime=0;
								Atak = 1;
							}

							if (Input.GetKeyUp(KeyCode.Q) && GUIGC.AtakIsAvailable("Atak" + 2))
							{
								NextSendAtakTime=0;
								Atak = 2;
							}

							if (Input.GetKeyUp(KeyCode.W) && GUIGC.AtakIsAvailable("Atak" + 3))
							{
								NextSendAtakTime=0;
								Atak = 3;
							}

							if (Input.GetKeyUp(KeyCode.E) && GUIGC.AtakIsAvailable("Atak" + 4))
							{
								NextSendAtakTime=0;
								Atak = 4;
							}

							if (Input.GetKeyUp(KeyCode.R) && GUIGC.AtakIsAvailable("Atak" + 5))
							{
								NextSendAtakTime=0;
								Atak = 5;
							}


						}
						
						// The timer moves forward every 0.1 s whether or not an attack was chosen.
						// A held key can therefore wait up to 0.1 s, while a fresh click or
						// release has already reset the timer.
						if (NextSendAtakTime < Time.time)
						{
							NextSendAtakTime = Time.time + 0.1f;
							if (Atak > 0)
							{
								UC.SendAtack(WID, Atak);
							}
						}


						Glow glow = HitTarget.GetComponentInChildren<Glow>();
						if (glow != null)
						{
							glow.GlowColor(Color.red);
						}
					}
                }

                if (hit.transform.tag == "DragObjects" || hit.transform.tag == "SkrzynkaObjects" || hit.transform.tag == "Spray" || hit.transform.tag == "PhysicsObjects")
                {
                    Transform HitTarget = hit.transform;

                    // These objects must be named with their numeric OID. Int16.Parse throws on
                    // any other name or on a value outside -32768..32767.
                    short OID = Int16.Parse(HitTarget.name);
                    
                    // A left press sends Drag with 0 and a right press sends it with 1, once per
                    // press rather than once per frame.
                    if (Input.GetMouseButtonDown(0))
                    {
                        UC.Drag(OID, 0);
                    }
                    if(Input.GetMouseButtonDown(1))
                    {
                        UC.Drag(OID, 1);
                    }

                    Glow glow = HitTarget.GetComponentInChildren<Glow>();
                    if (glow != null)
                    {
                        glow.Blue();
                    }
                }
            }
            
        }
        // Only the first match in this else-if chain fires per frame, so pressing 1 and 2 together
        // sends only SendDop(1). Key 5 sends a RedFlare item use.
        if(GUIGC.KeybordEnabled)
        {
            //dopalacz
            if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
            {
                UC.SendDop(1);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
            {
                UltraConnection.getInstance().SendDop(2);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
            {
                UltraConnection.getInstance().SendDop(3);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
            {
                UltraConnection.getInstance().SendDop(4);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
            {
                UltraConnection.getInstance().SendUseItem("RedFlare");
            }

            //taunty
            if (Input.GetKeyDown(KeyCode.Z))
            {
                UC.SendTaunt(1);
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                UC.SendTaunt(2);
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                UC.SendTaunt(3);
            }
            else if (Input.GetKeyDown(KeyCode.V))
            {
                UC.SendTaunt(4);
            }
            else if (Input.GetKeyDown(KeyCode.B))
            {
                UC.SendTaunt(5);
            }
            else if (Input.GetKeyDown(KeyCode.G))
            {
                UC.SendTaunt(6);
            }
        }

        // Everything below runs at most once per 0.2 seconds; on the frames in between, Update
        // ends here.
        if(Time.time < NextTestTime) return;

		NextTestTime = Time.time + 0.2f;

		Vector3 pos = transform.position;
		Transform cam = Camera.main.transform;
        
		Collider[] hitColliders = Physics.OverlapSphere(pos,0.8f);
		bool foundAny = false;
		bool foundFlag = false;
		bool foundBase = false;
		bool foundWorldEnter = false;

		for(int i = 0; i < hitColliders.Length; i++)
		{
			Collider c = hitColliders[i];
			// foundAny becomes true only when a collider with one of these tags is nearby.
			if(c != null 
			   && (c.transform.tag == "SkrzynkaObjects" 
			   || c.transform.tag == "Flag" 
			   || c.transform.tag == "Base" 
			   || c.transform.tag == "ThrowObject" 
			   || c.transform.tag == "Loot" 
			   || c.transform.tag == "WorldEnter"))
			{
				foundAny = true;
				// Crates and loot are sent on every scan while they are in range, using the
				// parent's name as the OID. The collider must therefore sit on a child of an
				// object named with its number.
				if(c.transform.tag == "SkrzynkaObjects" 
				   || c.transform.tag == "Loot")
				{
					short OID = Int16.Parse(c.transform.parent.name);
					UltraConnection.getInstance().Drag(OID, 0);
				}
				else
				if(c.transform.tag == "WorldEnter")
				{
					foundWorldEnter = true;
					// One trigger flag serves every object of a tag. After a world entry, flag or
					// base has been sent, another object with the same tag sends nothing until a
					// scan finds none of that tag.
					if(WorldEnterTrigger == false)
					{
						UltraConnection.getInstance().Drag(Int16.Parse(c.transform.name), 0);
						WorldEnterTrigger = true;
					}
				}
				else
				if(c.transform.tag == "Flag")
				{
					foundFlag = true;
					if(flagTrigger == false)
					{
						Debug.Log("SEND DRAG FLAG "+ c.transform.name );
						flagTrigger = true;
						UltraConnection.getInstance().Drag(Int16.Parse(c.transform.name), 0);
					}
				}
				else
				if(c.transform.tag == "Base")
				{
					foundBase = true;
					if(baseTrigger == false)
					{
						Debug.Log("SEND DRAG BASE "+ c.transform.name );
						baseTrigger = true;
						UltraConnection.getInstance().Drag(Int16.Parse(c.transform.name), 0);
					}
				}
			}
		}
		
		if(foundWorldEnter == false) 
			WorldEnterTrigger = false;

		// The trigger stays set only while its object is still found; this is the same as
		// flagTrigger = foundFlag && flagTrigger.
		if(foundFlag && flagTrigger)
			flagTrigger = true;
		else
			flagTrigger = false;
		
		if(foundBase && baseTrigger)
			baseTrigger = true;
		else
			baseTrigger = false;
		
		// The hover target and enemy id are cleared only when none of the six tags is nearby,
		// while isHitting is reset on every scan.
		if(foundAny == false)
		{
			hitTarget = null;
			aktualEnemyWID = string.Empty;
		}
		
		isHitting = false;
        
    }

    // Wait before sending the throw
    public IEnumerator delayedThrow( short type )
	{
		// This only runs when started with StartCoroutine. The wait uses scaled time, so a
		// timeScale of 0 holds the throw.
		yield return new WaitForSeconds(0.05f);
		UltraConnection.getInstance().SendThrow(type);
	}

    // Lock Ultras with timer
    public void LockUltras( float time )
    {
        // Cancelling the pending unlock makes a new lock replace the old timer. Locking for 2 s at
        // t=0 and then for 1 s at t=1.5 unlocks at 2.5, not at 2.
        CancelInvoke("unlockUltras");
        isLocked = true;
        Invoke("unlockUltras",time);
    }

    // Unlock ultras
    public void unlockUltras()
    {
        isLocked = false;
    }

    public bool IsGrounded()
    {
        return true;
    }

    public bool IsMoving()
    {
        return isMoving;
    }
    public float getWalkSpeed()
    {
        return walkSpeed;
    }
    public float getRunSpeed()
    {
        return runSpeed;
    }
    public float getCiosTime()
    {
        return ciosTime;
    }
    public float getHitTime()
    {
        return hitTime;
    }

    public bool IsRunning()
    {
        return isRunning;
    }

    public void setRunEnergy(int energy)
        {
            energyLeft = energy;
        }

    public bool isMouseHovering(Rect rect)
    {
        // The rect is given in a 1000 x 600 reference layout and scaled to the current screen,
        // with each value cut to whole pixels. On a 1920 x 1080 screen, x=500 and width=100 become
        // 960 and 192, and y=300 becomes 540.
        var screenConst = Screen.width / 1000f;
        var screenConstY = Screen.height / 600f;

        rect.x = (int)(rect.x * screenConst);
        rect.width = (int)(rect.width * screenConst);
        rect.y = (int)(rect.y * screenConstY);
        rect.height = (int)(rect.height * screenConstY);

        // MousePosition comes from OnGUI, where y runs downward from the top of the screen, so the
        // rect must use that same top-left origin.
        Vector2 mP = new Vector2(MousePosition.x, MousePosition.y);

        return rect.Contains(mP);
    }

    void OnGUI()
    {
        if (instance != this) return;

        // Only the current instance records the GUI-space mouse position that isMouseHovering
        // reads.
        Event current = Event.current;
        MousePosition = current.mousePosition;
    }
}
