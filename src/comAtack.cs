/*
 * Handles an attack message once the level is active. It first starts the attack on the attacker's
 * SA. When the attacker is the local player, it also starts the GUI timer for that attack and sets
 * the camera's FC deny value to 3. It then walks the hit entries and sends character targets
 * (types 1 and 2) to setHit and type 3 objects to setHitDestroyObject. Both helpers show floating
 * damage text only to the attacking player, play the hit or death sounds delayed by a save time,
 * and update the shown health with the life left.
 */
using System.Collections;

public class comAtack : COM
{

	/// <summary>
	/// Shared by every instance; the spawner is fetched on the first message and reused after that.
	/// </summary>
	protected static Spawner SPAWNER;

	public comAtack()
	{
	}

	public override void  Execute(NetworkConnection nc, ArrayList D)
	{

		if (SPAWNER == null) {
			SPAWNER = Spawner.getInstance();
		}
		if (!SPAWNER.LevelActive()) {
			return;
		}

		// The first entry holds attacker ID, attack ID and reaction type, plus a time-to-end value
		// that is read only for the local player's own attack, e.g. attack 4 sets the timer keyed
		// "Atak4".
		ArrayList A = (ArrayList)D[0];
		int AtackerID = (int)A[0];
		int AtackID = (int)A[1];
		int ReactType = (int)A[2];

		// Puncher can be null; the hit loop below still runs, and the helpers then skip facing the
		// attacker and showing the attacker's damage text.
		woInfo Puncher = Spawner.getWO(AtackerID);
		if (Puncher != null) {

			if (Puncher != null && Puncher.SA != null) {
				Puncher.SA.SetAttack(AtackID);
			}

			bool isMyAtack = Me.WID == AtackerID;

			if (isMyAtack) {
				int TimeToEnd = (int)A[3];
				GUIGameController GGC = GUIGameController.getInstance();
				GGC.SetAtakTime("Atak" + AtackID, TimeToEnd);

				if (PlayerCamera.getInstance() != null && PlayerCamera.getInstance().FC != null) {
					PlayerCamera.getInstance().FC.SetDeny(3f);
				}
			}
		}
		// Entries from index 1 on are hits of the form object ID, strength (the damage shown), life
		// left. Object IDs the spawner does not know are skipped.
		for (int i = 1; i < D.Count; i++) {
			ArrayList hit = (ArrayList)D[i];
			int hitID = (int)hit[0];
			int Sila = (int)hit[1];
			int lifeleft = (int)hit[2];
			float lifeLeft = float.Parse("" + lifeleft);
			if (!Spawner.existWO(hitID)) {
				continue;
			}
			woInfo Target = Spawner.getWO(hitID); 
			// Example: a hit entry for a type 2 object with 15 strength and 40 life left goes to
			// setHit; types other than 1, 2 and 3 are passed over.
			if (Target.Type == 1 || Target.Type == 2) {
				setHit(Puncher, Target, lifeLeft, AtackID, ReactType, Sila);
			} else if (Target.Type == 3) {
				setHitDestroyObject(Puncher, Target, lifeLeft, AtackID, Sila);
			}
		}

	}

	/// <summary>
	/// Shows a character's reaction to one hit and returns nothing; the save time picked here
	/// delays the hit, the sounds and the health update alike.
	/// </summary>
	private void  setHit(woInfo Puncher, woInfo Target, float lifeLeft, int AtackType, int ReactType, int Sila)
	{
		int My_WID = Me.WID;
		bool isMyAtack = Puncher != null && My_WID == Puncher.WID;
		bool isMe = My_WID == Target.WID;
		if (isMyAtack) {
			// A zero strength reads "Block" in white for the attacker, and in green above the
			// local player when the local player is the target.
			string DOT = Sila > 0 ? "-" + Sila : "Block";
			UnityEngine.Color color = Sila > 0 ? UnityEngine.Color.red : UnityEngine.Color.white;
			Target.BTS.DisplayText(DOT, color);
		}
		if (isMe) {
			if (Sila == 0) {
				Target.BTS.DisplayText("Block", UnityEngine.Color.green);
			}
		}

		float speedANIM = 1.8f;
		bool changeColor = false;
		if (AtackType == 2) {
			changeColor = true;
		}
		float saveTime = 0.1f;
		// Attack 21 waits a full second instead of 0.1 and also sets changeColor, as attack 2
		// does.
		if (AtackType == 21) {
			saveTime = 1f;
			changeColor = true;
		}
        
		// Any life above zero plays a hit reaction; zero or less takes the death branch below.
		if (lifeLeft > 0) {
			float type = (float)System.Math.Round(Target.SA.animator.GetFloat("SM"), 0);
			bool pain = type < 12;
            
			string animationName = "oberwanie";
			if (ReactType == 1) {
				animationName = "HitObaleniePlecy";
				if (AtackType == 5) {
					changeColor = true;
				}

				if (Puncher != null) {
					Target.LookAt(Puncher);
				}
				
				// Reaction type 1 plays "HitObaleniePlecy" at once, and the zero delay then
				// carries over to Hit, the sound and the health update.
				saveTime = 0;
				Target.SA.playAnimation(animationName, saveTime);
			}
			Target.SA.Hit(saveTime, 0, changeColor);

			SndMng.Play("Hand_Body", Target, saveTime);
		} else {
			// Death sets the dead state, changes the collider's direction and centre, and hides
			// the object's UI before the death animation plays.
			Target.SA.setDead();
			Target.CCol.direction = 2;
			Target.CCol.center = new UnityEngine.Vector3(0f, 0f, 0f);
			Target.UI.ShowIt(false);
			string animationName = "dead";
			bool isLeg = false;
			// Attack 10 chooses "HitLezy" and the leg fall sound, and the target does not turn
			// toward the attacker.
			if (AtackType == 10) {
				animationName = "HitLezy";
				speedANIM = 0.3f;
				isLeg = true;
			} else {
				if (Puncher != null) {
					Target.LookAt(Puncher);
				}
			}
			// Reaction type 1 overrides the death animation too, even after attack 10 picked
			// "HitLezy".
			if (ReactType == 1) {
				saveTime = 0;
				animationName = "HitObaleniePlecy";
			}
			Target.SA.playAnimation(animationName, saveTime);
			Target.SA.Hit(saveTime, 0, changeColor);

			if (!isLeg) {
				SndMng.Play("Hand_Body", Target, saveTime);
				SndMng.Play("Die_Body", Target, saveTime);
			} else {
				SndMng.Play("Leg_BodyFall", Target, saveTime);
			}
			if (AtackType == 5){
				changeColor = true;
			}
		}
		// Runs on both branches with the final save time, e.g. 0.1 for a plain hit, 1 for attack
		// 21, 0 for reaction type 1.
		Target.UI.UpdateZdrowie((int)lifeLeft, saveTime); 
  
	}

	/// <summary>
	/// Handles a hit on a destructible object: the attacker's SA gets Hit with second argument 1,
	/// and the attacker sees "-" plus the strength in red, even when it is 0.
	/// </summary>
	private void  setHitDestroyObject(woInfo Puncher, woInfo Target, float lifeLeft, int AtackType, int Sila)
	{
		if (Puncher != null && Puncher.SA != null) {
			Puncher.SA.Hit(0.1f, 1, false);
		}
        
        
		bool isMyAtack = Puncher != null && Me.WID == Puncher.WID;
		bool isMe = Me.WID == Target.WID;
		if (isMyAtack) {
			Target.BTS.DisplayText("-" + Sila, UnityEngine.Color.red);
		}
		float saveTime = 0.1f;
        
		string SoundType = Target.UI.SoundType;
        
		// The object's DOC health is set before the sounds play. At zero or below the object is
		// laid down with setLay(0) and its UI is hidden.
		Target.DOC.SetZdrowie((int)lifeLeft, true);
		if (lifeLeft > 0) {
			// The sound names use the object's UI sound type as a suffix, e.g. "Hand_" plus that
			// type; an empty type plays nothing.
			if (SoundType != string.Empty) {
				SndMng.Play("Hand_" + SoundType, Target, saveTime);
			}
		} else {

			Target.setLay(0);
            
			Target.UI.ShowIt(false);
            
			if (SoundType != string.Empty) {
				SndMng.Play("Hand_" + SoundType, Target, saveTime);
				SndMng.Play("Die_" + SoundType, Target, saveTime);
			}
		}
        
        
		// When the local player is the target, the UI health is left alone here; the DOC health is
		// already set above.
		if (isMe) {
			return;
		}
        
        
		Target.UI.UpdateZdrowie((int)lifeLeft);
	}
}
