/*
 * Drives the home scene of a phone-style messaging game: it loads saved state, hides every panel,
 * then either opens the message screen for a returning player or starts the first-run name and
 * pick flow. Navigation swaps a single visible panel kept in currentScreen. The shop and the
 * notification schedule both pair serializeData.messageTimes with serializeData.convos by index,
 * keeping only future, unused entries. Spending three hearts unlocks the first such entry and
 * rebuilds the notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Assets.SimpleAndroidNotifications;

public class HomeManager : MonoBehaviour {
    
    /// <summary>
    /// Start assigns this only for a returning player; otherwise it keeps its Inspector value until
    /// BiasClick sets it, and every Click handler hides it first.
    /// </summary>
    public GameObject currentScreen;

    public Text userNameInput;
    public Text nameHearts;
    public Text nextMember;
    public Text waitTime;

    public GameObject setRingtone;
    public GameObject infoScreen;
    public GameObject ringtoneScreen;
    public GameObject darkMsg;
    public GameObject msgScreen;
    public GameObject contactScreen;
    public GameObject darkContacts;
    public GameObject selectBias;
    public GameObject enterName;
    public GameObject resetGame;
    public GameObject shopScreen;
    public GameObject notEnoughHearts;
    public Text notEnoughHeartsText;

    /// <summary>
    /// Parallel lists filled by GetTimesAndOrder: index k of each describes the same pending
    /// conversation, kept in messageTimes order, and index 0 is what the shop shows and unlocks.
    /// </summary>
    public List<DateTime> newTimes = new List<DateTime>();
    public List<string> memberOrder = new List<string>();

    public AudioSource newMSG;
    public MessageManager messageManager;
    public DisplayAd showAd;
    public SerializeData serializeData;
    public AudioSource bgMusic;

    void Start() {
        // Load must run first, because every branch below reads serializeData.
        serializeData.Load();
        shopScreen.SetActive(false);
        resetGame.SetActive(false);
        setRingtone.SetActive(false);
        contactScreen.SetActive(false);
        infoScreen.SetActive(false);
        ringtoneScreen.SetActive(false);
        msgScreen.SetActive(false);
        darkContacts.SetActive(false);

        // popUpsShown is set only in BiasClick, so it marks a finished first-run setup; until then
        // each start sets playAds back to true.
        if (serializeData.popUpsShown == true) {
            darkMsg.SetActive(false);
            currentScreen = msgScreen;
            msgScreen.SetActive(true);
        } else {
            serializeData.playAds = true;
            Debug.Log(serializeData.playAds);
            selectBias.SetActive(false);
            SetMemberNames();
        }
        // ContactsManager.nameEdited is a static flag; clearing it here means one rename causes
        // one rebuild, and the rebuilt notifications then use the new display names.
        if (ContactsManager.nameEdited == true) {
            ContactsManager.nameEdited = false;
            GetTimesAndOrder();
            RescheduleNotifications();
        }
    }

    public void ButtonClick() {
    }

    public void SetMemberNames() {
        // Defaults are filled only when a dictionary is empty, so saved renames and photos
        // survive; ResetGameYes empties both so the next start refills them.
        if (serializeData.memberNames.Count == 0) {
            serializeData.memberNames = new Dictionary<string, string>() {
                {"Hoseok","Hoseok" },
                {"Jin", "Jin" },
                {"Jimin", "Jimin" },
                {"Jungkook", "Jungkook" },
                {"Namjoon", "Namjoon" },
                {"Taehyung", "Taehyung" },
                {"Yoongi", "Yoongi" }
            };
        }

        if (serializeData.profilePhotos.Count == 0) {
            serializeData.profilePhotos = new Dictionary<string, string>() {
                {"Hoseok","Hoseok1" },
                {"Jin", "Jin1" },
                {"Jimin", "Jimin1" },
                {"Jungkook", "Jungkook1" },
                {"Namjoon", "Namjoon1" },
                {"Taehyung", "Taehyung1" },
                {"Yoongi", "Yoongi1" }
            };
        }
    }

    public void MessagesClick() {
        currentScreen.SetActive(false);
        currentScreen = msgScreen;
        currentScreen.SetActive(true);
    }

    public void ContatctsClick() {
        currentScreen.SetActive(false);
        currentScreen = contactScreen;
        currentScreen.SetActive(true);
    }

    public void SettingsClick() {
        currentScreen.SetActive(false);
        currentScreen = infoScreen;
        currentScreen.SetActive(true);
    }

    public void RingtoneClick() {
        bgMusic.Stop();
        ringtoneScreen.SetActive(true);
        setRingtone.SetActive(false);
    }

    public void RingtoneExit() {
        bgMusic.Play();
        if (serializeData.playAds == true) {
            showAd.ShowAd();
        }
        
        ringtoneScreen.SetActive(false);
    }

    public void EnterName() {
        serializeData.userName = userNameInput.text;
        enterName.SetActive(false);
        selectBias.SetActive(true);
    }

    public void BiasClick() {
        // The bias is the name of the clicked button's GameObject, so that name is what gets
        // saved.
        serializeData.bias = EventSystem.current.currentSelectedGameObject.name;
        serializeData.popUpsShown = true;
        serializeData.Save();
        darkMsg.SetActive(false);

        SetIntroScreen();
    }

    private void SetIntroScreen() {
        currentScreen = msgScreen;
        msgScreen.SetActive(true);
        messageManager.MessageDisplay();
    }

    public void ResetGame() {
        resetGame.SetActive(true);
    }

    /// <summary>
    /// hearts and playAds are not touched, so they outlast a reset; reloading Home reruns Start
    /// with popUpsShown false, which restarts the setup flow.
    /// </summary>
    public void ResetGameYes() {
        serializeData.memberNames = new Dictionary<string, string>();
        serializeData.profilePhotos = new Dictionary<string, string>();
        serializeData.conversations.Clear();
        serializeData.usedConversations.Clear();
        serializeData.membersCalled.Clear();
        serializeData.membersMessaged.Clear();
        serializeData.userName = "";
        serializeData.bias = "";
        serializeData.ringtone = "";
        serializeData.phoneCount = 0;
        serializeData.popUpsShown = false;
        serializeData.introMessagesShown = false;
        serializeData.messageTimes.Clear();
        serializeData.convos.Clear();
        NotificationManager.CancelAll();
        serializeData.Save();
        SceneManager.LoadScene("Home");
    }

    public void ResetGameCancel() {
        resetGame.SetActive(false);
    }

    public void OnShopClick() {

        notEnoughHearts.SetActive(false);
        currentScreen.SetActive(false);
        currentScreen = shopScreen;
        shopScreen.SetActive(true);
        nameHearts.text = serializeData.userName + "'s hearts: " + serializeData.hearts;
        // Example: a pending time 90.4 minutes ahead shows "90 min"; one 20 seconds ahead rounds
        // to 0.
        DateTime now = System.DateTime.Now;
        GetTimesAndOrder();
        if (memberOrder.Count == 0) {
            nextMember.text = "☆ No more conversations!";
            waitTime.text = "";
        } else {
            TimeSpan ts = newTimes[0].Subtract(now);
            int delay = (int)Math.Round(ts.TotalMinutes);
            nextMember.text = "☆ Next member: " + memberOrder[0];
            waitTime.text = "☆ Wait until conversation: " + delay + " min";
        }
    }

    private void GetTimesAndOrder() {
        newTimes.Clear();
        memberOrder.Clear();
        DateTime now = System.DateTime.Now;
        int i = 0;
        foreach (DateTime mt in serializeData.messageTimes) {
            if (mt > now) {
                // convos[i] is read at the same position as messageTimes, so convos must be at
                // least as long; past times and already used conversations are skipped.
                if (!(serializeData.usedConversations.Contains(serializeData.convos[i]))) {
                    memberOrder.Add(serializeData.convos[i]);
                    newTimes.Add(mt);
                }
            }
            i++;
        }
    }

    public void OnUnlockClick() {
        // memberOrder reflects the last GetTimesAndOrder call, made when the shop was opened or
        // refreshed.
        if (memberOrder.Count != 0) {
            if (serializeData.hearts >= 3) {
                serializeData.hearts = serializeData.hearts - 3;
                newMSG.Play();
                Handheld.Vibrate();
                // Inserting at index 0 puts the unlocked conversation at the front; adding it to
                // usedConversations removes it from both the shop list and the rebuilt
                // notifications.
                serializeData.conversations.Insert(0, memberOrder[0]);
                serializeData.usedConversations.Add(memberOrder[0]);
                RescheduleNotifications();
                serializeData.Save();
                // Reopening the shop refreshes the heart count and moves to the next pending
                // conversation.
                OnShopClick();
            } else {
                notEnoughHeartsText.text = "♥  not enough hearts :(";
                StartCoroutine(NotEnoughHearts());
            }
        } else {
            notEnoughHeartsText.text = "♥  no more conversations!";
            StartCoroutine(NotEnoughHearts());
        }
    }

    public void RemoveAds() {
        serializeData.playAds = false;
    }

    /// <summary>
    /// Shows the banner for 2.5 seconds and then hides it; the text is set by the caller before
    /// starting it.
    /// </summary>
    IEnumerator NotEnoughHearts() {
        notEnoughHearts.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        notEnoughHearts.SetActive(false);
    }

    private void RescheduleNotifications() {
        // Every scheduled notification is cancelled first, so the loop below leaves exactly one
        // notification per future, unused conversation.
        NotificationManager.CancelAll();
        DateTime now = System.DateTime.Now;
        int i = 0;
        foreach (DateTime mt in serializeData.messageTimes) {
            if (mt > now) {
                if (!(serializeData.usedConversations.Contains(serializeData.convos[i]))) {
                    TimeSpan ts = mt.Subtract(now);
                    int delay = (int)Math.Round(ts.TotalMinutes);
                    // The delay is whole minutes from now, and the sender shown is the current
                    // display name looked up by the conversation key, which must exist in
                    // memberNames.
                    NotificationManager.SendWithAppIcon(TimeSpan.FromMinutes(delay), "☆BTS Messenger☆", "NEW message from " + serializeData.memberNames[serializeData.convos[i]] + "! ♥", Color.black, NotificationIcon.Message);
                }
            }
            i++;
        }
    }
}
