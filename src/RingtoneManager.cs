/*
 * Lets the user preview and pick a ringtone. SongClick plays the clip named after the clicked
 * button, and Select stores that name in SerializeData, saves it and shows a confirmation for two
 * seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class RingtoneManager : MonoBehaviour 
{
	public string ringtoneName;
	public AudioSource Ringtones;
	public bool buttonBeenClicked;
	public SerializeData serializeData;
	public GameObject setRingtone;
	
	public void SongClick()
	{
		buttonBeenClicked = true;
		// The clicked button's GameObject name doubles as the Resources clip name.
		ringtoneName = EventSystem.current.currentSelectedGameObject.name;
		AudioClip audioClip = Resources.Load<AudioClip>(ringtoneName);
		Ringtones.Stop();
		Ringtones.PlayOneShot(audioClip);
	}
	
	IEnumerator RingtoneSet()
	{
		setRingtone.SetActive(true);
		yield return new WaitForSeconds(2);
		setRingtone.SetActive(false);
	}
	
	public void Select()
	{
		// Saves only if a song was clicked since the last Select. The flag is cleared either way,
		// so pressing twice saves once.
		if(buttonBeenClicked)
		{
			serializeData.ringtone = ringtoneName;
			serializeData.Save();
			Ringtones.Stop();
			StartCoroutine(RingtoneSet());
		}
		
		buttonBeenClicked = false;
	}
}
