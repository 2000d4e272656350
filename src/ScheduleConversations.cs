/*
 * On first run, records the install time and six message times (15 and 90 minutes, then 3, 4, 5
 * and 6 hours after it), then saves.
 */
using UnityEngine;
using System;

public class ScheduleConversations : MonoBehaviour
{
	public SerializeData serializeData;
	// Use this for initialization
	void Start () 
	{
		// The flag is not set here, so each Start repeats this, resetting the install time and
		// message times, until the flag becomes true.
		if(!serializeData.introMessagesShown)
		{
			serializeData.messageTimes.Clear();
			DateTime now = DateTime.Now;
			serializeData.appInstallTime = now;
			serializeData.messageTimes.Add(now.AddMinutes(15));
			serializeData.messageTimes.Add(now.AddMinutes(90));
			serializeData.messageTimes.Add(now.AddHours(3));
			serializeData.messageTimes.Add(now.AddHours(4));
			serializeData.messageTimes.Add(now.AddHours(5));
			serializeData.messageTimes.Add(now.AddHours(6));
			
			// Serialize Class plus all the above data
			serializeData.Save();
		}
	}
}
