/*
 * Execute is empty, so receiving this command has no effect.
 */
using System.Collections;

public class comWorldStat : COM {
	public override void Execute(NetworkConnection nc, ArrayList D) {
	}
}
