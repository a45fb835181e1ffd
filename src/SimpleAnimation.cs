/*
 * Feeds an Animator the parameters for a character. Each frame, Update pushes SM and SF with
 * damping; SetState decodes them from one combined state. Other methods set bools for attacks,
 * taunts, death and effects. Hit spawns effect prefabs from the Spawner at the avatar's head after
 * a delay. isOnFire and isOnSmoke play the hit reaction only the first time a given wid appears.
 */
using UnityEngine;
using System.Collections;

public class SimpleAnimation : MonoBehaviour {
    
    /// <summary>
    /// State selects the StateMotion magnitude in SetMotion and the speed returned by GetMoveSpeed.
    /// </summary>
    private enum States
    {
        Idle,
        Confused,
        Walk,
        Run,
        Slow
    }

    private States State = States.Idle;
    
    private float walkSpeed = 0.0f;
    private float runSpeed = 0.0f;
    
    private bool isInRange = false;
    private bool isDead = false;
    private bool isRunning = false;
	private bool lockAnimation = false;
    private bool isAttached = false;
    private bool hadAttacked = false;

	public Animator animator;
    
    public float walkOffset;
    public float runOffset;
    /// <summary>
    /// The damping time passed to every damped SetFloat call in this class.
    /// </summary>
    private float dampTime = 0.1f;
    
    private int lastPunchState;
    
    public float timeStamp = 0;
    public bool nextState = false;
    
    /// <summary>
    /// Keyed by wid. An entry means the reaction for that source has already played. This class
    /// only adds entries and never removes them.
    /// </summary>
    public System.Collections.Hashtable smokeFireWid = new System.Collections.Hashtable();
    
    private Color mainColor = new Color();
    
    public string AttachedWid = string.Empty;
    
    public GUIGameController GUICG;

    public float maxTimeToCOmbo = 10.2f;

    /// <summary>
    /// The starting values correspond to combined state 14 in SetState's encoding.
    /// </summary>
    public short SM = 4;
    public short SF = 1;

    private Avatar AV;
    private bool isLeftHand = true;
    private int MaxHandAttack = 4;

    public bool _TryCall = false;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        stopDead();//setting default values for animator -> all disable
        GUICG = GUIGameController.getInstance();
        AV = GetComponent<Avatar>();
    }
    
    private void timeUpdate()
    {
        timeStamp += 0.1f;
    }
    
    /// <summary>
    /// The particles restart on every call, but the reaction plays only for a new wid. Stopping the
    /// running onFire coroutine first means the newest time wins: a 5 s fire followed 1 s later by
    /// a 2 s fire stops the particles 2 s after the second call.
    /// </summary>
    public void isOnFire(float time, short wid)
    {
        if(smokeFireWid[wid]==null)
        {
            playAnimation("oberwanie");
            smokeFireWid[wid]=wid;
        }
        
        (GetComponentInChildren<ParticleSystem>()).Play();
        
        StopCoroutine("onFire");
        
        StartCoroutine("onFire", time);
        
    }
    
    public IEnumerator onFire(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponentInChildren<ParticleSystem>().Stop();
        
    }
    
    public void isOnSmoke(short wid)
    {
        if (smokeFireWid[wid] == null)
        {
            playAnimation("oberwanie");
            smokeFireWid[wid] = wid;
        }
    }
    
    public void SetState(int s)
    {
        // Splits a two-digit state: the tens go to SF and the units to SM, so 14 gives SF 1 and SM
        // 4. Integer division truncates toward zero, so -14 gives SF -1 and SM -4.
        SF = (short)(s / 10);
        SM = (short)(s - (short)(SF * 10));
    }
    
    public void SetAttached(bool attached, string wid)
    {
        isAttached = attached;
        this.AttachedWid = wid;
    }
    
    public void SetMainColor(Color col)
    {
    }
    
    public void IsTarget()
    {
    }
    
    public void IsNotTarget()
    {
    }
    
    void Update()
    {
        // Damped, so the blend moves toward SM and SF over several frames instead of jumping.
        animator.SetFloat("SM", SM, dampTime, Time.deltaTime);
        animator.SetFloat("SF", SF, dampTime, Time.deltaTime);

        // Setting _TryCall from outside fires the RemoveEffect1 trigger once, and the flag then
        // clears itself.
        if (_TryCall)
        {
            string animName = "RemoveEffect1";
            animator.SetTrigger(animName);
            _TryCall = false;
        }
    }
    
   
    
    public float GetMoveSpeed()
    {
        return (State == States.Run) ? runSpeed : walkSpeed;
    }
    
    // 1.0 Right (nazady) -1.0 Left (na brzuch)
    public void SetAngle(float angle)
    {
        if (animator == null) return;
        animator.SetFloat("Direction", angle, dampTime, Time.deltaTime);
    }


    /// <summary>
    /// Slow and Walk both give magnitude 1 and differ only in the SlowMotion bool. Run gives 2.
    /// Idle and Confused give 0 and leave SlowMotion untouched. dir sets the sign, so Run with dir
    /// -1 sends -2.
    /// </summary>
    public void SetMotion(int dir)
    {
        float stateValue = 0;
        if (State == States.Slow)
        {
            stateValue = 1;
            animator.SetBool("SlowMotion", true); 
        } 
        if (State == States.Walk)
        { 
            stateValue = 1;
            animator.SetBool("SlowMotion", false); 
        }                               
        if (State == States.Run) 
        {
            stateValue = 2; 
            animator.SetBool("SlowMotion", false); 
        }

        stateValue *= dir;

        animator.SetFloat("StateMotion", stateValue, dampTime, Time.deltaTime);
    }
    

    public void SetAttack(int attype)
    {
        string animName = "garda";

        // An unlisted type keeps "garda" and logs an error, but "garda" is still set on the
        // animator.
        switch (attype)
        {
            case 1: animName = "punch";
                break;
            case 2: animName = "kick_front";
                break;
            case 3: animName = "Ogluszacz";
                break;
            case 4: animName = "ObrotowkaReka";
                break;
            case 5: animName = "zBani";
                break;
            case 10: animName = "KickLezacy";
                break;
            case 11: animName = "PalkaTarcza";
                break;
            case 12: animName = "PalkaTarcza";
                break;
            case 15: animName = "PalkaTarcza";
                break;
            case 17: animName = "Throw2Hands";
                break;
            case 21: animName = "ZombieAttack1";
                break;
        }
        if (animName == "garda") Debug.LogError("SA blad nieznany atak");
        if (animName == "punch")
        {
            // Random.Range(1, 4) with ints yields 1..3. The left hand maps n to the odd number
            // 2n-1 and the right hand to the even 2n, so punches alternate between punch1/3/5 and
            // punch2/4/6.
            int randHit = UnityEngine.Random.Range(1, MaxHandAttack);
            if (isLeftHand)
            {
                animName += ((randHit * 2) - 1).ToString();
            }
            else
            {
                animName += (randHit * 2).ToString();
            }
            isLeftHand = !isLeftHand;
        }
		
		animator.SetBool(animName, true);
    }
	
	public void SetTaunt(int Taunt)
	{
		// For example, Taunt 2 sets the bool Taunt2.
		string type = "Taunt" + Taunt.ToString();
		
		animator.SetBool(type, true);
	}
    
    public void stopDead()
    {
        animator.SetBool("isDead", false);
        animator.SetBool("dead", false);
    }
    
    public bool animationIsPlayed()
    {
        bool s = false;
        
		// Returns true only while layer 0's current state carries the tag "fight".
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("fight"))
		{
            s = true;
        }
        
        return s;
    }

	
    
    public void Hit(float delay, int type, bool MoreBlood)
    {
        StartCoroutine(hasBeenHitted(delay,type, MoreBlood));
    }
    
    public void Hit(float delay, int type)
    {
        StartCoroutine(hasBeenHitted(delay, type, false));
    }

    /// <summary>
    /// After delay seconds, spawns FXhit for type 0 at 0.2 units forward of the head, or
    /// FXhitObject for type 1 at 0.8 units forward. Other types spawn nothing. Without an Avatar,
    /// the forward offset is applied from the world origin.
    /// </summary>
    public IEnumerator hasBeenHitted(float delay, int type, bool MoreBlood)
    {
        yield return new WaitForSeconds(delay);
        Transform FXhit = null;
        Vector3 HeadPos = Vector3.zero;
        if(AV != null)
        {
            HeadPos = AV.getHeadPos();
        }
        if(type==0)
        {
            FXhit = Spawner.getInstance().FXhit;
            HeadPos += (transform.forward * 0.2f);
        }
        else if(type==1)
        {
            FXhit = Spawner.getInstance().FXhitObject;
            HeadPos += (transform.forward * 0.8f);
        }
        if (FXhit)
        {
            UnityEngine.Object.Instantiate(FXhit, HeadPos, Quaternion.identity);
          
            // The extra blood effect appears only together with a main effect.
            if (MoreBlood)
            {
                Transform mbt = Spawner.getInstance().FXhitMoreBlood;
                UnityEngine.Object.Instantiate(mbt, HeadPos, Quaternion.identity);
            }
        }
    }
    
    private void stopHasBeenHitted()
    {
       // Resets the material colour of every child SkinnedMeshRenderer to white.
       SkinnedMeshRenderer[] smrArr = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer smr in smrArr)
        {
            smr.material.color = Color.white;
        }
    }
    
    private void stopHasAttacked()
    {
    }
    
    public void isInAttackRange()
    {
        isInRange = true;
    }
    
    public void isNotInAttackRange()
    {
        isInRange = false;
    }
    
    public bool getIsInAttackRange()
    {
        return isInRange;
    }
    
    public void setDead()
    {
        animator.SetBool("isDead", true);
        isDead = true;
    }
    
    /// <summary>
    /// setDead runs after time seconds through Invoke, so isDead stays false until then.
    /// </summary>
    public void deadDelay(float time)
    {
        Invoke("setDead", time);
    }
    
    public bool IsDead()
    {
        return isDead;
    }
    
    public void playAnimation(string anim)
    {
        animator.SetBool(anim, true);
    }
    
    
    public void playAnimation(string anim, float delay)
    {
        StartCoroutine(playAnimationWithDelay(anim,delay));
    }
    
    public IEnumerator playAnimationWithDelay(string anim, float delay)
    {
        yield return new WaitForSeconds(delay);
        animator.SetBool(anim, true);
    }
    
    
    
    public IEnumerator playAnimationWithDelayAndWait(string anim, float delay, float wait)
    {
        // The current state is compared with the next one: a match only clears the flag, otherwise
        // the flag is set after the delay.
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo nextState = animator.GetNextAnimatorStateInfo(0);
		
		// Both state infos are sampled when the coroutine starts, before any delay.
		if(state.fullPathHash == nextState.fullPathHash){//brak nastepnego stanu - nie robi anim
			animator.SetBool(anim, false);//WYLACZENIE ANIMACJI
		}
		else{
			yield return new WaitForSeconds(delay);//czekaj i granj
			animator.SetBool(anim, true);
		}
    }
}
