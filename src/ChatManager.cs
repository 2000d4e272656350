using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the text conversation that MessageManager (from the message list) or ContactsManager
/// (from contacts) hands on: the user picks one of two options, and the member answers.
/// </summary>
public class ChatManager : MonoBehaviour 
{
	public SerializeData serializeData;
	public Text name;
	public Text messages;
	public Text optionOne;
	public Text optionTwo;
	public GameObject options;
	/// <summary>
	/// The shared conversation lists are only read here, never changed.
	/// </summary>
	List<List<string>> convo;
	string member;
	bool fromContacts;
	/// <summary>
	/// Index of the user's step whose two options are on offer.
	/// </summary>
	int step;
	
	void Start()
	{
		fromContacts = ContactsManager.comingFromContacts;
		
		// From contacts the user speaks first; from the list step 0 is the member's opening line.
		if(fromContacts)
		{
			convo = ContactsManager.currentConvo;
			member = ContactsManager.currentMember;
			step = 0;
		}
		else
		{
			convo = MessageManager.currentConvo;
			member = MessageManager.currentMember;
			step = 1;
			Say(serializeData.memberNames[member], convo[0][0]);
		}
		name.text = "☆ " + serializeData.memberNames[member];
		Offer();
	}
	
	public void OptionOneClick()
	{
		Choose(0);
	}
	
	public void OptionTwoClick()
	{
		Choose(1);
	}
	
	void Choose(int choice)
	{
		if(step >= convo.Count)
		{
			return;
		}
		Say(serializeData.userName, convo[step][choice]);
		step++;
		
		// A reply step starts with one line per choice, then the lines shared by both follow.
		if(step < convo.Count)
		{
			List<string> reply = convo[step];
			Say(serializeData.memberNames[member], reply[choice]);
			for(int i = 2; i < reply.Count; i++)
			{
				Say(serializeData.memberNames[member], reply[i]);
			}
			step++;
		}
		Offer();
	}
	
	void Offer()
	{
		if(step < convo.Count)
		{
			optionOne.text = Fill(convo[step][0]);
			optionTwo.text = Fill(convo[step][1]);
			options.SetActive(true);
		}
		else
		{
			options.SetActive(false);
			// At the end of a conversation from the list, Jimin, Jungkook and Taehyung call back.
			if(!fromContacts && (member == "Jimin" || member == "Jungkook" || member == "Taehyung"))
			{
				StartCoroutine(CallBack());
			}
		}
	}
	
	/// <summary>
	/// Leaving the chat before the call comes ends the wait with the scene.
	/// </summary>
	IEnumerator CallBack()
	{
		yield return new WaitForSeconds(3);
		OnPhoneManager.memberName = member;
		Application.LoadLevel("Phone Call");
	}
	
	void Say(string speaker, string line)
	{
		messages.text += speaker + ": " + Fill(line) + "\n";
	}
	
	/// <summary>
	/// Puts the user's name and bias in place of the markers, as MessageManager.SetPanels does.
	/// </summary>
	string Fill(string line)
	{
		line = line.Replace(MessageManager.username, serializeData.userName.ToLower());
		return line.Replace(MessageManager.bias, serializeData.bias.ToLower());
	}
}
