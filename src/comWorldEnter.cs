/*
 * D[0] names the world and D[1] says whether entry is allowed. If it is, the level is deactivated
 * and the Spawner cleaned, then WorldID is set, comMove's queue is reset and the scene in D[2]
 * loads alone. Otherwise the refusal is only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class comWorldEnter : COM {
	public override void Execute(NetworkConnection nc, ArrayList D) {
		Say("comWorldEnter");
		string worldID = (string)D[0];
		bool allowed = (bool)D[1];
		if (allowed) {
			string sceneName = (string)D[2];
			Spawner instance = Spawner.getInstance();
			instance.LevelActive(false);
			instance.clean();
			UltraConnection.getInstance().WorldID = worldID;
			comMove.QueueToServ = new Dictionary<int, System.DateTime>();
			AssetsCtrl.LoadSceneAsync(sceneName, LoadSceneMode.Single);
		} else {
			Say("Nie masz uprawnie na wejscie na " + worldID);
		}
	}
}
