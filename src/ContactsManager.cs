/*
 * Drives the contacts screen: it shows each member's saved display name and photo, opens a profile
 * pop-up for the tapped contact, lets the player rename a member or pick one of three photos, and
 * starts a call or message scene. serializeData is the shared store; Start loads it, and every
 * edit writes to its dictionaries and calls Save before the screen is refreshed. ClickContact must
 * run before the edit, photo, call and message handlers, because it sets currentMember, the key
 * they all use. Scripted message conversations are built once as static lists and handed to the
 * Message scene through the static currentConvo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ContactsManager : MonoBehaviour
{
	/// <summary>
	/// Holds memberNames, profilePhotos, membersCalled and membersMessaged, all keyed by the same
	/// member keys used in profile and memberConvo; a key missing from any of them makes the
	/// matching lookup throw KeyNotFoundException.
	/// </summary>
	public SerializeData serializeData;
	public GameObject darkContactScreen;
	public GameObject contactPopUp;
	public GameObject memberUsedPopUp;
	public Image profilePhoto;
	public Image photo1;
	public Image photo2;
	public Image photo3;
	public Image jinPhoto;
	public Image jungkookPhoto;
	public Image jhopePhoto;
	public Image namjoonPhoto;
	public Image yoongiPhoto;
	public Image taehyungPhoto;
	public Image jiminPhoto;
	public Text name;
	public Text profileInfo;
	public Text memberUsed;
	/// <summary>
	/// Remembers whether the last action was a call (true) or a message (false), so PressYes can
	/// replay the right scene after the "already used" pop-up.
	/// </summary>
	bool call;
	/// <summary>
	/// A static flag, so it keeps its value when the next scene loads; it is set to true just
	/// before leaving for a call or message and reset to false when this screen's Start runs.
	/// </summary>
	public static bool comingFromContacts;
	/// <summary>
	/// Fixed profile blurbs shown in the pop-up, looked up by the same key as currentMember.
	/// </summary>
	Dictionary<string, string> profile = new Dictionary<string, string>()
	{
		{"Hoseok", "BTS dancer/rapper"},
		{"Jimin", "BTS dancer/singer"},
		{"Jin", "BTS singer"},
		{"Jungkook", "BTS singer/dancer"},
		{"Namjoon", "BTS leader/rapper"},
		{"Taehyung", "BTS singer/dancer"},
		{"Yoongi", "BTS rapper"}
	};
	int hearts;
	public HomeManager homeManager;
	/// <summary>
	/// Set to the chosen member's conversation just before the Message scene loads; it holds a
	/// reference to the static lists below, not a copy.
	/// </summary>
	public static List<List<string>> currentConvo = new List<List<string>>();
	/// <summary>
	/// The key of the contact last tapped, taken from the button GameObject's name in ClickContact.
	/// </summary>
	public static string currentMember;
	/// <summary>
	/// Static initializers run in textual order, so this value is already set when the lists below
	/// join it into their strings; changing userName later does not change text that is already
	/// built.
	/// </summary>
	static public string userName = "secretMessage";

	/// <summary>
	/// Each conversation is an ordered list of string lists, and in every one the first list and
	/// each second list after it hold exactly two strings.
	/// </summary>
	static List<string> vListOne = new List<string>()
	{
		"hey taehyungieeee", "yooo v"
	};
	static List<string> vListTwo = new List<string>()
	{
		"OMG " + userName + "!!", "OMG " + userName + "!!!"
	};
	static List<string> vListThree = new List<string>()
	{
		"?? what is it", "WHAT"
	};
	static List<string> vListFour = new List<string>()
	{
		"...", "....", "Hi", "hahaha", "can you come and visit me?",
		"im lonely without you in all these busy schedules :(", "jungkook wont give me any attention either",
		"hes too busy playing games", "help?"
	};
	static List<string> vListFive = new List<string>()
	{
		"im here for u!", "lol help with what?"
	};
	static List<string> vListSix = new List<string>()
	{
		"tyty", ":( i miss u", "you wanna go out to eat?", "im only free rn since we dont have practice or anything",
		"plus im rly hungry ;;;"
	};
	static List<string> vListSeven = new List<string>()
	{
		"yessss lets goo", "sry i just ate"
	};
	static List<string> vListEight = new List<string>()
	{
		"yay ok lets get bibimbap", "T^T why", "im so hungry", "wheather is so nice rn too", "we could also go down to han river",
		"we should go too", "bike riding", "sound nice ", userName + "?"
	};
	static List<string> vListNine = new List<string>()
	{
		"~yay sounds fun", "if u want i guess"
	};
	static List<string> vListTen = new List<string>()
	{
		"itll be fun!", ":( u dont want to?", "anyways", "i was telling jimin how you always say that hes super cute and",
		"he started blushing lol", "cuz he thought you meant like CUTE cute", "not adorable cute u know",
		"so tbh i think he might like you or something >.>", "i dont blame him tho", "youre really cute ;)",
		"sooo we're still going eating right?"
	};
	static List<string> vListEleven = new List<string>()
	{
		"~of course!", "i guess"
	};
	static List<string> vListTwelve = new List<string>()
	{
		"yayy ok", ":( yea lets go", "alright then byeeee"
	};
	static List<string> vListThirteen = new List<string>()
	{
		"bye taehyungie~", "see ya"
	};
	static List<string> vListFourteen = new List<string>()
	{
		"^.<", "^.< "
	};
	/// <summary>
	/// Taehyung's conversation: fourteen lists in order, so the order of entries here is the order
	/// the Message scene receives them in.
	/// </summary>
	static List<List<string>> taehyungConvo = new List<List<string>>()
	{
		vListOne, vListTwo, vListThree, vListFour, vListFive, vListSix, vListSeven, vListEight, vListNine, vListTen, vListEleven, vListTwelve,
		vListThirteen, vListFourteen
	};
	static List<string> jiminListOne = new List<string>()
	{
		"Hey jimin watcha doin?", "hey"
	};
	static List<string> jiminListTwo =  new List<string>()
	{
		"hey " + userName, "hey " + userName + " ", "we just finished rehearsal for music festival this weekend", "youre still coming right?",
		"exo is performing too"
	};
	static List<string> jiminListThree =  new List<string>()
	{
		"EXO?? Then i HAVE to go", "I’ll go just for you Jimin"
	};
	static List<string> jiminListFour =  new List<string>()
	{
		"yahhh " + userName + " you're making me jealous...", "thats what i like to hear", "Bangtan will be happy if u go",
		"Jungkook and V keep saying that they miss u", "They want u to come over and play overwatch with them lol",
		"you should come over after the show", "Or you could just come over now~~~"
	};
	static List<string> jiminListFive =  new List<string>()
	{
		"im too busy with school :(", "whoa so scandalous"
	};
	static List<string> jiminListSix =  new List<string>()
	{
		"School? Who cares about school come hang with us~~", "hahaa what? Im not saying anything wrong", "jhope says hi btw", "Lol they found out im texting u",
		"Sooo you still coming to the show?"
	};
	static List<string> jiminListSeven =  new List<string>()
	{
		"yeah i am!", "yes"
	};
	static List<string> jiminListEight =  new List<string>()
	{
		"yay", "yay", "youre coming! ^^", "But i dont wanna see u fangirling over exo"
	};
	static List<string> jiminListNine =  new List<string>()
	{
		"but... Baekhyun is so dreamy ;-;", "only bts has my heart "
	};
	static List<string> jiminListTen =   new List<string>()
	{
		"dont let the rest of bangtan hear that, theyll get jealous", "that's right " + userName + "!",
		"Does this mean you can also hang after ?"
	};
	static List<string> jiminListEleven =   new List<string>()
	{
		"i was planning on hanging with a friend", "well… i had plans with a friend ;;;"
	};
	static List<string> jiminListTwelve =   new List<string>()
	{
		"boyfriend?", "boyfriend? ", userName, "Why would u have a boyfriend when u got me baby?", "C’mon come hang with us~~~",
		"You have to give me an answer now cuz V is asking me to go play OW with him ;;;"
	};
	static List<string> jiminListThirteen =   new List<string>()
	{
		"lol ok jimin I’ll go", "sorryyy"
	};
	static List<string> jiminListFourteen =   new List<string>()
	{
		"good u rly should hang with us instead ;)", "ok", "ill text you later"
	};
	static List<string> jiminListFifteen =   new List<string>()
	{
		"ok bye jimin ^^", "bye"
	};
	static List<string> jiminListSixteen =   new List<string>()
	{
		"bye " + userName, "bye~"
	};
	/// <summary>
	/// Jimin's conversation: sixteen lists, the longest of the seven.
	/// </summary>
	static List<List<string>> jiminConvo = new List<List<string>>()
	{
		jiminListOne, jiminListTwo, jiminListThree, jiminListFour, jiminListFive, jiminListSix, jiminListSeven, jiminListEight, jiminListNine, jiminListTen,
		jiminListEleven, jiminListTwelve, jiminListThirteen, jiminListFourteen, jiminListFifteen, jiminListSixteen
	};
	static List<string> jungkookListOne = new List<string>()
	{
		"hey jungkook u busy?", "hey are u busy"
	};
	static List<string> jungkookListTwo = new List<string>()
	{
		"heyo " + userName + "~", "heyo " + userName + " ~", "no whats up?"
	};
	static List<string> jungkookListThree = new List<string>()
	{
		"just missin you ~~", "just wanted to talk to u :3"
	};
	static List<string> jungkookListFour = new List<string>()
	{
		"haha u missed me? cute", "missed me? cute", "don’t be so cute!", "i have to focus on practice right now ;;;",
		"this new choreo is so difficult", "its even taking jhope forever to get right"
	};
	static List<string> jungkookListFive = new List<string>()
	{
		"oh no! why are u texiting me then!", "you should go back to practice~"
	};
	static List<string> jungkookListSix = new List<string>()
	{
		"well im on break", "but im on break", "so are u still busy with school", "or can u hang for a little?", "who cares about school " + userName + "~~",
		"hang with usss"
	};
	static List<string> jungkookListSeven = new List<string>()
	{
		";;; you’re a bad influence jungkook", "how can u tell me this !"
	};
	static List<string> jungkookListEight = new List<string>()
	{
		"Me??? But im so good for u", "what lol its true", "ok " + userName + " have it your way :(",
		"btw youre making it to the music festival this weekend right?", "your favorite group ever is performing~~~"
	};
	static List<string> jungkookListNine = new List<string>()
	{
		"got7 is gonna be there? O-O", "those HOTTIES bangtan boys will be there?"
	};
	static List<string> jungkookListTen = new List<string>()
	{
		";;;;; really", "u got it babe be there just for u ~", "no studying this weekend!! We’ll be waiting after the show",
		"see you there " + userName
	};
	static List<string> jungkookListEleven = new List<string>()
	{
		"lol see u there jungkook", "lol whatever"
	};
	static List<string> jungkookListTwelve = new List<string>()
	{
		"bye bye~~~", "bye !"
	};

	/// <summary>
	/// Jungkook's conversation: twelve lists.
	/// </summary>
	static List<List<string>> jungkookConvo = new List<List<string>>()
	{
		jungkookListOne, jungkookListTwo, jungkookListThree, jungkookListFour, jungkookListFive, jungkookListSix, jungkookListSeven, jungkookListEight,
		jungkookListNine, jungkookListTen, jungkookListEleven, jungkookListTwelve
	};

	static List<string> namjoonListOne = new List<string>()
	{
		"hey namjoon~~", "hey"
	};
	static List<string> namjoonListTwo = new List<string>()
	{
		"hey " + userName, " hey " + userName, "have you been studying well?"
	};
	static List<string> namjoonListThree = new List<string>()
	{
		"lol yes dad", "studying?? Whats that"
	};
	static List<string> namjoonListFour = new List<string>()
	{
		"haha good", "school is important u know !", "What are u studying right now?", "u need help?"
	};
	static List<string> namjoonListFive = new List<string>()
	{
		"we’re reading Demian", "MATH"
	};
	static List<string> namjoonListSix = new List<string>()
	{
		"really?", "math?", "I can help u ~", " u free rn?", "i can come over and we can study", "just for a couple hours u know~",
		"you up for that?"
	};
	static List<string> namjoonListSeven = new List<string>()
	{
		"yessss thank u namjoon", "ugh i dont wanna study tho"
	};
	static List<string> namjoonListEight = new List<string>()
	{
		"yea for sure", "TT but i can help", "ok then", "oh!", "also", "i heard u can make it to the music festival this weekend?"
	};
	static List<string> namjoonListNine = new List<string>()
	{
		"going just for you~", "yea i think i can make it"
	};
	static List<string> namjoonListTen = new List<string>()
	{
		"haha awesome", "cool", "anyways i guess ill text u later then"
	};
	static List<string> namjoonListEleven = new List<string>()
	{
		"ok bye namjoon ~", "k bye"
	};
	static List<string> namjoonListTwelve = new List<string>()
	{
		"see ya!", "byee"
	};
	/// <summary>
	/// Namjoon's conversation: twelve lists.
	/// </summary>
	static List<List<string>> namjoonConvo = new List<List<string>>()
	{
		namjoonListOne, namjoonListTwo, namjoonListThree, namjoonListFour, namjoonListFive, namjoonListSix, namjoonListSeven, namjoonListEight,
		namjoonListNine, namjoonListTen, namjoonListEleven, namjoonListTwelve
	};
	static List<string> jinListOne = new List<string>
	{
		"jin~~~", "heyo jin"
	};
	static List<string> jinListTwo = new List<string>()
	{
		"jin here", "heyo", "what’s up?", "couldn’t resist your handsome friend for this long?", "its okay " + userName + " i get it",
		"it can be difficult✧･ﾟ"
	};
	static List<string> jinListThree = new List<string>()
	{
		"it's acutally so difficult", "lol u wish"
	};
	static List<string> jinListFour = new List<string>()
	{
		"hahah its to be expected", "only a matter of time then !", "so whats up"
	};
	static List<string> jinListFive = new List<string>()
	{
		"jin let’s go clubbing", "we need to hang"
	};
	static List<string> jinListSix = new List<string>()
	{
		"Oh yyeeea", "yea", "lets go clubbing?"
	};
	static List<string> jinListSeven = new List<string>()
	{
		"party monster jin", "actually im not so sure..."
	};
	static List<string> jinListEight = new List<string>()
	{
		"we’ll:･ﾟ✧partaayyyy", "we’ll:･ﾟ✧partaayyyy ", "sounds fun except i bet the rest of bangtan is gonna wanna come",
		"they turnup a little bit too hard", "anyways you in?"
	};
	static List<string> jinListNine = new List<string>()
	{
		"heck yea", "haha i guess"
	};
	static List<string> jinListTen = new List<string>()
	{
		"Alright its settled then", "Alright its settled then ", "u want the other members to come?"
	};
	static List<string> jinListEleven = new List<string>()
	{
		"just u and me baby", "sure!"
	};
	static List<string> jinListTwelve = new List<string>()
	{
		"just u and me? haha", "alright ill ask", "ok sounds like a plan~~", "lets talk later"
	};
	static List<string> jinListThirteen = new List<string>()
	{
		"k bye jin", "kk"
	};
	static List<string> jinListFourteen = new List<string>()
	{
		"byeee!~~", "bye!~"
	};
	/// <summary>
	/// Jin's conversation: fourteen lists.
	/// </summary>
	static List<List<string>> jinConvo = new List<List<string>>()
	{
		jinListOne, jinListTwo, jinListThree, jinListFour, jinListFive, jinListSix, jinListSeven, jinListEight, jinListNine, jinListTen, jinListEleven, jinListTwelve,
		jinListThirteen, jinListFourteen
	};

	static List<string> yoongiListOne = new List<string>()
	{
		"yoongi ~", "sweet sweet suga ( ͡°⁄ ⁄ ͜⁄ ⁄ʖ⁄ ⁄ ͡°)"
	};
	static List<string> yoongiListTwo = new List<string>()
	{
		"whats up " + userName, "lol whats up " + userName, "oh", "i forgot to ask you", "do u think you could help me with something?"
	};
	static List<string> yoongiListThree = new List<string>()
	{
		"yea! with what?", "depends"
	};
	static List<string> yoongiListFour = new List<string>()
	{
		"well im just writing some new stuff", "well im just writing some new stuff ", "and idk i just don't have much inspiration rn",
		"you think you could give me a hand?"
	};
	static List<string> yoongiListFive = new List<string>()
	{
		"do you need inspiration", "how can i help?"
	};
	static List<string> yoongiListSix = new List<string>()
	{
		"yeah", "well idk", "you think you can give me some inspiration?"
	};
	static List<string> yoongiListSeven = new List<string>()
	{
		"meow meow", "inspiration...hmmm"
	};
	static List<string> yoongiListEight = new List<string>()
	{
		"yah are you a cat? ;;;", "i get it if its too tough", "but talking to you always gives me inspiration"
	};
	static List<string> yoongiListNine = new List<string>()
	{
		"...really?", "sorry im out of juice"
	};
	static List<string> yoongiListTen = new List<string>()
	{
		"yeah haha sorry forget i said that", "well its okay ;;;", "anyway", "i guess ill just stay up a little later ^^", "i should keep working",
		"i think texting you actually inspired me haha"
	};
	static List<string> yoongiListEleven = new List<string>()
	{
		"you inspire me", "glad i could help!"
	};
	static List<string> yoongiListTwelve = new List<string>()
	{
		"thank you " + userName, "yeah", "k talk to you later"
	};
	static List<string> yoongiListThirteen = new List<string>()
	{
		"byeee", "bye yoongi"
	};
	/// <summary>
	/// Yoongi's conversation: thirteen lists.
	/// </summary>
	static List<List<string>> yoongiConvo = new List<List<string>>()
	{
		yoongiListOne, yoongiListTwo, yoongiListThree, yoongiListFour, yoongiListFive, yoongiListSix, yoongiListSeven, yoongiListEight,
		yoongiListNine, yoongiListTen, yoongiListEleven, yoongiListTwelve, yoongiListThirteen
	};

	static List<string> hoseokListOne = new List<string>()
	{
		"MY HOPE", "hey jhopee"
	};
	static List<string> hoseokListTwo = new List<string>()
	{
		"I am your hoppppeeee", "heyyyyy", "whats up?", "did you miss me?"
	};
	static List<string> hoseokListThree = new List<string>()
	{
		"of course", "xD"
	};
	static List<string> hoseokListFour = new List<string>()
	{
		"Of course ~~~~",  "u did ;)", "U know namjoon told me that you’ve been learning choreo to DNA", "u never told me!", "i can help you!"
	};
	static List<string> hoseokListFive = new List<string>()
	{
		"awww but arent you busy", "lol thats okay"
	};
	static List<string> hoseokListSix = new List<string>()
	{
		"never too busy for " + userName, "awww you sure?", "I think it’d be fun",
		"i actually really wanna see you dance to DNA haha", "next time im in practice room u could stop by"
	};
	static List<string> hoseokListSeven = new List<string>()
	{
		"tysm hobi!!", "ok"
	};
	static List<string> hoseokListEight = new List<string>()
	{
		"no problem!", "cool", "ill text you!"
	};
	static List<string> hoseokListNine = new List<string>()
	{
		"alright talk to you later!", "kk"
	};
	static List<string> hoseokListTen = new List<string>()
	{
		"bye " + userName + "~", "byee~"
	};
	/// <summary>
	/// Hoseok's conversation: ten lists, the shortest of the seven.
	/// </summary>
	static List<List<string>> hoseokConvo = new List<List<string>>()
	{
		hoseokListOne, hoseokListTwo, hoseokListThree, hoseokListFour, hoseokListFive, hoseokListSix, hoseokListSeven, hoseokListEight, hoseokListNine,
		hoseokListTen
	};

	/// <summary>
	/// Maps each member key to its conversation; the keys must match profile, serializeData and the
	/// contact buttons' GameObject names exactly, or PressMessage and PressYes throw on lookup.
	/// </summary>
	Dictionary<string, List<List<string>>> memberConvo = new Dictionary<string, List<List<string>>>()
	{
		{"Hoseok", hoseokConvo},
		{"Jimin", jiminConvo},
		{"Jin", jinConvo},
		{"Jungkook", jungkookConvo},
		{"Namjoon", namjoonConvo},
		{"Taehyung", taehyungConvo},
		{"Yoongi", yoongiConvo},
	};

	/// <summary>
	/// Static, so it stays true across scene loads once any rename succeeds; this class only sets
	/// it and never clears it.
	/// </summary>
	public static bool nameEdited;
	public Text hoseokName, jinName, jiminName, jungkookName, namjoonName, taehyungName, yoongiName;
	public Text newName, changeNameText, changePhotoText;
	public GameObject changeNameScreen, characterLimit;

	// Use this for initialization
	public void Start ()
	{
		comingFromContacts = false;
		// Load must come before SetNames and SetPhotos, which read the loaded name and photo
		// dictionaries.
		serializeData.Load();
		SetNames();
		SetPhotos();
	}

	public void OnEditEnter()
	{
		// Accepts names of up to 16 characters: a 16-character name is saved, while a 17-character
		// one only flashes the limit warning and changes nothing.
		if (newName.text.Length < 17)
		{
			// The name is stored under the member key, so the key stays fixed while only the
			// displayed name changes.
			serializeData.memberNames[currentMember] = newName.text;
			// Saving before the refresh means the new name is already persisted even if a later
			// step throws.
			serializeData.Save();
			// SetNames refreshes the contact list, and the next line updates the open pop-up,
			// which SetNames does not touch.
			SetNames();
			name.text = "☆ " + serializeData.memberNames[currentMember];
			changeNameScreen.SetActive(false);
			nameEdited = true;
		}
		else
		{
			StartCoroutine(LimitExceeded());
		}
	}

	/// <summary>
	/// Shows the character-limit warning for two seconds of scaled game time, then hides it; it
	/// runs as a coroutine so the handler returns at once.
	/// </summary>
	IEnumerator LimitExceeded()
	{
		characterLimit.SetActive(true);
		yield return new WaitForSeconds(2);
		characterLimit.SetActive(false);
	}

	public void OnEditClick()
	{
		changeNameScreen.SetActive(true);
		// Uses the saved display name, so a renamed member is shown by their new name in both
		// prompts.
		changeNameText.text = "Change " + serializeData.memberNames[currentMember] + "'s name?";
		changePhotoText.text = "Change " + serializeData.memberNames[currentMember] + "'s photo?";
	}

	/// <summary>
	/// Photo choices follow a naming rule: the resource name is the member key plus 1, 2 or 3, so
	/// choosing the second photo for "Jimin" stores "Jimin2" and loads that sprite.
	/// </summary>
	public void OnPhoto1Click()
	{
		serializeData.profilePhotos[currentMember] = currentMember + "1";
		// Resources.Load returns null when no sprite has that name, which leaves the image empty
		// instead of throwing.
		profilePhoto.sprite = Resources.Load<Sprite> (serializeData.profilePhotos [currentMember]);
		// SetPhotos updates the thumbnails in the contact list as well, so the list matches the
		// pop-up.
		SetPhotos();
		changeNameScreen.SetActive(false);
		// Saved last, after the screen closes; the stored name is what Start and SetPhotos reload
		// from next time.
		serializeData.Save();
	}


	/// <summary>
	/// Same steps as OnPhoto1Click, with the suffix "2".
	/// </summary>
	public void OnPhoto2Click()
	{
		serializeData.profilePhotos[currentMember] = currentMember + "2";
		profilePhoto.sprite = Resources.Load<Sprite> (serializeData.profilePhotos [currentMember]);
		SetPhotos();
		changeNameScreen.SetActive(false);
		serializeData.Save();
	}

	/// <summary>
	/// Same steps as OnPhoto1Click, with the suffix "3".
	/// </summary>
	public void OnPhoto3Click()
	{
		serializeData.profilePhotos[currentMember] = currentMember + "3";
		profilePhoto.sprite = Resources.Load<Sprite> (serializeData.profilePhotos [currentMember]);
		SetPhotos();
		changeNameScreen.SetActive(false);
		serializeData.Save();
	}

	/// <summary>
	/// Closes the edit screen without saving; nothing in serializeData changes.
	/// </summary>
	public void OnEditCancel()
	{
		changeNameScreen.SetActive(false);
	}

	/// <summary>
	/// Opens the profile pop-up for whichever contact button was tapped and resets any edit,
	/// warning or "already used" panels left open from a previous contact.
	/// </summary>
	public void ClickContact()
	{
		changeNameScreen.SetActive(false);
		characterLimit.SetActive(false);
		darkContactScreen.SetActive(true);
		contactPopUp.SetActive(true);
		memberUsedPopUp.SetActive(false);
		// The member key comes from the name of the selected button GameObject, so each contact
		// button must be named exactly like a key, such as "Taehyung".
		currentMember = EventSystem.current.currentSelectedGameObject.name;
		name.text = "☆ " + serializeData.memberNames[currentMember];
		profileInfo.text = "☆ " + profile[currentMember];
		// All three photo choices are loaded from the naming rule, whichever one is currently
		// saved.
		photo1.sprite = Resources.Load<Sprite> (currentMember + "1");
		photo2.sprite = Resources.Load<Sprite> (currentMember + "2");
		photo3.sprite = Resources.Load<Sprite> (currentMember + "3");
		// The profile picture shows the saved choice, which can differ from the three choices
		// loaded above.
		profilePhoto.sprite = Resources.Load<Sprite> (serializeData.profilePhotos[currentMember]);
	}

	/// <summary>
	/// Writes each member's saved display name, with a star prefix, into that member's label in the
	/// contact list.
	/// </summary>
	public void SetNames()
	{
		hoseokName.text = "☆ " + serializeData.memberNames["Hoseok"];
		jiminName.text = "☆ " + serializeData.memberNames["Jimin"];
		jinName.text = "☆ " + serializeData.memberNames["Jin"];
		jungkookName.text = "☆ " + serializeData.memberNames["Jungkook"];
		namjoonName.text = "☆ " + serializeData.memberNames["Namjoon"];
		taehyungName.text = "☆ " + serializeData.memberNames["Taehyung"];
		yoongiName.text = "☆ " + serializeData.memberNames["Yoongi"];
	}

	/// <summary>
	/// Reloads every contact-list thumbnail from the saved resource names; here the key "Hoseok"
	/// feeds jhopePhoto.
	/// </summary>
	public void SetPhotos()
	{
		jinPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Jin"]);
		jhopePhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Hoseok"]);
		jungkookPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Jungkook"]);
		jiminPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Jimin"]);
		namjoonPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Namjoon"]);
		yoongiPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Yoongi"]);
		taehyungPhoto.sprite = Resources.Load<Sprite>(serializeData.profilePhotos["Taehyung"]);
	}

	public void PressCall()
	{
		// Set before the check so that, if the "already used" pop-up appears, PressYes knows to
		// replay a call.
		call = true;
		// A call counts as used only the first time; any later call to the same member goes
		// through the pop-up and PressYes instead.
		if (!serializeData.membersCalled.Contains(currentMember))
		{
			comingFromContacts = true;
			// The member is recorded and saved before the scene changes, so the call counts as
			// used even if the player never finishes it.
			serializeData.membersCalled.Add(currentMember);
			serializeData.Save();
			// Calls do not touch currentConvo; it still holds whatever conversation was last set.
			Application.LoadLevel("Phone Call");
		}
		else
		{
			memberUsedPopUp.SetActive(true);
			// The message uses the raw member key, not the edited display name.
			memberUsed.text = "You've already called " + currentMember + "! Would you like to repeat the conversation?";
		}
	}

	/// <summary>
	/// Works like PressCall but uses membersMessaged, and also hands the member's conversation to
	/// the Message scene.
	/// </summary>
	public void PressMessage()
	{
		call = false;
		if (!serializeData.membersMessaged.Contains(currentMember))
		{
			comingFromContacts = true;
			serializeData.membersMessaged.Add(currentMember);
			serializeData.Save();
			// currentConvo must be set before LoadLevel, because it is the only way this
			// conversation reaches the next scene.
			currentConvo = memberConvo[currentMember];
			Application.LoadLevel("Message");
		}
		else
		{
			memberUsedPopUp.SetActive(true);
			memberUsed.text = "You've already messaged " + currentMember + "! Would you like to repeat the conversation?";
		}
	}

	/// <summary>
	/// Replays a call or conversation that was already used, without adding the member to
	/// membersCalled or membersMessaged again and without saving.
	/// </summary>
	public void PressYes()
	{
		comingFromContacts = true;
		if (call)
		{
			Application.LoadLevel("Phone Call");
		}
		else
		{
			// currentConvo is set again here because it may hold another member's conversation
			// from an earlier message.
			currentConvo = memberConvo[currentMember];
			Application.LoadLevel("Message");
		}
	}

	/// <summary>
	/// Only hides the "already used" pop-up; the profile pop-up and currentMember stay as they
	/// were.
	/// </summary>
	public void PressNo()
	{
		memberUsedPopUp.SetActive(false);
	}

	/// <summary>
	/// Hides the dark backdrop; it does not deactivate contactPopUp itself, which ClickContact
	/// activates again the next time a contact is tapped.
	/// </summary>
	public void Exit()
	{
		darkContactScreen.SetActive(false);
	}
}
