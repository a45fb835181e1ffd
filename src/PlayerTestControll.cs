using UnityEngine;

public class PlayerTestControll : MonoBehaviour {
	private Animator animator;
	private float relativePos;
	private float directionHoristontal;
	private float timeOfRot = 1f;


	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	
	void Update () 
	{
		// Run is cleared every frame and set again only while Vertical reads exactly 1.
		animator.SetBool("Run", false);
		
		//aktualizowanie strzalek kierunkowych. 1 to wcisniete
		if(Input.GetAxisRaw("Vertical") == 1){animator.SetBool("Run", true);}
		
		float val = Input.GetAxisRaw("Horizontal");
		directionHoristontal = Mathf.Lerp (directionHoristontal, val, Time.deltaTime * 20.0f);
		
		// Turns up to 90 degrees per second toward the pressed side, scaled by timeOfRot and the
		// smoothed axis.
		relativePos = Mathf.Lerp (transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.y + directionHoristontal*90, Time.deltaTime*timeOfRot);// z asd xD
		transform.rotation = Quaternion.Euler (0f,relativePos,0f); //to nie bylo tak do konca, ale pomogllo. byÅ‚o dziwne xD
	}
}
