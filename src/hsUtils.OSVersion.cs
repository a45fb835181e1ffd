/*
 * Maps the operating-system description Unity reports to a short Windows version tag.
 */
using UnityEngine;

public static partial class hsUtils {
	public static string GetOSVersion(){
		string nowOS = SystemInfo.operatingSystem;
		
		// The first matching substring wins, so a "Windows 8.1" description yields "Win8".
		if (nowOS.Contains("Windows 95"))
			return "Win95";
		else if (nowOS.Contains("Windows 98"))
			return "Win98";
		else if (nowOS.Contains("Windows ME"))
			return "WinME";
		else if (nowOS.Contains("Windows XP"))
			return "WinXP";
		else if (nowOS.Contains("Windows Vista"))
			return "WinVista";
		else if (nowOS.Contains("Windows 7"))
			return "Win7";
		else if (nowOS.Contains("Windows 8"))
			return "Win8";
		else if (nowOS.Contains("Windows 10"))
			return "Win10";
		else if (nowOS.Contains("Windows 11"))
			return "Win11";
		// Any other description, such as macOS or Linux, is returned unchanged.
		return nowOS;
	}
}
