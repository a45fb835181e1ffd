/*
 * Removes a crate: it notifies the crate's loot, fades the Avatar child's material to transparent
 * over one second while lifting the crate to height 20 over two, then asks the Spawner to remove
 * it by its numeric name.
 */
using Holoville.HOTween;
using UnityEngine;

public class CrateController : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
    {
        
    }

	public void destroyCrate()
	{
		LootCtrl lc = GetComponent<LootCtrl>();
		if (lc != null)
		{
			lc.OnDrag();
        }


		TweenParms tp = new TweenParms();
		Color col = transform.Find("Avatar").GetComponentInChildren<MeshRenderer>().material.color;
		tp.Prop("color", new Color(col.r,col.g,col.b, 0f));
		tp.OnComplete(() => killme() );
		HOTween.To(transform.Find("Avatar").GetComponentInChildren<MeshRenderer>().material, 1f, tp);


		tp = new TweenParms();
		tp.Prop("position", new Vector3(transform.position.x, 20f, transform.position.z));
		HOTween.To(transform, 2f, tp);
	}

	/// <summary>
	/// The object's name must parse as a short, e.g. 42; any other name makes short.Parse throw.
	/// </summary>
	public void killme()
	{
		Spawner.getInstance().TimeToDie(short.Parse(transform.name));
	}


}
