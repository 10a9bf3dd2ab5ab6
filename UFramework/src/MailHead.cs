/*
 * Shows one mail's title, read state and award marker, looked up by id in the master's mail store,
 * and reports clicks with its transform through ClickAction.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class MailHead : MonoBehaviour {
	public int Tid{ get; private set; }
	public  Action<MailHead,Transform> ClickAction;

	public Radio Read;
	public GameObject GetAward;
	public Text MailName;
	public void Init(int Id){
		Tid = Id;
		Mail mMail = Map.master.GetMail.GetMail (Tid);
		if (mMail != null) {
			Read.SetRadio(mMail.state == eMailStates.EMailStateNew ? 0 : 1);
			MailName.text = mMail.Title;
            GetAward.SetActive(mMail.state != eMailStates.EMailStateRecved);
		}
	}

	public void ChooseClick(){
		if (ClickAction != null) {
			ClickAction(this, transform);
		}
	}
}
