/*
 * Drives the inbox screen of a chat game: scripted conversations, keyed by member name or
 * "introConvo", are released into serializeData.conversations as their scheduled times pass, and
 * up to seven preview rows show the newest ones. MessageDisplay runs the first-time flow, queuing
 * the bias and intro conversations, fixing the release order of the other members in
 * serializeData.convos and scheduling Android notifications, then WaitMessage reveals the first
 * two rows and reruns Start. Start and the repeating CheckForMessages both compare messageTimes
 * with the clock and insert newly due keys at the front, after which SetPanels copies each key and
 * its displayed member into that row's entry in panelValues. MessageClick reads those entries back
 * into the static currentConvo and currentMember, removes the key from the inbox and loads the
 * Message scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.SimpleAndroidNotifications;


public class MessageManager : MonoBehaviour {

	/// <summary>
	/// Seven preview rows. Start hides all of them, and SetPanels shows one per inbox entry, in
	/// this order, once intro messages have been shown.
	/// </summary>
	public GameObject panelOne, panelTwo, panelThree, panelFour, panelFive, panelSix, panelSeven;
	public Image panelOnePhoto, panelTwoPhoto, panelThreePhoto, panelFourPhoto, panelFivePhoto, panelSixPhoto, panelSevenPhoto;
	public Text panelOneMember, panelTwoMember, panelThreeMember, panelFourMember, panelFiveMember, panelSixMember, panelSevenMember;
	public Text panelOneDemo, panelTwoDemo, panelThreeDemo, panelFourDemo, panelFiveDemo, panelSixDemo, panelSevenDemo; 
	public Text numberOfMessages;
	
	/// <summary>
	/// Maps each row's GameObject to [photo Image, member Text, preview Text]. SetPanels appends
	/// the conversation key at index 3 and the member at index 4, and MessageClick reads and then
	/// strips those two. Start replaces this whole dictionary, so appended entries are dropped each
	/// time it runs.
	/// </summary>
	public Dictionary<GameObject, List<object>> panelValues = new Dictionary<GameObject, List<object>>();
	
	public List<List<List<string>>> convos = new List<List<List<string>>>();
	/// <summary>
	/// Persistent state. This class reads introMessagesShown, appInstallTime, messageTimes,
	/// profilePhotos, memberNames, userName and bias. It changes conversations (inbox keys, newest
	/// first), convos (member keys waiting for release) and usedConversations (keys already
	/// released), and calls Save after changes.
	/// </summary>
	public SerializeData serializeData;
	
	/// <summary>
	/// Both tokens are baked into the script strings below when the static lists are built, and
	/// SetPanels swaps them for the player's lowercased name and bias. Static initializers run in
	/// textual order, so these two must stay declared above every list that uses them; otherwise
	/// the token would be null at that point and vanish from the text.
	/// </summary>
	public static string username = "secretMessage";
	public static string bias = "foobar";
	
	//Conversation lists
	
	//hoseoks convo!
	static List<string> hoseokListOne = new List<string>{"haii " + username + " •^•"};
	
	static List<string> hoseokListTwo = new List<string>{"hai hobi", "hey"};
	
	static List<string> hoseokListThree = new List<string>{"watcha doin?", "watcha doin? "};
	
	static List<string> hoseokListFour = new List<string>{"thinking about you~~", "just chillin"};
	
	static List<string> hoseokListFive = new List<string>{"haha really? i was thinking about you too",
														  "yeah me too ^^", 
														  "Anyways i heard you've been learning mic drop", 
														  "which part do you like best? ;)"};
	
	static List<string> hoseokListSix = new List<string>{"yours of course!",  "idk...probably suga"};
	
	static List<string> hoseokListSeven = new List<string>{"of course!", 
										            	   "well, i guess his part suites you better!", 
														   "You should come and visit!",
														   "Jungkook really misses u! We all do!"};
	
	static List<string> hoseokListEight = new List<string>{"Okiiii •^•", "sure"};
	
	static List<string> hoseokListNine = new List<string>{"haha you're so cute", "yay ok haha", "bangtan really wants to see you.. ", 
														  "I want to see youu~", "when can you visit??", "you should come like...right now"};
	
	static List<string> hoseokListTen = new List<string>{"well i guess i can go ;;;", "arent you busy?"};
	
	static List<string> hoseokListEleven = new List<string>{"you're coming?", "nope! im not", "so its a yes?"};
	
	static List<string> hoseokListTwelve = new List<string>{"its a yes!", "im coming rn!"};
	
	static List<string> hoseokListThirteen = new List<string>{"yay! youre coming!", "yay youre coming! ", "by the time u get here, U HAVE TO DANCE"};
	
	static List<string> hoseokListFourteen = new List<string>{"Haha! Will do!", "YESS I WILL DANCE FOR YOU"};
	
	static List<string> hoseokListFifteen = new List<string>{" Ok ma lil " + username, "yaay", "ok, gotta go now", "see you there!"};
	
	static List<string> hoseokListSixteen = new List<string>{"ok! ill see you later!", "Baiii, hobi!!"};
	
	static List<string> hoseokListSeventeen = new List<string>{"baii~", "baii~ "};

	
	/// <summary>
	/// Element 0 of every script in this class is a one-line opener, so the count SetPanels puts
	/// beside the member name reads 1.
	/// </summary>
	static List<List<string>> hoseokConvo = new List<List<string>> {hoseokListOne, hoseokListTwo, hoseokListThree, hoseokListFour, hoseokListFive,
		hoseokListSix, hoseokListSeven, hoseokListEight, hoseokListNine, hoseokListTen, hoseokListEleven, hoseokListTwelve, hoseokListThirteen,
		hoseokListFourteen, hoseokListFifteen, hoseokListSixteen, hoseokListSeventeen};
	
	
	//jimins convo!
	
	static List<string> jiminListOne = new List<string>{username + " i think you should start calling me oppa"};

	static List<string> jiminListTwo = new List<string>{"oppa? lol", "jimin...oppa?"};

	static List<string> jiminListThree = new List<string>{"yea!", "yea! ", "like", "we're close enough now u know", "and you call everyone else oppa but me TT"};

	static List<string> jiminListFour = new List<string>{"hmm i'll think about it", "im not so sure ;;;"};

	static List<string> jiminListFive = new List<string>{";;; youre killin me" + username, ";;; youre killin me " + username + " ", "ok you can think about it tt",
														 "anyways", "i was just wondering if youre still coming", "to music festival this weekend"};

	static List<string> jiminListSix = new List<string>{"only if youre still going <3", "i think so"};

	static List<string> jiminListSeven = new List<string>{"yeah im still going!", "k", "bts is performing", "you know", "your favorite group ;)"};

	static List<string> jiminListEight = new List<string>{"my fav <3", "bts? you mean exo?"};

	static List<string> jiminListNine = new List<string>{"thats right!", "....no " + username + " >.>", "you know", "i forgot", "who's your favorite member of bts?"};

	static List<string> jiminListTen = new List<string>{"its a secret~", "you know chimchim?"};

	static List<string> jiminListEleven = new List<string>{"oh ok then haha", "ohhh yeah you have good taste " + username, "oh no", "ugh ok i have to go", "practice time TT"};

	static List<string> jiminListTwelve = new List<string>{"awww okay", "don't leave :("};

	static List<string> jiminListThirteen = new List<string>{"yea", "im sorryy ;;;", "talk to u later"};

	static List<string> jiminListFourteen = new List<string>{"k byee", "bye"};

	static List<string> jiminListFifteen = new List<string>{"bye!", "bye! "};

	static List<List<string>> jiminConvo = new List<List<string>> { jiminListOne, jiminListTwo, jiminListThree, jiminListFour, 
		jiminListFive, jiminListSix, jiminListSeven, jiminListEight, jiminListNine, jiminListTen, jiminListEleven, jiminListTwelve, 
		jiminListThirteen, jiminListFourteen, jiminListFifteen};
	
	
	//jins convo!
	static List<string> jinListOne = new List<string>{"What does a couch say to another couch at the side of the room?"};
	
	static List<string> jinListTwo = new List<string>{".... do i wanna know", ".....what? >.>"};

	static List<string> jinListThree = new List<string>{"We are sofa apart", "We are sofa apart ",
		"hahhahaha", "my new fav joke", "so funny", "suga didnt laugh", "he looked kinda upset tbh",
		"At least " + username + " thinks its funny", "Right ? :D"};
	
	static List<string> jinListFour = new List<string>{"sofa king funny✧･ﾟ: *", "... sure"};

	static List<string> jinListFive = new List<string>{"hahhaha that’s a good one ", "yeah it is!", "howre you doing?", 
		"i know it must be difficult to be away from your handsome friend for this long", "u miss me? *-*", 
		"i think we should go out to eat"};

	static List<string> jinListSix = new List<string>{"yea we should!", "haha maybe"};

	static List<string>jinListSeven = new List<string>{"i’ve got so many new jokes to tell u", "i’ve got so many new jokes to tell u ", 
		"no one appreciates my humor the way you do~", "u wanna hear another joke " + username + "?"};

	static List<string> jinListEight = new List<string>{"yes please", "...If i have to"};

	static List<string> jinListNine = new List<string>{"ok get ready", "Youll like it trust me", "what’s orange and sounds like a parrot?", "a carrot", 
		"haha", "only jimin laughed", "he has a great sense of humor xD", "well anyways", "so we're getting together right?" };

	static List<string> jinListTen = new List<string>{"yes i need to hear more *-*", "yup"};

	static List<string> jinListEleven = new List<string>{"yay!", "yay! ", "good cuz theres a lot more!", "and theyre just for u",
		"ill talk to u later then!"};

	static List<string> jinListTwelve = new List<string>{"see ya jin~", "bye"};

	static List<string> jinListThriteen = new List<string>{"bye~~", "bye~~ "};

	static List<List<string>> jinConvo = new List<List<string>> { jinListOne, jinListTwo, jinListThree, jinListFour, jinListFive, jinListSix,
		jinListSeven, jinListEight, jinListNine, jinListTen, jinListEleven, jinListTwelve, jinListThriteen};
	
	
	//junkooks convo!
	static List<string> jungkookListOne = new List<string>{"Yoo are u gonna be on overwatch later?"};
	
	static List<string> jungkookListTwo = new List<string>{"do u need me to carry u", "only if u let me play reaper"};

	static List<string> jungkookListThree = new List<string>{"yea carry me " + username, "hmmm.... deal",
		"v was talking about you yesterday he was like", "\"i didnt know " + username + " was that good at OW\"",
		"\"she was carrying the entire game\"", "lol", "what tier are you now btw?"};

	static List<string> jungkookListFour = new List<string>{"dia baby", "hardstuck BRONZE"};

	static List<string> jungkookListFive = new List<string>{"Dia baby ohhhh yeah ~~", "haha sure", 
		"we're gonna get on rn u wanna play?", "v is begging me to get u on our team"};

	static List<string> jungkookListSix = new List<string>{"i think we'll lose", "u think we'll win?"};

	static List<string> jungkookListSeven = new List<string>{"dont worry ill carry ;)", "dont worry ill carry ;) ", "jkjk", 
		"just play widow and we'll win", username + " widow = OP", "v's probably gonna play dva"};

	static List<string> jungkookListEight = new List<string>{"dva one trick?", "yea probably"};

	static List<string> jungkookListNine = new List<string>{"?" + username + " widow one trick?", " yea haha", "so u gonna play?", "for real dont worry ill carry"};

	static List<string> jungkookListTen = new List<string>{"ok jungkook", "jeon \"i throw every game\" jungkook"};

	static List<string> jungkookListEleven = new List<string>{"is that a yes~~", "ouch " + username + " so toxic ", "we're getting on ill send u invite !", "get on!!"};

	static List<string> jungkookListTwelve = new List<string>{"ok fine", "lol ok see u there"};

	static List<string> jungkookListThirteen = new List<string>{"see u there", "see u there "};

	static List<List<string>> jungkookConvo = new List<List<string>> { jungkookListOne, jungkookListTwo, jungkookListThree, jungkookListFour,
							jungkookListFive, jungkookListSix, jungkookListSeven, jungkookListEight, jungkookListNine, jungkookListTen, jungkookListEleven, 
							jungkookListTwelve, jungkookListThirteen};
	
	
	//namjoons convo!
	static List<string> namjoonListOne = new List<string>{"whats poppin girl"};

	static List<string> namjoonListTwo = new List<string>{"im studying rn ;-;", "i just took the best nap ever lol"};

	static List<string> namjoonListThree = new List<string>{"yeahhh " + username + " you goo", "didnt you say have to study? >.>", "im working on some music",
		"But its kinda different from the usual", "so I am a bit worried tbh", "Jungkook really likes it tho"};

	static List<string> namjoonListFour = new List<string>{"I bet its going to be awesome!", "What are you working on?"};

	static List<string> namjoonListFive = new List<string>{"yeaah maybe, who knows really", "ts kinda embaressing lol I dont wanna tell you ~", "Do u wanna hang out tonight?"};

	static List<string> namjoonListSix = new List<string>{"I can't, I have to do my homework ._.", "Dim the lights down girrlll, dim the lights"};

	static List<string> namjoonListSeven = new List<string>{"thats a good idea a boring one tho haha", "why u bringing out my shameful past like that girl? :(", "I have to practice anyway. This choreo is killin me"};

	static List<string> namjoonListEight = new List<string>{"DANCE MONSTER??", "You can do it Namnjoonie ~ "};

	static List<string> namjoonListNine = new List<string>{"well my dance is no joke these days", "Thanks " + username, "thinking of you while practicing will help!"};

	static List<string> namjoonListTen = new List<string>{"awwwww thats sweet", "I think of you before falling asleep"};

	static List<string> namjoonListEleven = new List<string>{"I am always sweet " + username + " did u only notice today? ;)", "hahaa really? i like that", "Anyway I have to go and practice now", "You should go and study too ~"};

	static List<string> namjoonListTwelve = new List<string>{"Okay Namjoon, talk to you soon", "See ya later aligator"};

	static List<string> namjoonListThirteen = new List<string>{"bye " + username, "lol see ya"};

	static List<List<string>> namjoonConvo = new List<List<string>> {namjoonListOne, namjoonListTwo, namjoonListThree, namjoonListFour,
		namjoonListFive, namjoonListSix, namjoonListSeven, namjoonListEight, namjoonListNine, namjoonListTen, namjoonListEleven,
		namjoonListTwelve, namjoonListThirteen};
	
	
	//taehyungs convo!
	static List<string> vListOne = new List<string>{"Yooooooo " + username};
	
	static List<string> vListTwo = new List<string>{"whats gucci", "hi tae"};

	static List<string> vListThree = new List<string>{"nothing much", "hihi~", "u miss me?"};

	static List<string> vListFour = new List<string>{"what? lol", "yea i miss you"};

	static List<string> vListFive = new List<string>{"hahaa well its been a while", "hahaa well it has been a while ",
		"you're coming to the festival this weekend right?"};

	static List<string> vListSix = new List<string>{"yea!", "i'm not sure"};

	static List<string> vListSeven = new List<string>{"yay!", "well", "jimin told me that you were coming", 
		"how come you never told me?", "you know i miss you most of course~"};

	static List<string> vListEight = new List<string>{"sorry :(", "you miss me?"};

	static List<string> vListNine = new List<string>{"well i guess i can forive you this once!", "yea of course i do", 
		"honestly", "when i heard that namjoon helps you study", "i got kinda jealous haha"};

	static List<string> vListTen = new List<string>{"jealous?", "yeah he's a good tutor!"};

	static List<string> vListEleven = new List<string>{"yeah since he gets to see you and i dont", "lol yeah i bet he is ;;", 
		"well even if you come to the festival this weekend", "you wanna get japchae with me??", "im sososo hungry TT"};

	static List<string> vListTwelve = new List<string>{"yeah sounds good!", "maybe another time..."};

	static List<string> vListThirteen = new List<string>{"yayayay", "awwwww :(", "ok ill see you later~~"};

	static List<string> vListFourteen = new List<string>{"baii V ^^", "see ya"};

	static List<string> vListFifteen = new List<string>{"bye " + username, "Bye " + username};

	static List<List<string>> taehyungConvo = new List<List<string>> { vListOne, vListTwo, vListThree, vListFour, vListFive, 
		vListSix, vListSeven, vListEight, vListNine, vListTen, vListEleven, vListTwelve, vListThirteen, vListFourteen, vListFifteen};
	
	
	//suga
	static List<string> yoongiListOne = new List<string>{"have you eaten?"};

	static List<string> yoongiListTwo = new List<string>{"yes yoongi~", "gimme some suga ( ͡°⁄ ⁄ ͜⁄ ⁄ʖ⁄ ⁄ ͡°)"};

	static List<string> yoongiListThree = new List<string>{"good", "lol you're weird", "Did you have school today?", "Namjoon told me he’s been helping you study lately"};

	static List<string> yoongiListFour = new List<string>{"yea he helps me study", "school is hard ;-;"};

	static List<string> yoongiListFive = new List<string>{"Where do you guys study?", "study hard " + username, "where do you guys study?", "if its the studio then you should stop by", "usually im just working but I wanna see you"};

	static List<string> yoongiListSix = new List<string>{"yeah i wanna see you too", "alright"};

	static List<string> yoongiListSeven = new List<string>{"good", "ok good", "at least we’re seeing you this weekend", "at the festival", "you miss us?"};

	static List<string> yoongiListEight = new List<string>{"i miss youuu", "i do"};

	static List<string> yoongiListNine = new List<string>{"hahaa youre making me kinda shy", "haha of course", "did i ever tell you", "that youre really cute?"};

	static List<string> yoongiListTen = new List<string>{"....>///<", "not as cute as you"};

	static List<string> yoongiListEleven = new List<string>{"lol dont get shy", "whoa really " + username + "? haha", "well i have to finish writing this song so TT", "ill talk to u later"};

	static List<string> yoongiListTwelve = new List<string>{"byeee", "k see ya"};

	static List<List<string>> yoongiConvo = new List<List<string>> {yoongiListOne, yoongiListTwo, yoongiListThree, yoongiListFour,
		yoongiListFive, yoongiListSix, yoongiListSeven, yoongiListEight, yoongiListNine, yoongiListTen, yoongiListEleven, yoongiListTwelve};
	
	
	/// <summary>
	/// Intro script. Its opener uses the bias token, so with a saved bias of "Jimin" the preview
	/// reads "i think jimin likes you lol" (27 characters, just under the 28-character cut).
	/// </summary>
	static List<string> blyListOne = new List<string>{"i think " + bias + " likes you lol"};
	
	static List<string> blyListTwo = new List<string>{"what why do you think that?", "he does?"};
	
	static List<string> blyListThree = new List<string>{"It's true he's always talking about you", "It's true he's always talking about you ",
		"He's always like \"" + username + "'s so pretty\"", "\"I miss her\"", "\"I wonder when she'll come to our show\"", 
		"You know don't you? its so obvious", "everyone in bangtan knows hahaa", "do u like him too " + username, 
		"it's okay your secret is safe with me"
	};
	
	static List<string> blyListFour = new List<string>{"I don't trust you ¬_¬", "....honestly"};
	
	static List<string> blyListFive = new List<string>{bias + " would be so happy",bias + " would be so happy ", "ok im telling him", "BYE"};
	
	static List<string> blyListSix = new List<string>{"WAIT", ""};
	
	static List<string> blyListSeven = new List<string>{"okok i wont say anything", "okok i wont say anything ", "but i gotta go practice"};
	
	static List<string> blyListEight = new List<string>{"haha oh ok", "keep my secret safe!"};
	
	static List<string> blyListNine = new List<string>{"talk to you later!", "talk to you later! "};
	
	static List<List<string>> biasLikeYou = new List<List<string>> {blyListOne, blyListTwo, blyListThree, blyListFour,
		blyListFive, blyListSix, blyListSeven, blyListEight, blyListNine};
	
	/// <summary>
	/// Every key that can reach serializeData.conversations must be here, because SetPanels and
	/// MessageClick index this dictionary directly and throw on a missing key. That includes the
	/// saved bias, which MessageDisplay queues as a key.
	/// </summary>
	public static Dictionary<string, List<List<string>>> conversations = new Dictionary<string, List<List<string>>>
	{
		{"Hoseok", hoseokConvo},
		{"Jimin", jiminConvo},
		{"Jin", jinConvo},
		{"Jungkook", jungkookConvo},
		{"Namjoon", namjoonConvo},
		{"Taehyung", taehyungConvo},
		{"Yoongi", yoongiConvo},
		{"introConvo", biasLikeYou}
	};
	
	/// <summary>
	/// Set by MessageClick just before the Message scene loads. Static fields outlive the scene
	/// change, so these values stay available after it.
	/// </summary>
	public static List<List<string>> currentConvo = new List<List<string>>();
	
	public static string  currentMember;

	//Sounds
	public AudioSource newMSG;

	//PanelSetUp
	public GameObject  noNewMessages;
	public Text timePeriodEnded;

	/// <summary>
	/// Builds the row lookup and, once intro messages have been shown, catches up on conversations
	/// released while the app was closed, then starts polling. WaitMessage calls this again after
	/// the intro, so it has to tolerate a second run: it re-hides every row and rebuilds
	/// panelValues from scratch before SetPanels refills them. When introMessagesShown is false,
	/// only the hiding and the lookup building happen.
	/// </summary>
	public void Start(){
	
		//Scroll view set-up
		noNewMessages.SetActive(false);
		panelOne.SetActive(false);
		panelTwo.SetActive(false);
		panelThree.SetActive(false);
		panelFour.SetActive(false);
		panelFive.SetActive(false);
		panelSix.SetActive(false);
		panelSeven.SetActive(false);

		// Component order matters: SetPanels and MessageClick cast index 0 to Image and indices 1
		// and 2 to Text.
		List<object> panelOneComponents = new List<object>();
		panelOneComponents.Add(panelOnePhoto);
		panelOneComponents.Add(panelOneMember);
		panelOneComponents.Add(panelOneDemo);
		
		List<object> panelTwoComponents = new List<object>();
		panelTwoComponents.Add(panelTwoPhoto);
		panelTwoComponents.Add(panelTwoMember);
		panelTwoComponents.Add(panelTwoDemo);
		
		List<object> panelThreeComponents = new List<object>();
		panelThreeComponents.Add(panelThreePhoto);
		panelThreeComponents.Add(panelThreeMember);
		panelThreeComponents.Add(panelThreeDemo);
		
		List<object> panelFourComponents = new List<object>();
		panelFourComponents.Add(panelFourPhoto);
		panelFourComponents.Add(panelFourMember);
		panelFourComponents.Add(panelFourDemo);	
		
		List<object> panelFiveComponents = new List<object>();
		panelFiveComponents.Add(panelFivePhoto);
		panelFiveComponents.Add(panelFiveMember);
		panelFiveComponents.Add(panelFiveDemo);
		
		List<object> panelSixComponents = new List<object>();
		panelSixComponents.Add(panelSixPhoto);
		panelSixComponents.Add(panelSixMember);
		panelSixComponents.Add(panelSixDemo);
		
		List<object> panelSevenComponents = new List<object>();
		panelSevenComponents.Add(panelSevenPhoto);
		panelSevenComponents.Add(panelSevenMember);
		panelSevenComponents.Add(panelSevenDemo);

		// The Keys and Values of a Dictionary enumerate in the same order. That is what lets
		// SetPanels pair the i-th component list with the i-th row object.
		panelValues = new Dictionary<GameObject, List<object>>{
			{panelOne, panelOneComponents},
			{panelTwo, panelTwoComponents},
			{panelThree, panelThreeComponents},
			{panelFour, panelFourComponents},
			{panelFive, panelFiveComponents},
			{panelSix, panelSixComponents},
			{panelSeven, panelSevenComponents}
		};

		// One reading of the clock is used for every comparison below.
		DateTime now = DateTime.Now;

		//introMessages shown
		if (serializeData.introMessagesShown){

			//after a day
			if((now - serializeData.appInstallTime).TotalDays >=1)
			{
				// A full day or more since install releases every remaining member at once,
				// regardless of messageTimes, appending each after the existing keys. For example,
				// 30 hours after install with nothing used yet, all pending keys enter the inbox
				// in convos order.
				foreach (string convo in serializeData.convos){
					if (!serializeData.usedConversations.Contains(convo))
					{
						serializeData.usedConversations.Add(convo);
						serializeData.conversations.Add(convo);
					}
				}

			}
			else{
				// i counts only the times already reached, so convos[i] matches the time at the
				// same position only while messageTimes is in ascending order, because then the
				// reached times form a prefix. Each due key goes to the front, so the latest
				// release ends up first.
				int i = 0;
				foreach(DateTime time in serializeData.messageTimes){

					if(now >= time){
						if(!serializeData.usedConversations.Contains(serializeData.convos[i]))
						{
							serializeData.usedConversations.Add(serializeData.convos[i]);
							serializeData.conversations.Insert(0,serializeData.convos[i]);
						}
						i++;
					}
				}
			}
			// An empty inbox shows a note. messageTimes[5] is read here, so at least six times are
			// expected, and once the sixth time has passed the note says the schedule is over.
			if (serializeData.conversations.Count == 0){
				if (now > serializeData.messageTimes[5])
				{	
					timePeriodEnded.text = "☆ No more scheduled conversations!~ If you'd like to replay the game, you may reset under settings ^^ ☆";
				}
				else{
					timePeriodEnded.text = "*BTS will text you soon! Or, you can message/call them now through contacts!";
				}
				
				noNewMessages.SetActive(true);
				
			}
			
		// Persists any keys released above before the rows are drawn.
		serializeData.Save();
		SetPanels();
		// Polls CheckForMessages every three seconds, starting at once. It is registered only
		// inside this introMessagesShown branch, so there is no polling before the intro has run.
		InvokeRepeating("CheckForMessages", 0, 3.0f);
		}
	}

	/// <summary>
	/// Repeats Start's release loop while the screen is open. For each newly released key it also
	/// plays newMSG, vibrates and saves at once. The same ascending-order rule for messageTimes
	/// applies to the index i.
	/// </summary>
	void CheckForMessages(){
		
		DateTime now = DateTime.Now;
		int i = 0;

		//for each time, see if now/current time is greater
		foreach(DateTime time in serializeData.messageTimes){
			if(now >= time){
				if(!serializeData.usedConversations.Contains(serializeData.convos[i]))
				{
					//save to used list
					serializeData.usedConversations.Add(serializeData.convos[i]);

					serializeData.conversations.Insert(0,serializeData.convos[i]);
					newMSG.Play();
					Handheld.Vibrate();
					serializeData.Save();
				}
				i++;
			}
		// This call sits inside the loop, so on every poll the rows are refreshed once per entry
		// in messageTimes, whether or not anything was released.
		SetPanels();
		}
		
		// Only hides the empty-inbox note; Start is what shows it.
		if (serializeData.conversations.Count != 0){
			noNewMessages.SetActive(false);
		}
	}
	
	/// <summary>
	/// Fills rows from the front of serializeData.conversations, at most min(inbox size, 7) of
	/// them. Rows beyond the inbox size keep their previous state, which after Start is hidden.
	/// Each filled row gets its key and displayed member stored in panelValues, plus a photo, a
	/// name-and-count label and a trimmed preview of the opener with the tokens replaced.
	/// </summary>
	void SetPanels(){
		
		for(int i = 0;i < serializeData.conversations.Count && i < panelValues.Count; i++){
			List<object> panel = panelValues.Values.ElementAt(i);
			
			string convoKey = serializeData.conversations[i];
			List<List<string>> convo = conversations[convoKey];
			string tempMember;
			
			//if introconvo
			if (convoKey == "introConvo"){
				// The intro script is shown as sent by someone other than the bias: Namjoon
				// normally, or Taehyung when the bias is Namjoon. For any other key the key itself
				// is the member, so it must also exist in profilePhotos and memberNames.
				if (serializeData.bias != "Namjoon"){
					tempMember = "Namjoon";
				}else{
					tempMember = "Taehyung";
				}
			}
			else{
				tempMember = convoKey;
			}
			
			// A row filled earlier already holds 5 entries, so its old key and member are swapped
			// out. A fresh list from Start has 3 entries and just gets them appended. Either way
			// the key ends up at index 3 and the member at index 4.
			if(panel.Count == 5){
				// List.Remove deletes the first equal item, not the item at that index. Only the
				// two strings can match. When key and member are the same name, the first call
				// removes index 3 and the second removes the copy left at 3, so both still go.
				panel.Remove(panel[4]);
				panel.Remove(panel[3]);
				panel.Add(convoKey);
				panel.Add(tempMember);
			}else{//if first time opening app
				
				panel.Add(convoKey);
				panel.Add(tempMember);
			}
			
			//set first part of panel to be demo photo
			var photo = (Image)panel[0];
			// The sprite is loaded from Resources using the member's profilePhotos value followed
			// by "Circle".
			photo.sprite = Resources.Load<Sprite>(serializeData.profilePhotos[tempMember] + "Circle");
			
			
			//demo member
			var demoMem = (Text)panel[1];
			// The label is memberNames[member] followed by the opener's line count in parentheses.
			demoMem.text = serializeData.memberNames[tempMember] + " (" + convo[0].Count +")";
			
			
			//demo text
			string demoText = convo[0][convo[0].Count - 1];	
			var demoTextPanel = (Text)panel[2];
			
			// Replace is case-sensitive and swaps every occurrence of each token.
			demoText = demoText.Replace(username, serializeData.userName.ToLower());
			demoText = demoText.Replace(bias, serializeData.bias.ToLower());
			

			//only show 3 lines of message
			if (demoText.Length >= 28){ 
				// Text of 28 or more characters is cut to its first 28 plus "...", giving 31
				// characters at most. For example, with a bias of Taehyung the 30-character intro
				// opener becomes "i think taehyung likes you l...".
				demoText = demoText.Substring(0,28) + "...";}


			demoTextPanel.text = demoText;
			
			
			//unhide panel
			var panelVarKey = panelValues.Keys.ElementAt(i);
			
			// During MessageDisplay this flag is still false, so rows are filled but stay hidden
			// until WaitMessage shows them.
			if (serializeData.introMessagesShown){
				panelVarKey.SetActive(true);
			}
			
		}
		
		// The heading counts every queued key, including any beyond the seven rows.
		if (serializeData.introMessagesShown){
			numberOfMessages.text = "Messages (" + serializeData.conversations.Count + ")";
		}
	}
	
	
	//Starts Message Display
	public void MessageDisplay(){


		// First-run setup: queues the bias's conversation and the intro, fixes the order in which
		// the other members are released, schedules six notifications and hands off to WaitMessage
		// for the staged reveal. firstMessage is a copy of convos used only for the notification
		// text.
		List<string> firstMessage= new List<string>();
		

		//adds in BOAT conversation
		serializeData.conversations.Add(serializeData.bias);
		// The bias key is added before introConvo, so the inbox starts as [bias, introConvo];
		// WaitMessage later moves the intro to the front.
		serializeData.conversations.Add("introConvo");

		// Release order for the other members. The bias is removed because its conversation is
		// already queued, so with a bias of Jimin this leaves Jungkook, Taehyung, Yoongi, Hoseok,
		// Jin and Namjoon.
		serializeData.convos = new List<string>{"Jungkook", "Jimin", "Taehyung", "Yoongi", "Hoseok", "Jin", "Namjoon"};

		serializeData.convos.Remove(serializeData.bias);

		foreach(string convo in serializeData.convos){
			firstMessage.Add(convo);
		}


		// Six notifications, at 15 and 90 minutes and at 3, 4, 5 and 6 hours, name firstMessage[0]
		// through [5]. This needs at least six names, and if the bias is not one of the seven,
		// convos keeps all seven and the last name gets no notification.
		NotificationManager.SendWithAppIcon(TimeSpan.FromMinutes(15), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[0] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);
		NotificationManager.SendWithAppIcon(TimeSpan.FromMinutes(90), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[1] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);
		NotificationManager.SendWithAppIcon(TimeSpan.FromHours(3), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[2] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);
		NotificationManager.SendWithAppIcon(TimeSpan.FromHours(4), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[3] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);
		NotificationManager.SendWithAppIcon(TimeSpan.FromHours(5), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[4] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);
		NotificationManager.SendWithAppIcon(TimeSpan.FromHours(6), "☆BTS Messenger☆", 
		                                          "NEW message from " + firstMessage[5] + "! ♥", 
		                                          Color.black, NotificationIcon.Message);


		
		// Runs while introMessagesShown is still false, so row contents are set without showing
		// any row or touching the heading.
		SetPanels();
		serializeData.introMessagesShown = true;
		serializeData.Save();
		// The flag is saved as true before the reveal starts, so a restart during it takes the
		// normal Start path.
		StartCoroutine(WaitMessage(1));
	}
	
	 /// <summary>
	 /// Staged reveal after MessageDisplay. After wait seconds the first row and a count of one
	 /// appear; three seconds later the second row appears, and then Start reruns to rebuild the
	 /// rows and begin polling.
	 /// </summary>
	 IEnumerator WaitMessage(int wait)
	{
		yield return new WaitForSeconds(wait);
		newMSG.Play();
		Handheld.Vibrate();
		panelOne.SetActive(true);
		numberOfMessages.text = "Messages (1)";
		// Remove followed by Insert moves introConvo from second to first in the saved list. The
		// rows are not redrawn until the SetPanels call after the next pause, and the new order is
		// saved by the Start call at the end.
		serializeData.conversations.Remove("introConvo");
		serializeData.conversations.Insert(0, "introConvo");

		yield return new WaitForSeconds(3);
		newMSG.Play();
		Handheld.Vibrate();
		panelTwo.SetActive(true);
		SetPanels();

		// Running Start again resets panelValues and all rows. Because introMessagesShown is now
		// true, it then releases due keys, redraws the rows and registers the three-second
		// polling.
		Start();
	}
	
	/// <summary>
	/// Handler for a row's button. The selected object's name is looked up with GameObject.Find,
	/// and that object must be one of the row keys in panelValues and already filled by SetPanels;
	/// otherwise the dictionary lookup or the index 4 read throws.
	/// </summary>
	public void MessageClick(){
		//get button index
		GameObject buttonObj = GameObject.Find(EventSystem.current.currentSelectedGameObject.name);
		//panel
		var panel = panelValues[buttonObj];
		
		//convert list vals into disc vals
		MessageManager.currentMember = (string)panel[4];
		// Index 4 holds the displayed member and index 3 the conversation key, as SetPanels stored
		// them.
		string convoKey = (string)panel[3];
		MessageManager.currentConvo = conversations[convoKey];
		
		//Since the conversation has been seen, it shouldnt come back to the top row when a new convo has been sent
		serializeData.conversations.Remove(convoKey);
		
		//removing junk from panel
		panel.Remove(panel[4]);
		// The row drops back to its 3 UI entries, so the next SetPanels appends fresh values
		// instead of replacing them.
		panel.Remove(panel[3]);
		// Save runs before the scene change so the shortened inbox persists.
		serializeData.Save();
		//change scene
		Application.LoadLevel("Message");
		
	}

}
