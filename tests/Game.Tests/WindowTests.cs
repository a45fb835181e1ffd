/*
 * Tests how the client opens and closes windows. One window opens only when the server answers a
 * button press on the lobby connection, and a second press closes it without asking. A local
 * window opens directly, CloseAllWindows leaves the mail message open, and the logout window
 * counts down. Each test enters the lobby first and builds its windows inactive, so activeSelf
 * shows whether opening happened.
 */
extern alias server;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>Windows the server opens and closes, window buttons, closing all, the close countdown.</summary>
public class WindowTests : GameTest
{
	/// <summary>The referral window, noting what it shows when AfterOpen runs.</summary>
	class PromoRefSeen : winPromoRef
	{
		public string Seen;

		public override void AfterOpen()
		{
			// Built inside AfterOpen, so it records the label text and panel depth at that moment;
			// the test then proves both were filled before AfterOpen ran.
			Seen = transform.Find("Tokens").GetComponent<UILabel>().text + ", depth " + transform.Find("Panel").GetComponent<UIPanel>().depth;
		}
	}

	static GUIWindowsCtrl Windows
	{
		get { return GUIWindowsCtrl.getInstance(); }
	}

	[Fact]
	public void AWindowButtonAsksTheServerWhoseAnswerOpensTheWindowFilledTranslatedAndRaised()
	{
		EnterLobby();
		Transform w = Scene.Add(Scene.Root("Windows"), "winPromoRef");
		Scene.Add(w, "RefLink:UILabel", "Tokens:UILabel", "Title:UILabel", "Panel:UIPanel");
		w.gameObject.SetActive(false);
		PromoRefSeen window = w.gameObject.AddComponent<PromoRefSeen>();
		w.Find("Title").GetComponent<UILabel>().text = "{lng_Tokeny}";

		Windows.OnClickPromoRef();
		Assert.Equal(new ArrayList { "PromoRef" }, Sent("lobby", "Windows").Values);
		Assert.True(Run(() => w.gameObject.activeSelf));
		Assert.Equal("http://127.0.0.1:" + Server.HttpPort + "/?ref=101", w.Find("RefLink").GetComponent<UILabel>().text);
		Assert.Equal("tokens", w.Find("Title").GetComponent<UILabel>().text);
		// The depth equals zIndex minus one as read after opening, the same rule checked for the
		// local window below.
		Assert.Equal("3 / 10 {Tokeny}, depth " + (GUIWindowsCtrl.zIndex - 1), window.Seen);

		// The server closes it; the button asks again; a second press closes it without asking.
		Server.Push("lobby", "Windows", new ArrayList { "PromoRef", false });
		Assert.True(Run(() => !w.gameObject.activeSelf));
		Windows.OnClickPromoRef();
		Assert.True(Run(() => w.gameObject.activeSelf));
		Windows.OnClickPromoRef();
		Assert.False(w.gameObject.activeSelf);
		Run(() => false, 30);
		// Counted after a short wait: the first press and the press after the server's close each
		// sent one request, and the closing press sent none.
		Assert.Equal(2, Server.Received.FindAll(r => r.Pid == "Windows").Count);
	}

	[Fact]
	public void ALocalWindowOpensAtOnceCloseAllKeepsTheMailMessageAndTheLogoutWindowCountsDown()
	{
		EnterLobby();
		// The nested layout: the script on winSterowanie/winSterowanie, the panel on the outer object.
		Transform outer = Scene.Add(Scene.Root("Windows"), "winSterowanie:UIPanel/winSterowanie:winSterowanie");
		outer.parent.gameObject.SetActive(false);
		Scene.Window<winMailBoxMsg>().gameObject.SetActive(true);

		Windows.OpenWindow("Sterowanie", true);
		Assert.True(outer.parent.gameObject.activeSelf);
		Assert.Equal(GUIWindowsCtrl.zIndex - 1, outer.parent.GetComponent<UIPanel>().depth);
		Windows.CloseAllWindows();
		Assert.False(outer.parent.gameObject.activeSelf);
		Assert.True(Scene.Get<winMailBoxMsg>("Windows/winMailBoxMsg").gameObject.activeSelf);

		UILabel closeTime = Scene.Get<UILabel>("Windows/winLogout/CloseTime");
		Server.Push("lobby", "Windows", new ArrayList { "Logout", true, 2000 });
		// The pushed 2000 shows as 2 first; the window must then close about two seconds later,
		// with 1 shown in between.
		Assert.True(Run(() => closeTime.text == "2"));
		float opened = Time.time;
		Assert.True(Run(() => closeTime.text == "1"));
		Assert.True(Run(() => !closeTime.transform.parent.gameObject.activeSelf));
		Assert.InRange(Time.time - opened, 1.9f, 2.1f);
	}
}
