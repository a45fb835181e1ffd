using UnityEngine;

/// <summary>
/// Plays one named animation on every Animator under "PlayerGroup"; the arrow buttons step through
/// the list together.
/// </summary>
public class PlayManager : MonoBehaviour
{
	public Animator[] playerGroup;
	string[] animClipNameGroup;
	int currentNumber;

	/// <summary>
	/// Every state name in the list must exist in each Animator's controller for Play to find it.
	/// </summary>
	void Start ()
	{
		// animasyon isimlerini diziye ekleyelim
		animClipNameGroup = new string[]{ 
			"Social_Angry_01",
			"Social_Angry_02",
			"Social_Angry_03",
			"Social_Angry_04",
			"Social_Angry_05",
			"Social_Happy_01",
			"Social_Happy_02",
			"Social_Happy_03",
			"Social_Happy_04",
			"Social_Happy_05",
			"Social_Happy_06",
			"Social_Happy_07",
			"Social_Happy_08",
			"Social_Happy_09",
			"Social_Negative_01",
			"Social_Negative_02",
			"Social_Negative_03",
			"Social_Negative_04",
			"Social_Negative_05",
			"Social_Negative_06",
			"Social_Sorrow_01",
			"Social_Sorrow_02",
			"Social_Sorrow_03"
		};

		// ınt sıfırla
		currentNumber = 0;

		// karakterleri bulalım animator bileşenlerini alalım

		playerGroup = GameObject.Find ("PlayerGroup").transform.GetComponentsInChildren<Animator> ();

		// Speed is forced back to 1 in case it was changed elsewhere, so every clip starts at
		// normal pace.
		for (int i = 0; i < playerGroup.Length; i++) {
			// karakterin oynatma hızını normalleştir
			playerGroup [i].speed = 1;
			
			// gelen animasyon ismini oynat
			playerGroup [i].Play (animClipNameGroup [currentNumber]);
		}
	}

	void OnGUI ()
	{
		// önceki animasyır butonu

		if (GUI.Button (new Rect (50, 50, 50, 50), "<")) {

			// animasyır numarasını düşür

			currentNumber--;

			// Wraps backwards: stepping back from index 0 lands on the last clip, index 22.
			if (currentNumber < 0) {
				// dizinin son elemanına geç

				currentNumber = animClipNameGroup.Length - 1;
			}

			for (int i = 0; i < playerGroup.Length; i++) {
				// karakterin oynatma hızını normalleştir

				playerGroup [i].speed = 1;
				
				// gelen animasyon ismini oynat
				
				playerGroup [i].Play (animClipNameGroup [currentNumber]);
			}
		}
		
		// sonraki animasyır butonu

		if (GUI.Button (new Rect (160, 50, 50, 50), ">")) {
			// sonraki animasyır numarasına

			currentNumber++;


			// Wraps forwards: going past the last clip returns to index 0.
			if (currentNumber == animClipNameGroup.Length) {
				// dizinin başa dön

				currentNumber = 0;
			}
			
			for (int i = 0; i < playerGroup.Length; i++) {
				// karakterin oynatma hızını normalleştir
				
				playerGroup [i].speed = 1;
				
				// gelen animasyon ismini oynat
				
				playerGroup [i].Play (animClipNameGroup [currentNumber]);

			}
		}

		// animasyon ismini gösterelim
		GUI.Label (new Rect (240, 50, 200, 100), animClipNameGroup [currentNumber] + "");
	}
}
