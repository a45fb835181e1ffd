/*
 * Scans a level to build walkability data and exports object positions to text files. At Start it
 * destroys objects on the layers of other variants and hides roof and ignored objects. It writes
 * coordinate points, tagged game objects with their box-collider corners, unique object names,
 * world entries and numbered track points. Update then walks a grid over x 0..maxX and z 0..maxZ
 * in steps of KROK across many frames. CheckTerrain stores the terrain height per cell in POZYCJE.
 * CheckObject then disables terrain colliders and lifts a capsule from each stored height until it
 * fits, overwriting the cell with the resulting height or -1. End restores the colliders, after
 * which gizmos show the points inside Strefy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UnityConstants;

public class Walker : MonoBehaviour
{

	public enum VariantID
	{
		None = 0,
		Winter,
		Xmas,
		Halloween
	}

	/// <summary>
	/// Selects the suffix for output file names and which layers Awake marks for removal.
	/// </summary>
	public VariantID Variant = VariantID.None;

	public float CapsuleHeight = 2F;
	private float CapsuleRadius = 0.5F;
	public float maxX = 100;
	public float maxZ = 100;
	public float maxY = 50;
	public float maxHeight = 2;
	public float KROK = 0.5F;
	public float heighPlusMinus = 0.05f;
	/// <summary>
	/// Scan cursor kept across frames; CheckTerrain resets it to zero when done so that CheckObject
	/// walks the same grid from the origin.
	/// </summary>
	private Vector3 POS = new Vector3(0, 0, 0);
	private int U = 1;
	public bool GeneratedMap = true;
	private string BaseFileName = string.Empty;


	private bool HeightMoreImportant = false;
	private int SavePosCount = 0;
	private int AllSavePosCount = 0;
	/// <summary>
	/// Maps a key "x_z", rounded to one decimal, to the last point saved for that grid cell.
	/// </summary>
	private Hashtable POZYCJE;
	private float sTime = 0;

	private List<GameObject> HidenObjects = new List<GameObject>();

	private bool checkTerrain = false;
	private bool checkObject = false;
	private bool isFinish = false;


	[HideInInspector]
	public LayerMask RemoveLayers = new LayerMask();
	
	void Awake()
	{
		// Prefix for every output file; for example, level "Town" with Variant Winter gives PATH +
		// "Town_Winter".
		BaseFileName = PATH + Application.loadedLevelName;
		if (Variant != VariantID.None)
			BaseFileName += "_" + Variant.ToString();
		GameObjectNames = new Dictionary<GameObject, string>();
		TerrainColliders = new List<Collider>();

		RemoveLayers = new LayerMask();
		switch(Variant)
		{
			case VariantID.None:
			{
				// Each variant removes the other variants' layers; Halloween keeps the base layer,
				// while Winter and Xmas remove it.
				RemoveLayers = Layers.WinterMask | Layers.X_masMask | Layers.HalloweenMask;
			} break;
			case VariantID.Winter:
			{
				RemoveLayers = Layers.X_masMask | Layers.HalloweenMask | Layers.BaseMask;
			} break;
			case VariantID.Xmas:
			{
				RemoveLayers = Layers.HalloweenMask | Layers.BaseMask;
			} break;
			case VariantID.Halloween:
			{
				RemoveLayers = Layers.WinterMask | Layers.X_masMask;
			} break;
			default:
			{
				RemoveLayers = new LayerMask();
			} break;

		}
	}

	
	private void Hide(GameObject go)
	{
		HidenObjects.Add(go);
		go.SetActive(false);
	}

	private string PATH = "d:/serv/game.example/server/maps/";

	// Use this for initialization
	void Start () 
	{
		Debug.Log("GeneratedMap: " + GeneratedMap);

		POZYCJE = new Hashtable();
		POS = new Vector3(0, -1, 0);

		// Expected save count for both passes, used for the progress display: with maxX = maxZ =
		// 100 and KROK = 0.5 it is 201 * 201 * 2 = 80802.
		AllSavePosCount = (int)((maxX / KROK + 1) * (maxZ / KROK + 1)) * 2;

		MeshCollider[] TerreainColidery = UnityEngine.Object.FindObjectsOfType(typeof(MeshCollider)) as MeshCollider[];

		if (RemoveLayers != new LayerMask())
		{
			// FindGameObjectsWithLayer returns null when nothing matches, so the null test below
			// is required.
			GameObject[] toRemove = FindGameObjectsWithLayer(RemoveLayers);
			if (toRemove != null && toRemove.Length > 0)
			{
				foreach(GameObject g in toRemove)
				{
					if (g != null)
					{
						// DestroyImmediate removes these objects before the tag searches and
						// physics scans that follow.
						DestroyImmediate(g);
					}
				}
			}

		}



		// Inactive objects take no part in physics, so hiding removes them from the walkability
		// scan.
		var Dachy = GameObject.FindGameObjectsWithTag("Dach");
		foreach (GameObject o in Dachy)
			Hide(o);

		string outfile = "";

		outfile = BaseFileName + "_CordsPoints.txt";
		StreamWriter sw = System.IO.File.CreateText(outfile);

		var go = GameObject.FindGameObjectsWithTag("CordPoints");                
		foreach(GameObject O in go)
		{
			Vector3 P = O.transform.position;
			sw.WriteLine(Math.Round(P.x,1) + " " + Math.Round(P.z,1));
			GameObject.Destroy(O);
		}
		sw.Close();


		outfile = BaseFileName + "_GameObjects.txt";
		sw = System.IO.File.CreateText(outfile);


		go = GameObject.FindGameObjectsWithTag("DestroyObjects");
		var DragObjects = GameObject.FindGameObjectsWithTag("GameObjects");
		var DragObjects2 = GameObject.FindGameObjectsWithTag("DragObjects");
		var DragObjects3 = GameObject.FindGameObjectsWithTag("SkrzynkaObjects");


		// Objects tagged DestroyObjects come first; a parent's name can prefix a child's entry
		// only if the parent was already processed earlier in this loop.
		Walker.AppendSecondArrayToFirst(ref go, DragObjects);
		Walker.AppendSecondArrayToFirst(ref go, DragObjects2);
		Walker.AppendSecondArrayToFirst(ref go, DragObjects3);


		ArrayList UniqueList = new ArrayList();

		int i=0;
		foreach(GameObject O in go)
		{
			i++;
			Vector3  P = O.transform.position;
			Quaternion Q = O.transform.rotation;
			Vector3  R = Q.eulerAngles;

			Transform TG = O.transform;

			// Every exported object must have a BoxCollider; its corners are center ± size/2 in
			// local space.
			BoxCollider B = TG.GetComponent<BoxCollider>();


			float SizePlusX = B.center.x + B.size.x/2;
			float SizeMinusX = B.center.x - B.size.x/2;
			float SizePlusZ = B.center.z + B.size.z/2;
			float SizeMinusZ = B.center.z - B.size.z/2;

			// Temporary cubes parented at the four local corners turn them into world positions
			// that include the object's rotation and scale. Their x,z values form BrzegMapy.
			GameObject cube1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
			GameObject cube2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
			GameObject cube3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
			GameObject cube4 = GameObject.CreatePrimitive(PrimitiveType.Cube);
			cube1.transform.parent = TG;
			cube2.transform.parent = TG;
			cube3.transform.parent = TG;
			cube4.transform.parent = TG;
			
			cube1.transform.localPosition = new Vector3(SizePlusX, 1.5f, SizePlusZ);
			cube2.transform.localPosition = new Vector3(SizePlusX, 1.5f, SizeMinusZ);
			cube3.transform.localPosition = new Vector3(SizeMinusX, 1.5f, SizeMinusZ);
			cube4.transform.localPosition = new Vector3(SizeMinusX, 1.5f, SizePlusZ);
			
			string BrzegMapy = "" + Math.Round(cube1.transform.position.x,2)+ " " + Math.Round(cube1.transform.position.z,2) + " " +
			Math.Round(cube2.transform.position.x,2)+ " " + Math.Round(cube2.transform.position.z,2)+ " " +
			Math.Round(cube3.transform.position.x,2)+ " " + Math.Round(cube3.transform.position.z,2)+ " " +
			Math.Round(cube4.transform.position.x,2)+ " " + Math.Round(cube4.transform.position.z,2);
			
			string T = O.name;
			// For example, the third object named "Box" gets "Box:Box-3"; this is prefixed with
			// the parent's entry and "#" when the parent is tagged DestroyObjects and already
			// named.
			string e = T + "-"+i;
			e = T + ":" + e;

			if (TG.parent != null && TG.parent.tag == "DestroyObjects")
			{
				if (GameObjectNames.ContainsKey(TG.parent.gameObject))
					e = GameObjectNames[TG.parent.gameObject] + "#" + e;
			}

			GameObjectNames.Add(O,e);

			// Line format: name, x y z rounded to 2 places, yaw rounded to whole degrees, then
			// eight corner coordinates.
			sw.WriteLine(e + " " + Math.Round(P.x,2) + " " + Math.Round(P.y,2) + " " + Math.Round(P.z,2) +" "+ Math.Round(R.y,0) +" " + BrzegMapy);

			if(UniqueList.IndexOf(e) == -1)
				UniqueList.Add(e);

			GameObject.Destroy(cube1)	;
			GameObject.Destroy(cube2)	;
			GameObject.Destroy(cube3)	;
			GameObject.Destroy(cube4)	;
			// Hidden after recording so the object no longer blocks the walkability scan.
			Hide(O);
		}
		sw.Close();

		outfile = BaseFileName + "_UniqueObjectsList.txt";
		sw = System.IO.File.CreateText(outfile);

		foreach(string u in UniqueList)
		{
			sw.WriteLine("GAME_OBJECT[\"" + u + "\"]\t\t\t= [\"Type\":\"Object\"];");
		}

		sw.Close();


		outfile = BaseFileName + "_WorldEnters.txt";
		sw = System.IO.File.CreateText(outfile);

		go = GameObject.FindGameObjectsWithTag("WorldEnter");                
		foreach(GameObject O in go)
		{
			Vector3  P = O.transform.position;
			Quaternion Q = O.transform.rotation;
			Vector3  R = Q.eulerAngles;
			// All entries go on one line, each ending with a comma and no newline.
			sw.Write("new Point3f("+Math.Round(P.x,2)+"f, "+Math.Round(P.y,2)+"f, "+Math.Round(P.z,2)+"f),");
		}
		sw.Close();


		// Groups are read as TrackPoints1, TrackPoints2 and so on, stopping at the first missing
		// number; children P1, P2 and so on are read the same way, so children P1, P2 and P4 yield
		// two points.
		int TrackIndex = 1;
		while(true)
		{
			string S = "TrackPoints" + TrackIndex.ToString();
			GameObject TP = GameObject.Find(S);
			if (TP == null)
				break;
			outfile = BaseFileName + "_" +S+".txt";
			sw = System.IO.File.CreateText(outfile);
			
			int PointIndex = 1;
			while(true)
			{
				Transform Tr = TP.transform.Find("P" + PointIndex);
				if (Tr == null)
					break;
				Vector3 Ps = Tr.position;
				sw.WriteLine(	Math.Round(Ps.x,2) + " " + Math.Round(Ps.z,2) );
				PointIndex ++;
			}
			
			sw.Close();

			Debug.Log("TrackPoint " + S +" Finding:"+ (PointIndex - 1));

			if (GeneratedMap)
				TP.SetActive(false);

			TrackIndex ++;
		}

		var Ignore = GameObject.FindGameObjectsWithTag("Ignore");
		foreach (GameObject o in Ignore)
		{
			Debug.Log("IgnoreList: " + o.name);
			Hide(o);
		}

 	}

	// Update is called once per frame
	void Update () 
	{
		// CheckTerrain runs until its pass completes, then CheckObject; isFinish stops both.
		if (isFinish)		return;
		if (!checkTerrain)	CheckTerrain();
		else if (!checkObject) CheckObject();
	}


	public static GameObject[] FindGameObjectsWithLayer(LayerMask layermask)
	{
		GameObject[] gameObjects = Transform.FindObjectsOfType<GameObject>();
		var result = new List<GameObject>();
		for (int i = 0; i < gameObjects.Length; i++)
		{
			if (IsInLayerMask(gameObjects[i].layer, layermask))
			{
				result.Add(gameObjects[i]);
			}
		}
		if (result.Count == 0) return null;
		return result.ToArray();
	}

	public static bool IsInLayerMask(int layer, LayerMask layermask)
	{
		// OR-ing in the layer's bit leaves the mask unchanged only if that bit is already set; for
		// example, layer 3 with mask 0b1000 gives true.
		return layermask == (layermask | (1 << layer));
	}

	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(0, 30, 250, 100));
		sTime = Time.time;
		// Time.time is shown as mm:ss, so 125 seconds appears as "02:05".
		float Procent = (float) SavePosCount / (float)AllSavePosCount;

		string minuty = Mathf.Floor(sTime/60).ToString("00");
		string sekundy = Mathf.Floor(sTime%60).ToString("00");

		GUILayout.Label("Czas: " + minuty + ":" + sekundy  +  ", " + Math.Round(Procent *100,2).ToString("0.00") + " %", "box");
		GUILayout.EndArea();
	}

	private void CheckTerrain()
	{
		// At most 10000 cells per frame, so the scan is spread over frames.
		int ile = 10000;
		while((ile = ile - 1) >=0)
		{
			// When x passes maxX the row wraps and z advances; once z passes maxZ the pass ends.
			if (POS.x > maxX)
			{
				POS.x = 0;
				POS.z += KROK;
			}

			if (POS.z > maxZ)
			{
				checkTerrain = true;
				POS = Vector3.zero;
				return;
			}

			Vector3 startPoint = new Vector3(POS.x, maxY, POS.z);
			RaycastHit hitInfo;
			LayerMask TerrainMask = Layers.MouseHitTestMask;
			Ray SkanRay;
			SkanRay = new Ray(startPoint, Vector3.down * 50);
			
			float height = -1;

			//na Terenie
			if (Physics.SphereCast(startPoint, CapsuleRadius, Vector3.down, out hitInfo, maxY + 1, TerrainMask.value) && hitInfo.transform.tag == "Terrain")
			{
				height = hitInfo.point.y;
			}
			
			if (height < -1)	height = -1;
			
			POS.y = height;
			// save also moves this object to the point.
			save(POS);

			POS.x += KROK;
		}
	}

	List<Collider> TerrainColliders = new List<Collider>();

	private bool TerrainUnActive = false;

	private void CheckObject()
	{
		// Done once: terrain colliders are turned off so capsule tests detect only objects
		// standing on the ground. A Terrain object without a collider is logged and skipped.
		if (!TerrainUnActive)
		{
			GameObject[] terrains = GameObject.FindGameObjectsWithTag("Terrain");
			foreach (GameObject t in terrains)
			{
				Collider c = t.GetComponent<Collider>();
				if (c == null)
				{
					Debug.Log("ERROR: Brak colidera dla Terrain: " + t.transform.GetPath());
					continue;
				}
				c.enabled = false;
				TerrainColliders.Add(c);
			}

			TerrainUnActive = true;
		}

		int ile = 1000;
		while((ile = ile - 1) >=0)
		{
			if (POS.x > maxX)
			{
				POS.x = 0;
				POS.z += KROK;
			}
			
			if (POS.z > maxZ)
			{
				checkObject = true;
				isFinish = true;
				End();
				return;
			}
			// Reads the terrain height from the first pass; both passes step identically, so the
			// keys match.
			Vector3 P = getPos(POS.x, POS.z);
			do
			{
				// Capsule end centres sit one radius, plus 0.001, above the bottom and below the
				// top; with the defaults and P.y = 0 they are at 0.501 and 1.501.
				Vector3 P0 = new Vector3(POS.x, P.y + CapsuleRadius + 0.001f, POS.z);
				Vector3 P1 = new Vector3(POS.x, P.y + CapsuleHeight - CapsuleRadius + 0.001f, POS.z);
				bool rezult = Physics.CheckCapsule(P0,P1,CapsuleRadius);
				if(!rezult)
				{
					// Free space above maxHeight still counts as blocked and is stored as -1.
					if (P.y > maxHeight)
					{
						P.y = -1;
					}
					save(P);
					break; // while
				}
				else
				{
					// When blocked, a cell containing an UnWalkAble collider is stored as -1;
					// otherwise the capsule rises by heighPlusMinus and is tested again.
					Collider[] col  = PhysicOverlapCapsule(P0,P1,CapsuleRadius);
					bool SPECJAL = false;
					//Jezeli sa tagi ktore wykluczaja walke na podloze
					foreach(Collider hic in col)
					{
						if (hic.transform.tag == "UnWalkAble")
						{
							P.y = -1;
							save(P);
							SPECJAL = true;
							break;
						}
					}
					if (SPECJAL)	break; // while
				}
				P.y += heighPlusMinus;
			}
			while(true);
			POS.x += KROK;
		}
	}
	


	
	
	/// <summary>
	/// Approximates the capsule with spheres at its two end centres and skips triggers; a collider
	/// touching both spheres appears twice.
	/// </summary>
	public static Collider[] PhysicOverlapCapsule(Vector3 p0, Vector3 p1, float radius)
	{
		Collider[] capResult0 = Physics.OverlapSphere(p0, radius);
		Collider[] capResult1 = Physics.OverlapSphere(p1, radius);
		
		var interResult = new List<Collider>();
		foreach (Collider col in capResult0)
		{
			if (!col.isTrigger) interResult.Add(col);
		}
		
		foreach (Collider col in capResult1)
		{
			if (!col.isTrigger) interResult.Add(col);
		}
		return interResult.ToArray();
	}
	
	public void save(Vector3 P)
	{
		SavePosCount ++;
		transform.position = P;
		// For example, x = 2.5 and z = 0 give the key "2.5_0".
		string P1 = "" + Math.Round(P.x,1) + "_" + Math.Round(P.z,1);
		POZYCJE[P1] = P;
	}

	public Vector3 getPos(float x, float z)
	{
		string P1 = "" + Math.Round(x,1) + "_" + Math.Round(z,1);
		return (Vector3)POZYCJE[P1];
	}
	
	/// <summary>
	/// Rectangles in the x-z plane that limit which points OnDrawGizmos draws.
	/// </summary>
	public Rect[] Strefy; 
	public void End()
	{
		Debug.Log("Restore Terrain Colliders");
		foreach(Collider c in TerrainColliders)
		{
			c.enabled = true;
		}
		isFinish = true;
	}

	void OnDrawGizmos()
	{
		// Points inside a rect are drawn green if walkable and red if -1; a point inside several
		// rects is drawn once per rect.
		if (!isFinish)		return;
		foreach(DictionaryEntry de in POZYCJE)
		{
			Vector3 P = (Vector3)de.Value;
			foreach(Rect R in Strefy)
			{
				if (R.Contains(new Vector2(P.x, P.z)))
				{
					if (P.y > -1)
						Gizmos.color = Color.green;
					else
						Gizmos.color = Color.red;
					
					Gizmos.DrawSphere(P, 0.1f);
				}
			}
		}
	}

	/// <summary>
	/// Array.Resize replaces first with a larger array, then second is copied after the old
	/// elements.
	/// </summary>
	public  static void AppendSecondArrayToFirst<T>(ref T[] first, T[] second) 
	{
		var old_first_size = first.Length;
		Array.Resize(ref first, first.Length + second.Length);
		Array.Copy(second, 0, first, old_first_size, second.Length);
	}


	private Dictionary<GameObject, string> GameObjectNames = new Dictionary<GameObject, string>();

	
	/// <summary>
	/// Matches one exact layer index and returns an empty array, not null, when nothing matches.
	/// </summary>
	public GameObject[] FindGameObjectsWithLayer (int layer) 
	{
		var goArray = new List<GameObject>();
		
		GameObject[] go_array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];

		foreach(GameObject go in go_array)
		{
			if (go.layer == layer)
			{
				goArray.Add(go);
			}
		}
		
		return goArray.ToArray();
	}

}
