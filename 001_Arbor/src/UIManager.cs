/*
 * Singleton that holds the game's HUD references and sets their starting state. Awake caches the
 * Canvas, applies the UIActive setting, and hides the listed UI animations, the civil panel and
 * each missile target. CanvasEnabled switches the main canvas and the deer HP canvas together.
 * ZoneButtonActive picks which zone caution, voice line, zone image and zone button show for the
 * zone the deer enters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using AdvancedCustomizableSystem;

[RequireComponent(typeof(Canvas))]
public class UIManager : SingletonSerializedMonoBehaviour<UIManager>
{
    public override void Awake()
    {
        base.Awake();

        // Cached first, because CanvasEnabled reads it through Instance.
        Canvas = GetComponent<Canvas>();
        CanvasEnabled(ScriptableObjectManager.DEEEERSetting.UIActive);
        // MenuGuid, TutorialPanel and ThirilLevel are not in this list; TutorialManager sets the
        // last two at Start.
        List<UIAnimation> UIAnimations = new List<UIAnimation>()
        {
             RideButton,
             GetOffButton,
             HaveButton,
             GetUpButton,
             DiedPanel,
             ZoneButton,
             EquipButton,
             UnequipButton,
             DevelopperComment,
             EnemyEditorVoice,
             UnderDevMark,
             CivilButtonsPanel,
             TargetRobo,
             RoboButton,
             CamDistanceButton,
             CautionZone_Reset,
             CautionZone_Dog,
             BeDeerButton,
             CautionZone_TimeTravel,
             JumpButton,
             UpDownButton,
             FlightUnitButton,
             DragonFlyButton,
             SushiExplodeButton,
        };

        SetActive(false, UIAnimations);

        CivilPanel.gameObject.SetActive(false);

        foreach (Transform child in MissileTargetParent)
        {
            child.gameObject.SetActive(false);
        }

    }

    public static void CanvasEnabled(bool enabled)
    {
        // Does nothing when no UIManager instance exists.
        if (UIManager.Instance)
        {
            UIManager.Instance.Canvas.enabled = enabled;
            UIManager.Instance.DeerHPBarCanvas.enabled = enabled;
        }
    }

    void SetActive(bool acitive, List<UIAnimation> UIAnimations)
    {
        foreach (var ua in UIAnimations)
        {
            ua.gameObject.SetActive(false);
        }
    }

    public SelectableButtonParent MenuParent;

    [HideInInspector] public Canvas Canvas;
    public Image ShotTargetImage;
    public EnergyBar HPBar;
    public Canvas DeerHPBarCanvas;

    [Header("Animation")]
    public UIAnimation MenuGuid;
    public UIAnimation RideButton;
    public UIAnimation GetOffButton;
    public UIAnimation HaveButton;
    public UIAnimation GetUpButton;
    public UIAnimation DiedPanel;
    public UIAnimation ZoneButton;
    public UIAnimation EquipButton;
    public UIAnimation UnequipButton;
    public UIAnimation DevelopperComment;
    public UIAnimation EnemyEditorVoice;
    public UIAnimation UnderDevMark;
    public UIAnimation CivilButtonsPanel;
    public UIAnimation TutorialPanel;
    public UIAnimation ThirilLevel;
    public UIAnimation TargetRobo;
    public UIAnimation RoboButton;
    public UIAnimation CamDistanceButton;
    public UIAnimation CautionZone_Reset;
    public UIAnimation CautionZone_Dog;
    public UIAnimation BeDeerButton;
    public UIAnimation CautionZone_TimeTravel;
    public UIAnimation JumpButton;
    public UIAnimation UpDownButton;
    public UIAnimation FlightUnitButton;
    public UIAnimation DragonFlyButton;
    public UIAnimation SushiExplodeButton;

    [Header("ゾーン")]
    [SerializeField]
    Dictionary<ZoneType, GameObject> ZoneImages = new Dictionary<ZoneType, GameObject>();

    public RectTransform CivilPanel;
    public GameObject[] CivilDeerifyTexts;
    public ProceduralImage UnequipTimer;

    [SerializeField] public FadeIn FadeIn;
    [SerializeField] public Transform MissileTargetParent;

    public void ZoneButtonActive(bool active, ZoneType zone)
    {
        // Each call first hides all three, so only the matching branch below shows one; for Other
        // or None all three stay hidden.
        CautionZone_Reset.SetActive(false);
        CautionZone_TimeTravel.SetActive(false);
        EnemyEditorVoice.SetActive(false);

        // Before level B, the Enemy Editor only shows its voice line, and the zone button is left
        // as it was.
        if (zone == ZoneType.EnemyEditor && !SaveKeyUtility.IsReachedLV_B)
        {
            EnemyEditorVoice.SetActive(true);
            return;
        }
        else if (zone == ZoneType.TimeTravel)
        {
            CautionZone_TimeTravel.SetActive(true);
        }
        else if (zone == ZoneType.Othello || zone == ZoneType.AnimalPuzzle || zone == ZoneType.BossDeer)
        {
            CautionZone_Reset.SetActive(true);
        }


        if (zone == ZoneType.Bread)
        {
            // A deer that is already bread gets no zone button in the Bread zone.
            if (DeeeerManager.Instance && DeeeerManager.Instance.DBreadScript.DeerIsBread)
            {
                ZoneButton.SetActive(false);
                return;
            }
        }

        if (active)
        {
            // Hides every zone image so that only the current zone's image shows.
            foreach (var key in ZoneImages.Keys)
            {
                ZoneImages[key].SetActive(false);
            }

            // For a zone without an entry, no image shows and ZoneButton keeps its previous state.
            // Example: entering Othello with an Othello image shows CautionZone_Reset, that image
            // and the zone button.
            if (ZoneImages.ContainsKey(zone))
            {
                ZoneImages[zone].SetActive(true);
                ZoneButton.SetActive(true);
            }
        }
        else
        {
            // ZoneManager passes false for Other, which hides the button.
            ZoneButton.SetActive(false);
        }
    }
}
