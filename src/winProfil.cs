/*
 * Profile settings window. It shows the costs of changing the nickname and the club, shows a
 * message, and sends nickname and password change requests. A club change takes two steps:
 * BT_SearchClub asks for a "Klub" pop-up, PopUpBtClick receives the picked club and marks it in
 * red, and BT_SaveChangeClub sends the stored ID.
 */
using System;
using System.Collections;
using UnityEngine;

public class winProfil : WIN {

    public Transform NewNick;
    public Transform KosztZmianaNick;
    public Transform NewPass1;
    public Transform NewPass2;

    /// <summary>
    /// The club ID given by Open; PopUpBtClick ignores a pick equal to it.
    /// </summary>
    int curentKlubID;
    /// <summary>
    /// Set only by PopUpBtClick, and 0 until a different club has been picked.
    /// </summary>
    int saveKlubID;
    public UILabel KosztZmianaClub;
    public UILabel KlubName;

    public Transform SearchClubButton;
    public Transform SaveClubButton;
    /// <summary>
    /// Controls whether the search button is shown, whether the save button appears after a pick,
    /// and whether the save request is sent.
    /// </summary>
    bool canChangeKlub;

    public override void Open(ArrayList Da) {
        ArrayList Komunikat = (ArrayList)Da[2];
        ArrayList D1 = (ArrayList)Da[3];
        ArrayList Ustalenia = (ArrayList)Da[4];
        ArrayList Klub = (ArrayList)Da[5];

        // koszt zmiany nicku
        int nCost = (int)D1[0];
        // The number is formatted and a literal "{Tokeny}" token is appended, e.g. 1500 becomes
        // "1,500 {Tokeny}" under en-US.
        KosztZmianaNick.GetComponent<UILabel>().text = nCost.ToString("N0") + " {Tokeny}";

        // komunikat
        string e_msg = (string)Komunikat[0];
        ST("Msg", e_msg);

        // klub
        bool e_canChange = (bool)Klub[0];
        string e_currentClub = (string)Klub[1];
        int e_costClub = (int)Klub[2];
        int e_curentClubID = (int)Klub[3];
        string e_isnew = (string)Klub[4];

        canChangeKlub = e_canChange;

        KosztZmianaClub.text = e_costClub.ToString("N0") + " {Tokeny}";
        // The label shows the fifth Klub element.
        KlubName.text = e_isnew;
        curentKlubID = e_curentClubID;
        SearchClubButton.gameObject.SetActive(canChangeKlub);
        // Save stays hidden until a different club is picked.
        SaveClubButton.gameObject.SetActive(false);
    }

    public void BT_SaveNewNick() {
        String nowyNick = NewNick.GetComponent<UIInput>().value;
        ArrayList ToSend = new ArrayList();
        ToSend.Add("Profil");
        ToSend.Add("NewNick");
        ToSend.Add(nowyNick);
        Send(ToSend);
    }

    public void BT_SaveNewPass() {
        String nowyPass1 = NewPass1.GetComponent<UIInput>().value;
        String nowyPass2 = NewPass2.GetComponent<UIInput>().value;
        ArrayList ToSend = new ArrayList();
        ToSend.Add("Profil");
        ToSend.Add("NewPass");
        ToSend.Add(nowyPass1);
        // Both password entries are sent as typed, with no comparison here.
        ToSend.Add(nowyPass2);
        Send(ToSend);
    }

    public void BT_SearchClub() {
        ArrayList ToSend = new ArrayList();
        ToSend.Add("PopUpSelect");
        ToSend.Add("Klub");
        // The window's object name is sent as the third element; PopUpBtClick below is the handler
        // that a pop-up reaches through SendMessage.
        ToSend.Add(transform.name);
        Send(ToSend);
    }

    /// <summary>
    /// d is [int id, string name], as built by winPopUpSelect.BT_CLICK. "[ff0000]...[-]" is NGUI
    /// colour markup, so the pending pick shows in red.
    /// </summary>
    public void PopUpBtClick(ArrayList d) {
        int id = (int)d[0];
        String szt = (String)d[1];
        if (id == curentKlubID) { return; }
        saveKlubID = id;
        KlubName.text = String.Format("[ff0000]{0}[-]", szt);
        SaveClubButton.gameObject.SetActive(canChangeKlub);
        this.Log("Kliknal: {0} ({1})", szt, id);
    }

    public void BT_SaveChangeClub() {
        if (!canChangeKlub) { return; }
        this.Log("Save: {0})", saveKlubID);
        ArrayList ToSend = new ArrayList();
        ToSend.Add("Profil");
        ToSend.Add("ChangeClub");
        ToSend.Add(saveKlubID);
        Send(ToSend);
    }
}
