/*
 * Execute is empty; this command changes nothing on arrival.
 */
using System.Collections;

public class comWorldsListInfo : COM {
	public override void Execute(NetworkConnection nc, ArrayList D) {
	}
}
