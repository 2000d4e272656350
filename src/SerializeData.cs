/*
 * Keeps the app's state across sessions. SerializeData holds the state as a scene component,
 * copies its fields into a Data object, and writes that object with BinaryFormatter to a file
 * under Application.persistentDataPath; Load reads it back the same way. Load runs in Awake and
 * again from other scripts' Start, and while reading, SaveDataBinder limits which types the file
 * may name. The field lists of SerializeData, Data, Save and Load must match, or a value silently
 * stops being saved or restored.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SerializeData : MonoBehaviour
{
	public string userName;
	public string bias;
	public string ringtone;
	public int phoneCount;
	public bool popUpsShown;
	public bool introMessagesShown;
	public DateTime appInstallTime;
	public List<string> conversations = new List<string>();
	public List<string> usedConversations = new List<string>();
	public List<string> membersCalled = new List<string>();
	public List<string> membersMessaged = new List<string>();
	public List<DateTime> messageTimes = new List<DateTime>();
	public List<string> convos = new List<string>();
	public int hearts;
	public bool appUpdate;
	public bool playAds;
	public Dictionary<string, string> memberNames = new Dictionary<string, string>();
	public Dictionary<string, string> profilePhotos = new Dictionary<string, string>();
	
	// Unity wakes every script of a scene before it starts any, so the save is loaded before a
	// Start reads it, whichever order the scene starts them in.
	void Awake()
	{
		Load();
	}
	
	public void Save() 
	{
		// File.Create replaces any earlier save. The lists and dictionaries go into Data by
		// reference, so these same instances are what gets written.
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		System.IO.FileStream file = System.IO.File.Create (Application.persistentDataPath + "/test.dat");
		Data data = new Data();
		data.conversations = conversations;
		data.membersCalled = membersCalled;
		data.membersMessaged = membersMessaged;
		data.bias = bias;
		data.userName = userName;
		data.ringtone = ringtone;
		data.phoneCount = phoneCount;
		data.popUpsShown = popUpsShown;
		data.introMessagesShown = introMessagesShown;
		data.appInstallTime = appInstallTime;
		data.messageTimes = messageTimes;
		data.convos = convos;
		data.usedConversations = usedConversations;
		data.memberNames = memberNames;
		data.profilePhotos = profilePhotos;
		data.hearts = hearts;
		data.appUpdate = appUpdate;
		data.playAds = playAds;
		bf.Serialize(file, data);
		file.Close();
	}
	
	public void Load() 
	{
		if (System.IO.File.Exists(Application.persistentDataPath + "/test.dat")) 
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bf.Binder = new SaveDataBinder();
			System.IO.FileStream file = System.IO.File.Open (Application.persistentDataPath + "/test.dat", System.IO.FileMode.Open);
			// Deserialized inside try/finally so the stream closes even when the binder rejects a
			// type. The exception then propagates before any field below has been changed.
			Data data;
			try
			{
				data = (Data)bf.Deserialize(file);
			}
			finally
			{
				file.Close();
			}
			
			conversations = data.conversations;
			membersCalled = data.membersCalled;
			membersMessaged = data.membersMessaged;
			bias = data.bias;
			userName = data.userName;
			ringtone = data.ringtone;
			phoneCount = data.phoneCount;
			popUpsShown = data.popUpsShown;
			introMessagesShown = data.introMessagesShown;
			messageTimes = data.messageTimes;
			convos = data.convos;
			appInstallTime = data.appInstallTime;
			usedConversations = data.usedConversations;
			memberNames = data.memberNames;
			profilePhotos = data.profilePhotos;
			appUpdate = data.appUpdate;
			hearts = data.hearts;
			playAds = data.playAds;
 		}
		else if (System.IO.File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
		{
			System.IO.File.Delete(Application.persistentDataPath + "/playerInfo.dat");
		}
	}
}

// Only lets the save file's own types through when reading it back.
sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
{
	/// <summary>
	/// Returning null lets the formatter load the named type itself, so Data, mscorlib generic
	/// collections, DateTime and String resolve normally. Any other type, or a null assembly name
	/// for those mscorlib types, ends the read with a SerializationException.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName)
	{
		if (typeName == typeof(Data).FullName)
		{
			return null;
		}
		if (assemblyName != null && assemblyName.StartsWith("mscorlib")
			&& (typeName.StartsWith("System.Collections.Generic.") || typeName == "System.DateTime" || typeName == "System.String"))
		{
			return null;
		}
		throw new System.Runtime.Serialization.SerializationException("Unexpected type in save file: " + typeName);
	}
}

/// <summary>
/// Serializable snapshot copied to and from SerializeData. BinaryFormatter matches its fields by
/// name, so keeping names and types stable lets existing save files still load.
/// </summary>
[Serializable]
public class Data 
{
	public string userName;
	public string bias;
	public string ringtone;
	public int phoneCount;
	public bool popUpsShown;
	public bool introMessagesShown;
	public DateTime appInstallTime;
	public List<string> conversations = new List<string>();
	public List<string> usedConversations = new List<string>();
	public List<string> membersCalled = new List<string>();
	public List<string> membersMessaged = new List<string>();
	public List<DateTime> messageTimes = new List<DateTime>();
	public List<string> convos = new List<string>();
	public int hearts;
	public bool appUpdate;
	public bool playAds;
	public Dictionary<string, string> memberNames = new Dictionary<string, string>();
	public Dictionary<string, string> profilePhotos = new Dictionary<string, string>();
}
