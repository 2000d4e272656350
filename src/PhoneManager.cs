/*
 * Shows the ringing or dialing screen before a call, choosing the mode from
 * ContactsManager.comingFromContacts. For an outgoing call, Start shows the calling widgets, and
 * AnswerPhone plays the dial tone for 5.5 seconds before loading the call scene. For an incoming
 * call, it shows answer and ignore, and PlayRingtone starts the ring and a vibration loop. Update
 * restarts the ringtone whenever it finishes while playRingtone is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PhoneManager : MonoBehaviour 
{
	public SerializeData serializeData;
	public Text name;
	public GameObject answer;
	public GameObject ignore;
	public GameObject endCall;
	public GameObject calling;
	public GameObject incomingCall;
	public Image photo;
	public AudioSource ringtone;
	public AudioSource dialing;
	bool playRingtone;
	/// <summary>
	/// Set before each replay from Update, so only the first PlayRingtone call starts vibrating and
	/// later replays leave the single Vibrate loop running.
	/// </summary>
	bool updated;
	
	IEnumerator AnswerPhone()
	{
		dialing.Play();
		yield return new WaitForSeconds(5.5f);
		dialing.Stop();
		Application.LoadLevel("On the Phone");
	}
	
	void Update()
	{
		if(playRingtone && !ringtone.isPlaying)
		{
			updated = true;
			PlayRingtone();
		}
	}
	void Start () 
	{
		serializeData.Load();
		
		if(ContactsManager.comingFromContacts)
		{
			incomingCall.SetActive(false);
			answer.SetActive(false);
			ignore.SetActive(false);
			endCall.SetActive(true);
			calling.SetActive(true);
			name.text = serializeData.memberNames[ContactsManager.currentMember];
			photo.sprite = Resources.Load<Sprite>(serializeData.profilePhotos[ContactsManager.currentMember]);
			StartCoroutine(AnswerPhone());
		}
		else
		{
			photo.sprite = Resources.Load<Sprite>(serializeData.profilePhotos[OnPhoneManager.memberName]);
			name.text = serializeData.memberNames[OnPhoneManager.memberName];
			incomingCall.SetActive(true);
			answer.SetActive(true);
			ignore.SetActive(true);
			endCall.SetActive(false);
			calling.SetActive(false);
			playRingtone = true;
			PlayRingtone();
		}
	}
	
	void PlayRingtone()
	{
		// An empty saved ringtone name falls back to a fixed clip from Resources.
		if(serializeData.ringtone == string.Empty)
		{
			AudioClip audioClip = Resources.Load<AudioClip>("Best of Me");
			ringtone.PlayOneShot(audioClip);
		}
		else
		{
			AudioClip audioClip = Resources.Load<AudioClip>(serializeData.ringtone);
			ringtone.PlayOneShot(audioClip);
		}
		
		if(!updated)
		{
			Handheld.Vibrate();
			StartCoroutine(Vibrate());
		}
	}
	
	/// <summary>
	/// Loops until this object is destroyed, as happens on a scene load.
	/// </summary>
	IEnumerator Vibrate()
	{
		while(true)
		{
			yield return new WaitForSeconds(1.5f);
			Handheld.Vibrate();
		}
	}
}
