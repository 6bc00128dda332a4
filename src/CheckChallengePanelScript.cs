/*
 * Draws one entry of the challenge list or, when IsCurrentChallengeBox is set, the box that
 * highlights the player's next challenge. Ordinary boxes read ChallengeCompletedList at
 * ChallengeIndex in Start and again in OnEnable, then show either the title, description and tick
 * or a dimmed "N. ???" placeholder. The current box has no index of its own: it asks TheBrain for
 * the current challenge number, copies the localized strings from that entry of
 * IndividualChallengeScriptList, and shows its reward coins. Those strings come through the
 * ChangeLanguageScript references each ordinary box caches in Awake, so the current box depends on
 * the listed boxes having run Awake first.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;



namespace TelraVan {
    public class CheckChallengePanelScript : MonoBehaviour {

    /// <summary>
    /// When true, the box follows TheBrain's current challenge instead of ChallengeIndex, and it
    /// skips the Awake lookup that only list entries need.
    /// </summary>
    public bool IsCurrentChallengeBox = false; // versus other challenge boxes in list
    /// <summary>
    /// Zero-based. It is used to look up completion and reward, and plus one it becomes the number
    /// shown on a locked box.
    /// </summary>
    public int ChallengeIndex; // Position in ChallengesList

    public TextMeshProUGUI ChalTitle; //Text called ChalTitle on challenge box
    public TextMeshProUGUI ChalDesc; //Text called ChalDesc
    public TextMeshProUGUI ChalLockedTitle; //Text called ChalLockedTitle
    /// <summary>
    /// In the current box, this and ChalLockedTitle are shown in place of the title and description
    /// once the last challenge is completed.
    /// </summary>
    public TextMeshProUGUI ChalLockedDesc; //Text shown as the description of a locked challenge
    public GameObject ChalTick; // tick sign
    public GameObject CurrentChalGO; //"CURRENT CHALLENGE" image
    /// <summary>
    /// Its alpha marks state: 1.0 when completed and 0.6 while locked, with its RGB kept as set.
    /// </summary>
    public Image ChalOLImage; //image referred to as ChalOLImage on challenge box
    /// <summary>
    /// The five coin images show the reward as a count. The first N are active for a reward of N,
    /// white when earned or current and black while locked.
    /// </summary>
    public Image Coin1Image;
    public Image Coin2Image;
    public Image Coin3Image;
    public Image Coin4Image;
    public Image Coin5Image;

    /// <summary>
    /// Filled in Awake for list boxes. The current box reads these from the list entries, not from
    /// its own fields.
    /// </summary>
    public ChangeLanguageScript ChangeTitleLang;
    public ChangeLanguageScript ChangeDescLang;

    /// <summary>
    /// Its IsOff bool is set true once the last challenge is done and false otherwise.
    /// </summary>
    public Animator CurrentChallengeAnim;

    /// <summary>
    /// Used only by the current box and indexed by CurrentChallengeNumber, so it must hold a box
    /// for every index that call can return.
    /// </summary>
    public List<CheckChallengePanelScript> IndividualChallengeScriptList = new List<CheckChallengePanelScript>();
    void Awake() {
        if( !IsCurrentChallengeBox ) {
            ChangeTitleLang = ChalTitle.gameObject.GetComponent<ChangeLanguageScript>();
            ChangeDescLang = ChalDesc.gameObject.GetComponent<ChangeLanguageScript>();
        }
    }

    /// <summary>
    /// Start and OnEnable run the same refresh. OnEnable repeats it each time the panel is shown,
    /// so the boxes follow save data that changed while hidden.
    /// </summary>
    void Start()
    {
        if( !IsCurrentChallengeBox ) {
            if( TheBrain.control._dataToSave.ChallengeCompletedList[ChallengeIndex] == true) { //if this challenge has been completed...
            	SetChalComplete();
            } else {
                SetChalUnknown();
            }
        } else {
            SetCurrentChallenge();
        }
    }
    void OnEnable() {
        if( !IsCurrentChallengeBox ) {
            //reset visibility of boxes from save file
            if( TheBrain.control._dataToSave.ChallengeCompletedList[ChallengeIndex] == true) { //if this challenge has been completed...
            	SetChalComplete();
            } else {
                SetChalUnknown();
            }
        } else {
            SetCurrentChallenge();
        }
    }

    // SET UP CHALLENGE BOX
    void SetCurrentChallenge() {
        // Only the last entry of the completion list is checked: once it is true the box switches
        // to the finished state, whatever earlier entries hold. For example, with 10 challenges
        // this reads index 9.
        if(TheBrain.control._dataToSave.ChallengeCompletedList[(TheBrain.control._dataToSave.ChallengeCompletedList.Count - 1)] == true) {
            //show final checkmark and final message
            ChalTitle.gameObject.SetActive(false);
            ChalDesc.gameObject.SetActive(false);
            ChalLockedTitle.gameObject.SetActive(true);
            ChalLockedDesc.gameObject.SetActive(true);
            ChalTick.SetActive(true); 
            Coin1Image.gameObject.SetActive(false);
            Coin2Image.gameObject.SetActive(false);
            Coin3Image.gameObject.SetActive(false);
            Coin4Image.gameObject.SetActive(false);
            Coin5Image.gameObject.SetActive(false);
            // Coin colours are left unchanged here because the coins themselves are hidden in the
            // finished state.
            CurrentChalGO.SetActive(false);
            CurrentChallengeAnim.SetBool("IsOff", true);
        } else {
            CurrentChallengeAnim.SetBool("IsOff", false);
            // x indexes both the box list and the reward list, so both must have an entry at x.
            int x = TheBrain.control.CurrentChallengeNumber();
            // The text is copied in the current language at the moment of the call. A later
            // language change reaches this box only on its next refresh.
            ChalTitle.text = IndividualChallengeScriptList[(x)].ChangeTitleLang.GetCurrentLangString();
            ChalDesc.text = IndividualChallengeScriptList[(x)].ChangeDescLang.GetCurrentLangString();
            ChalTitle.gameObject.SetActive(true);
            ChalDesc.gameObject.SetActive(true);
            ChalLockedTitle.gameObject.SetActive(false);
            ChalLockedDesc.gameObject.SetActive(false);
            ChalTick.SetActive(false);
            CurrentChalGO.SetActive(true);
            // Set to white before SetCoins so the active coins show as earned, not black as on a
            // locked box.
            Coin1Image.color = Color.white;
            Coin2Image.color = Color.white;
            Coin3Image.color = Color.white;
            Coin4Image.color = Color.white;
            Coin5Image.color = Color.white;
            // The reward is passed explicitly because this box's own ChallengeIndex does not name
            // the challenge it shows.
            SetCoins(TheBrain.control.ChallengeRewardsList[(x)]);
        }
    }

    void SetChalComplete() {
        ChalTick.SetActive(true); 
        Coin1Image.color = Color.white;
        Coin2Image.color = Color.white;
        Coin3Image.color = Color.white;
        Coin4Image.color = Color.white;
        Coin5Image.color = Color.white;
        // Builds a new Color from the current RGB so that only the alpha changes, to fully opaque.
        ChalOLImage.color = new Color(ChalOLImage.color.r, ChalOLImage.color.g, ChalOLImage.color.b, 1.0f );
        ChalTitle.gameObject.SetActive(true);
        ChalDesc.gameObject.SetActive(true);
        ChalLockedTitle.gameObject.SetActive(false);
        ChalLockedDesc.gameObject.SetActive(false);
        // Coins for a completed challenge use this box's own reward entry.
        SetCoins();
    }

    void SetChalUnknown() {
        ChalTick.SetActive(false);
        Coin1Image.color = Color.black;
        Coin2Image.color = Color.black;
        Coin3Image.color = Color.black;
        Coin4Image.color = Color.black;
        Coin5Image.color = Color.black;
        // Keeps the RGB with alpha 0.6, dimming the outline of a challenge not yet completed.
        ChalOLImage.color = new Color(ChalOLImage.color.r, ChalOLImage.color.g, ChalOLImage.color.b, 0.6f );
        ChalTitle.gameObject.SetActive(false);
        ChalDesc.gameObject.SetActive(false);
        // Example: ChallengeIndex 4 gives "5. ???".
        ChalLockedTitle.text = ( ChallengeIndex + 1 ).ToString() + ". ???";
        ChalLockedTitle.gameObject.SetActive(true);
        ChalLockedDesc.gameObject.SetActive(true);
        // The reward count is still shown, but with the coins blackened above.
        SetCoins();

    }

    /// <summary>
    /// Shows the first N of the five coins, where N is the reward stored at ChallengeIndex in
    /// TheBrain's reward list. Example: a reward of 3 activates Coin1 to Coin3 and hides Coin4 and
    /// Coin5.
    /// </summary>
    void SetCoins() {
        switch( TheBrain.control.ChallengeRewardsList[ChallengeIndex] ) {
            case 0 : {
                Coin1Image.gameObject.SetActive(false);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 1 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 2 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 3 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 4 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(true);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 5 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(true);
                Coin5Image.gameObject.SetActive(true);
                break;
            }
            // Any reward outside 0 to 5, including negatives, hides every coin, the same as 0.
            default : {
                Coin1Image.gameObject.SetActive(false);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Same mapping as the parameterless overload, but for a reward value supplied by the caller.
    /// </summary>
    void SetCoins(int reward) {
        switch( reward ) {
            case 0 : {
                Coin1Image.gameObject.SetActive(false);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 1 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 2 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 3 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 4 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(true);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
            case 5 : {
                Coin1Image.gameObject.SetActive(true);
                Coin2Image.gameObject.SetActive(true);
                Coin3Image.gameObject.SetActive(true);
                Coin4Image.gameObject.SetActive(true);
                Coin5Image.gameObject.SetActive(true);
                break;
            }
            default : {
                Coin1Image.gameObject.SetActive(false);
                Coin2Image.gameObject.SetActive(false);
                Coin3Image.gameObject.SetActive(false);
                Coin4Image.gameObject.SetActive(false);
                Coin5Image.gameObject.SetActive(false);
                break;
            }
        }
    }

}
}
