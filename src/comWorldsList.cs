/*
 * Execute is empty, and the static flag is never read here.
 */
using System.Collections;

public class comWorldsList : COM {
	private static bool firstTime = false;

	public override void Execute(NetworkConnection nc, ArrayList D) {
	}
}
