/*
 * Forwards the whole payload to the windows controller's COM method.
 */
using System.Collections;

public class comWindows : COM {
	public override void Execute(NetworkConnection nc, ArrayList D) {
		GUIWindowsCtrl.getInstance().COM(D);
	}
}
