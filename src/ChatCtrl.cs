/*
 * Sends chat lines and shows received ones across several panels, where a panel's index in Panels
 * is the channel number. That number is sent to the server and used to pick the panel for incoming
 * lines. Start reads a saved setting: 0 means unset and is stored as 2, and 1 hides the whole
 * chat.
 */
using System.Collections;
using UnityEngine;
public class ChatCtrl : MonoBehaviour
{
    public Transform input;
    public Transform[] Panels;

    public void Start()
    {
        var en = PlayerPrefs.GetInt("ChatEnabled");
        if(en==0) //jeżeli wartość nie jest ustawiona to właczamy wszystkie
        {
            en=2;
            PlayerPrefs.SetInt("ChatEnabled",en);
        }
        if(en==1) //jezeli tylko jakiś element tam jest 
        {
            gameObject.SetActive(false);
        }

    }

    public void Submit()
    {
        UIInput i = input.GetComponent<UIInput>();

        //szukamy id aktywengo panelu
        short currentPanel = 0;
        // The first active panel wins; if no panel is active, the message goes to channel 0.
        for (int i2 = 0, imax = Panels.Length; i2 < imax; i2++)
        {
            if (Panels[i2].gameObject.activeSelf)
            {
                currentPanel = (short)i2;
                break;
            }
        }

        //wysylanie
        NetworkConnection nc = UltraConnection.getInstance().NC;
        // The payload order is the channel as a short, then the trimmed text.
        ArrayList data = new ArrayList();
        data.Add(currentPanel);
        data.Add(i.value.Trim());
        nc.Send(PID.Chat, data);
        i.value = string.Empty;
    }

    public void Add(int type, int uid, string czas, string nick, string msg)
    {
        // type must be a valid index into Panels.
        UnityEngine.Transform trans = Panels[type];
        var uitl = trans.GetComponent<UITextList>();
        // For uid 0 the text goes through Translate before it is displayed.
        if (uid==0) 
        {
            msg = UltraConnection.getInstance().Translate(msg);
        }
        // NGUI colour tags: grey bracketed time, green nick, white text, where each [-] closes the
        // previous colour.
        uitl.Add("[cccccc][" + czas + "][-] [00ff00]"+nick+":[-] [ffffff]" + msg + "[-]");
    }

    public bool isActive()
    {
        UIInput i = input.GetComponent<UIInput>();
        // True while the input field has focus.
        return i.isSelected;
    }
}
