/*
 * Clears the message input each time the window opens. On send, it forwards the text of the
 * input's child label as a message-to-all request.
 */
using System.Collections;
using UnityEngine;

public class winSojuszMsg2All : WIN
{
	public winSojuszMsg2All() {
	}

    public override void Open(ArrayList Da)
    {
		transform.Find("NewMsg").GetComponentInChildren<UILabel>().text = string.Empty;
		transform.Find("NewMsg").GetComponent<UIInput>().value = string.Empty;
	}

	
	void Update()
    {
    }
	
    public void AfterUpdateData()
    {
    }
	
	public void BT_Send()
	{
		// The text is read from the child label, not from the input's value.
		string Msg = transform.Find("NewMsg").GetComponentInChildren<UILabel>().text;
		
		GUIWindowsCtrl.getInstance().OnClickWinSojusz("Msg2All", new ArrayList(){
                    Msg
        });
	}
	
}
