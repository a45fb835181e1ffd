/*
 * Drives a flag demo scene: eight flag objects, a camera that moves between two fixed positions,
 * and an immediate-mode GUI. OnGUI handles each control in turn: random flags, a three-letter code
 * applied to all flags, zoom buttons, and three wind presets. ZoomIn and ZoomOut only record a
 * start and target position. Update then moves the camera over 0.5 seconds. The zoom controls and
 * automatic zooms test for exact equality with the two end positions, so they only react once a
 * move has finished.
 */
using UnityEngine;


public class Demo : MonoBehaviour {
	
	public Texture title;
	
	public GameObject flag1;
	public GameObject flag2;
	public GameObject flag3;
	public GameObject flag4;
	public GameObject flag5;
	public GameObject flag6;
	public GameObject flag7;
	public GameObject flag8;
	
	public WorldFlagMain main;
	/// <summary>
	/// Shared move state: ZoomIn and ZoomOut set it, and Update advances it each frame until the
	/// move completes.
	/// </summary>
	private bool moving = false;
	private Vector3 moveTarget;
	private Vector3 moveFrom;
	private float moveTime = 0.0f;

	/// <summary>
	/// flagCode mirrors the text field; curCode is the code last pushed to the flags, so a code is
	/// applied once per change rather than on every OnGUI call.
	/// </summary>
	private string flagCode = "";
	private string curCode = "";
	
	private Vector3 camOut = new Vector3(-6.0f,0.0f,2.0f);
	private Vector3 camIn = new Vector3(-2.0f,2.0f,3.3f);
	
	void Start () {
		Camera.main.transform.position = camOut;
	}
	
	void Update () {
		if(moving){
			// Clamping keeps the Slerp factor in [0,1]; for example, at moveTime 0.25 the camera
			// is halfway along its path.
			moveTime += Time.deltaTime;
			if(moveTime >= 0.5f){
				moveTime = 0.5f;
			}
			Camera.main.transform.position = Vector3.Slerp(moveFrom,moveTarget,moveTime/0.5f);
			if(moveTime >= 0.5f){
				moving = false;
				// Snapping exactly onto the target lets the exact Equals checks in OnGUI recognise
				// the end position.
				Camera.main.transform.position = moveTarget;
			}
		}
	}
	
	/// <summary>
	/// Each flag object must carry a WorldFlagTexturizer, or GetComponent returns null and the
	/// assignment fails.
	/// </summary>
	private void SetFlag(GameObject o,string code){
		o.GetComponent<WorldFlagTexturizer>().flagCode = code;
	}
	
	private void RandomFlag(GameObject o){
		o.GetComponent<WorldFlagTexturizer>().flagCode = main.GetComponent<WorldFlagMain>().RandomFlag();
	}
	
	private void ZoomOut(){
		moving = true;
		moveTime = 0.0f;
		// Starting from the current position means a zoom requested part-way lets the camera
		// continue from where it is.
		moveFrom = Camera.main.transform.position;
		moveTarget = camOut;
	}
	
	private void ZoomIn(){
		moving = true;
		moveTime = 0.0f;
		moveFrom = Camera.main.transform.position;
		moveTarget = camIn;
	}
		
	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,402,121),title);
		
		if(GUI.Button(new Rect(10,100,150,24),"Randomize Flags")){
			RandomFlag(flag1);
			RandomFlag(flag2);
			RandomFlag(flag3);
			RandomFlag(flag4);
			RandomFlag(flag5);
			RandomFlag(flag6);
			RandomFlag(flag7);
			RandomFlag(flag8);
			// Clearing the field and the last applied code lets the same code be typed again and
			// applied over the random flags.
			flagCode = "";
			curCode = "";
			// Zooms out only when the camera rests exactly at camIn; during a move nothing
			// happens.
			if(Camera.main.transform.position.Equals(camIn)){
				ZoomOut();
			}
		}

		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label (new Rect (15, 140, 150, 24), "ISO 3166-1 alpha-3 Code");

		flagCode = GUI.TextField(new Rect(70,160,30,24),flagCode);
		// Codes are applied only at exactly three characters and only when changed: typing "AB"
		// does nothing, and "ABC" applies once.
		if (flagCode != "" && flagCode != curCode && flagCode.Length == 3) {
			SetFlag(flag1,flagCode);
			SetFlag(flag2,flagCode);
			SetFlag(flag3,flagCode);
			SetFlag(flag4,flagCode);
			SetFlag(flag5,flagCode);
			SetFlag(flag6,flagCode);
			SetFlag(flag7,flagCode);
			SetFlag(flag8,flagCode);
			curCode = flagCode;
			if(Camera.main.transform.position.Equals(camOut)){
				ZoomIn();
			}
		}

		// While the camera is moving it matches neither end position, so no zoom button is drawn.
		if(Camera.main.transform.position.Equals(camOut)){
			if(GUI.Button(new Rect(10,190,150,24),"Zoom In")){
				ZoomIn();
			}
		}else if(Camera.main.transform.position.Equals(camIn)){
			if(GUI.Button(new Rect(10,190,150,24),"Zoom Out")){
				ZoomOut();
			}
		}

		
		if(GUI.Button(new Rect(10,250,150,24),"High wind")){
			// Flags 1–4 and 5–8 share the same four animation sets; high wind uses entries 0–3,
			// medium 4–7 and low 8–11, so animationsToLoad needs at least twelve entries.
			flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
			flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
			flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
			flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
			flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[0];
			flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[1];
			flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[2];
			flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[3];
		}
		if(GUI.Button(new Rect(10,280,150,24),"Medium wind")){
			flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[4];
			flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[5];
			flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[6];
			flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[7];
			flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[4];
			flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[5];
			flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[6];
			flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[7];
		}
		if(GUI.Button(new Rect(10,310,150,24),"Low wind")){
			flag1.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[8];
			flag2.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[9];
			flag3.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[10];
			flag4.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[11];
			flag5.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[8];
			flag6.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[9];
			flag7.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[10];
			flag8.GetComponent<WorldFlagAnimationController>().keySet = main.animationsToLoad[11];
		}
		

		if(main.loaded){
			GUI.Label(new Rect(15,Screen.height-20,150,24),"All animation data loaded");
		}else{
			GUI.Label(new Rect(15,Screen.height-20,250,24),"Loading animation data "+main.percLoaded+"% ...");
		}
	}
	
	
}
