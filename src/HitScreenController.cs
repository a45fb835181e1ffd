using UnityEngine;

/// <summary>
/// Fades a full-screen mesh from opaque back to transparent on every hit.
/// </summary>
public class HitScreenController : MonoBehaviour {
    Color col;
	// Use this for initialization
	void Start () {

        // Stores the starting colour so later hits keep the same RGB and only change alpha.
        col = this.GetComponent<MeshRenderer>().material.color;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void hitScreen()
    {
        // The running fade is killed and alpha forced to 1 before the 0.2s fade starts, so a new
        // hit restarts from fully visible.
        Holoville.HOTween.HOTween.Kill(this.GetComponent<MeshRenderer>().material);
        this.GetComponent<MeshRenderer>().material.color = new Color(col.r, col.g, col.b, 1);

        Holoville.HOTween.TweenParms tp = new Holoville.HOTween.TweenParms();
        tp.Prop("color", new Color(col.r, col.g, col.b, 0f));
        Holoville.HOTween.HOTween.To(this.GetComponent<MeshRenderer>().material, 0.2f, tp);
    }
}
