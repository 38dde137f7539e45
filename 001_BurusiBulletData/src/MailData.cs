/*
 * Holds the fields of one mail entry: its id, message, type, reward type and count, and expiry
 * time.
 */
using UnityEngine;

public class MailData : MonoBehaviour {

	public ulong idxMail;
	public string message;
	public int typeMail;
	public int typeReward;
	public int countReward;
	public System.DateTime timeExpire;
}
