using UnityEngine;

/// <summary>
/// A thrown item: after stayStage seconds in the thrower's hand it flies to toPos at speed units a
/// second and stays there until the server removes it.
/// </summary>
public class ThrowObj : MonoBehaviour {
	public string userWID;
	public int TargetWID;
	public string klasa;

	float speed;
	Vector3 toPos;
	float flyAt;
	bool flying;

	public void throwMe(float speed, Vector3 toPos, float stayStage) {
		this.speed = speed;
		this.toPos = toPos;
		flyAt = Time.time + stayStage;
		flying = true;
	}

	void Update() {
		if (!flying || Time.time < flyAt) {
			return;
		}
		transform.LookAt(toPos);
		transform.position = Vector3.MoveTowards(transform.position, toPos, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, toPos) == 0f) {
			flying = false;
		}
	}
}
