/*
 * Fills the login form from PlayerPrefs when opened. On login it starts the server connection with
 * the typed nick and password, then stores the remember choice and the nick.
 */
using System.Collections;
using UnityEngine;
public class winLogin : WIN
{
    public override void Open(ArrayList Da)
    {

        string nick = PlayerPrefs.GetString("Nick");
        string pass = PlayerPrefs.GetString("Pass");
        string Remember = PlayerPrefs.GetString("CheckboxRemember");

        transform.Find("Nick").GetComponent<UIInput>().value = nick;
        transform.Find("Pass").GetComponent<UIInput>().value = pass;
        UIToggle UI_Remember = transform.Find("CheckboxRemember").GetComponent<UIToggle>();
        // Only the exact text true, as BT_LOGIN writes it, ticks the remember box; a missing key
        // gives an empty string and leaves it unticked.
        UI_Remember.value = (Remember == "true");
    }
    public void BT_LOGIN()
    {
        Debug.Log("BT_LOGIN");
        string nick = transform.Find("Nick").GetComponent<UIInput>().value;
        string pass = transform.Find("Pass").GetComponent<UIInput>().value;

        UltraConnection uc = UltraConnection.getInstance();
        // The connection starts from the fields as typed, before the remember choice can blank the
        // local copies.
        uc.ConnectToServer(nick, pass);

        UIToggle UI_Remember = transform.Find("CheckboxRemember").GetComponent<UIToggle>();
        string Remember = (UI_Remember.value ? "true" : "false");
        PlayerPrefs.SetString("CheckboxRemember", Remember);
        // Without remember an empty nick is written, so the next Open shows blank fields.
        if (!UI_Remember.value)
        {
            nick = "";
            pass = "";
        }
        PlayerPrefs.SetString("Nick", nick);
        // The password is never kept: only the nick is remembered, and one saved earlier is cleared.
        PlayerPrefs.SetString("Pass", "");

    }
}
