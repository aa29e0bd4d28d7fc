/*
 * Runs the level tutorials by showing and hiding HUD buttons and instruction popups. Awake hides
 * every popup and shows or hides all buttons by whether the tutorial is finished. Start picks the
 * first tutorial step and data object for levels 0 to 3, and the public ManageTutorials moves to
 * later steps. Each step turns on the controls it teaches on top of whatever earlier steps left
 * active.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Start begins only JOYSTICK_TUTORIAL, STOMP_ATTACK_TUTORIAL, SPECISL_ATTACK and JETS; every
    /// other step is reached only through ManageTutorials.
    /// </summary>
    public enum TutorialState
    {
        NONE,
        JOYSTICK_TUTORIAL,
        SIMPLE_ATTACK_TUTORIAL,
        STOMP_ATTACK_TUTORIAL,
        SPECISL_ATTACK,
        TRANSFORM, 
        KILLINGTUTORIAL,
        JETS,
        SWIP
    }

    [Header("Buttons Reference")]
    public GameObject SimpleAttackButton;
    [Header("Buttons Reference")]
    public GameObject TailAttackButton;
    public GameObject SpecialAttackButton;
    public GameObject FireBallAttackButton;
    public GameObject StompAttackButton;
    public GameObject TransformButton;
    public GameObject WalkRunToggle;
    public GameObject JetsButton;

    [Header("Popup Reference")]
    public GameObject JoystickPopup;
    public GameObject SimpleAttackButtonPopup;
    public GameObject StompAttackButtonPopup;
    public GameObject SpellAttack1ButtonPopup;
    public GameObject TransformPopup;
    public GameObject KillingTutorial;
    public GameObject WalkRunTutorial;
    public GameObject JetsPopup;
    public GameObject swipPopup;

    public GameObject NotInRangePopup;
    [Header("Tutorial Data Reference")]
    public GameObject Level1Data;
    public GameObject Level2Data, Level3Data, Level4Data;

    [Header("NPC Reference")]
    public GameObject Humans;
    public GameObject TrafficCar;
    public TutorialState currentTutorialState;

    bool DisableHumans;


    void Awake()
    {
        EnableAllPopups(false);
        // When the tutorial is finished the NPCs are switched on here; otherwise they keep the
        // active state set in the scene.
        if (UserPrefs.isTutorialFinished)
        {
            Humans.SetActive(true);
            TrafficCar.SetActive(true);
           
            // EnableAllButtons leaves out WalkRunToggle and JetsButton, so those keep their scene
            // state.
            EnableAllButtons(true);
        }
        else
        {
            EnableAllButtons(false);
        }
    }
    void Start()
    {
        // Levels above 3 match no branch, so currentTutorialState keeps its inspector value and no
        // level data is activated.
        if (UserPrefs.currentLevel.Equals(0))
        {
            ManageTutorials(TutorialState.JOYSTICK_TUTORIAL);
            Level1Data.SetActive(true);
        }
        else if (UserPrefs.currentLevel.Equals(1))
        {
            ManageTutorials(TutorialState.STOMP_ATTACK_TUTORIAL);
            Level2Data.SetActive(true);
        }
        else if (UserPrefs.currentLevel.Equals(2))
        {
            ManageTutorials(TutorialState.SPECISL_ATTACK);
            Level3Data.SetActive(true);
        }
        else if (UserPrefs.currentLevel.Equals(3))
        {
            ManageTutorials(TutorialState.JETS);
            Level4Data.SetActive(true);
        }
    }

    void SetTutorialState(TutorialState state)
    {
        currentTutorialState = state;
    }

    public void ManageTutorials(TutorialState state)
    {
        SetTutorialState(state);
        switch (state)
        {
            case TutorialState.JOYSTICK_TUTORIAL:
                References.Instance._eventHandlerHUD.ShowHideJoystick(true);
                JoystickPopup.SetActive(true);
                break;
            case TutorialState.KILLINGTUTORIAL:

                JoystickPopup.SetActive(false);
                // Both arguments are simply activated, so KillingTutorial and WalkRunToggle both
                // appear.
                EnableButtonAndPopup(KillingTutorial,WalkRunToggle, true);
                WalkRunTutorial.SetActive(true);
                break;
            case TutorialState.SIMPLE_ATTACK_TUTORIAL:

                EnableButtonAndPopup(SimpleAttackButton, SimpleAttackButtonPopup, true);
                break;
            case TutorialState.STOMP_ATTACK_TUTORIAL:
                // The joystick is shown and then hidden within the same step, so the stomp
                // tutorial ends with it hidden.
                References.Instance._eventHandlerHUD.ShowHideJoystick(true);
                EnableButtonAndPopup(StompAttackButton, StompAttackButtonPopup, true);
                References.Instance._eventHandlerHUD.ShowHideJoystick(false);

                break;
            case TutorialState.SPECISL_ATTACK:

                References.Instance._eventHandlerHUD.ShowHideJoystick(true);
                // Buttons from earlier steps are switched on again because a later level starts
                // after Awake has hidden every button.
                EnableButtons(SimpleAttackButton);
                EnableButtons(StompAttackButton);
               
                EnableButtonAndPopup(SpecialAttackButton, SpellAttack1ButtonPopup, true);
                break;
            case TutorialState.JETS:
                JetsPopup.SetActive(true);
                EnableButtonAndPopup(JetsButton, JetsPopup, true);
                break;
            case TutorialState.TRANSFORM:
                JetsPopup.SetActive(false);
                References.Instance._eventHandlerHUD.ShowHideJoystick(true);
                EnableButtons(SimpleAttackButton);
                EnableButtons(StompAttackButton);
                EnableButtons(SpecialAttackButton);
                EnableButtonAndPopup(TransformButton, TransformPopup, true);
                break;
            case TutorialState.SWIP:
                TransformPopup.SetActive(false);
                // The step changes now, so currentTutorialState is already SWIP for 4.2 seconds
                // before the swipe popup appears.
                Invoke("EnableSwipTutorial", 4.2f);
              
                break;

            case TutorialState.NONE:
                // NONE hides popups only: buttons stay as earlier steps left them, and JetsPopup,
                // KillingTutorial and NotInRangePopup are not among the popups EnableAllPopups
                // handles.
                EnableAllPopups(false);
                break;
        }
    }

    void EnableSwipTutorial()
    {
        swipPopup.SetActive(true);
    }

    /// <summary>
    /// The value applies to both objects, so false hides the button as well as its popup.
    /// </summary>
    public void EnableButtonAndPopup(GameObject Button, GameObject Popup, bool value)
    {
        Button.SetActive(value);
        Popup.SetActive(value);
    }

    public void EnableButtons(GameObject Button)
    {
        Button.SetActive(true);
    }
    public void EnablePopupNotInRange()
    {
        NotInRangePopup.SetActive(true);
        // Each call schedules its own hide, so two calls within 3 seconds hide the popup 3 seconds
        // after the first call.
        Invoke("HideNotInRange", 3);
    }

    void HideNotInRange()
    {
        NotInRangePopup.SetActive(false);
    }
    public void EnableAllPopups(bool value)
    {
        JoystickPopup.SetActive(value);
        SimpleAttackButtonPopup.SetActive(value);
        StompAttackButtonPopup.SetActive(value);
        SpellAttack1ButtonPopup.SetActive(value);
        TransformPopup.SetActive(value);
        WalkRunTutorial.SetActive(value);
        swipPopup.SetActive(value);
    }
    public void EnableAllButtons(bool value)
    {
        // The joystick is switched through the HUD handler here too, so hiding all buttons also
        // hides the joystick.
        References.Instance._eventHandlerHUD.ShowHideJoystick(value);
        SimpleAttackButton.SetActive(value);
        StompAttackButton.SetActive(value);
        SpecialAttackButton.SetActive(value);
        TransformButton.SetActive(value);
        FireBallAttackButton.SetActive(value);
        TailAttackButton.SetActive(value);
    }
}
