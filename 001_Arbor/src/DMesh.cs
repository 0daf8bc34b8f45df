/*
 * Chooses which deer meshes and skin objects are visible. The skin is kept in CurrentSkinType,
 * whose setter raises skinChanged and shows the back-to-deer button for any skin but Deer. Two
 * separate switches are used: ChangeSkin_ByState turns on the GameObject of the normal, ride or
 * human mesh for the current DSTATE, while a skin change enables or disables the renderers
 * themselves and shows one DLC object pair. SkinChange_ByType and SkinReset both end by moving
 * equipment to the current state and refreshing the state mesh.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Skins. Deer (default) and Bread are 0 and 1; the DLC skins from 2 on index DLC_NormalSet and
/// DLC_HumanSet by value minus 2.
/// </summary>
public enum SkinType
{
    Deer = 0,
    Bread = 1,
    Tiger = 2,
    Bear = 3,
    You = 4,
    Giraffe = 5,
}

// メッシュの担当
public class DMesh : UpdateFromEx
{
    /// <summary>
    /// The GameObjects are turned on per state; the renderer enabled flags change with the skin,
    /// but DeerMeshSetActive touches only NormalSMR and HumanSMR. For BreadSMR only the enabled
    /// flag is changed here.
    /// </summary>
    [SerializeField]
    private SkinnedMeshRenderer NormalSMR,  //鹿: 通常時
                                RideSMR,    //鹿: 騎乗時
                                HumanSMR,   //鹿: 人間時

                                BreadSMR;   //パン型

    //1番目は通常のマテリアル、2番目が光るマテリアルを入れておく
    [SerializeField]
    private List<Material> AntlersMaterialSet;
    /// <summary>
    /// Start swaps index 0 for index 1 in the Space era; AntlerFlash only changes the material on
    /// index 1.
    /// </summary>
    [SerializeField]
    private List<MeshRenderer> Antlers;

    /// <summary>
    /// Indexed by skin value minus 2; SkinSetActive_Index uses the same index in both lists, so
    /// DLC_HumanSet needs at least as many entries as DLC_NormalSet.
    /// </summary>
    [SerializeField]
    private List<GameObject> DLC_NormalSet, DLC_HumanSet;

    [SerializeField]
    private UnityEvent<SkinType> skinChanged;

    private SkinType _CurrentSkinType;
    public SkinType CurrentSkinType
    {
        get
        {
            return _CurrentSkinType;
        }
        set
        {
            // No equality check here: the event fires on every set, so callers return early when
            // the skin does not change.
            _CurrentSkinType = value;
            skinChanged.Invoke(value);
            UIManager.Instance.BeDeerButton.SetActive(value != SkinType.Deer);
        } 
    }

    private DeeeerManager d;


    private void Awake()
    {
        order = 4;
    }

    private void Start()
    {
        //コンストラクタ的な何か
        NormalSMR.gameObject.SetActive(true);
        RideSMR.gameObject.SetActive(false);
        HumanSMR.gameObject.SetActive(false);

        // In the Space era, the antler at index 1 is the one shown.
        if (EraManager.CurrentEra == EraType.Space)
        {
            Antlers[0].gameObject.SetActive(false);
            Antlers[1].gameObject.SetActive(true);
        }

        d = DeeeerManager.Instance;
    }

    //鹿の角が赤く光るメッシュの表示/非表示
    public void AntlerFlash(bool enabled)
    {
        if (enabled)
        {
            Antlers[1].material = AntlersMaterialSet[1];
        }
        else
        {
            Antlers[1].material = AntlersMaterialSet[0];
        }
    }

    //ステートに応じてメッシュを切替
    public void ChangeSkin_ByState()
    {
        // Hiding all three first leaves exactly one state object active after the switch, or none
        // for Bread.
        AllMeshObjectHide();

        // Bread keeps all three objects hidden and lets the bread script show its own state.
        if (CurrentSkinType == SkinType.Bread)
        {
            d.DBreadScript.SetCurrentState();
            return;
        }

        // Any state without its own case, such as Ragdoll or Dead, uses the normal mesh.
        switch (DeeeerManager.CurrentSTATEValue)
        {
            case DSTATE.Ride:
                RideSMR.gameObject.SetActive(true);
                break;

            case DSTATE.Human:
                HumanSMR.gameObject.SetActive(true);
                break;

            default:
                NormalSMR.gameObject.SetActive(true);
                break;
        }
    }

    //全メッシュ非表示
    public void AllMeshObjectHide()
    {
        NormalSMR.gameObject.SetActive(false);
        RideSMR.gameObject.SetActive(false);
        HumanSMR.gameObject.SetActive(false);
    }

    //GUIで鹿メッシュを変更したときの処理
    public void SkinChange_ByType(SkinType skin)
    {
        // Returning early on the same skin keeps the setter from firing skinChanged again.
        if (CurrentSkinType == skin)
        {
            return;
        }

        // Goes ahead only when DLCUnlockChecker approves the current zone type, and then sets the
        // zone type to Other.
        if (!DLCUnlockChecker.IsUnlocked(ZoneManager.CurrentZoneType))
        {
            return;
        }
        ZoneManager.CurrentZoneType = ZoneType.Other;

        CurrentSkinType = skin;

        switch (skin)
        {
            case SkinType.Deer:
                SkinReset();
                break;

            case SkinType.Bread:
                AllMeshObjectHide();
                BreadSMR.enabled = true;
                break;

            // Example: Tiger (2) maps to index 0 and Giraffe (5) to index 3; every other pair is
            // hidden, and the chosen one is shown. The deer renderers are disabled, so only the
            // DLC object is visible even though state objects still switch.
            default:
                SoundManager.PlaySound(SoundID.StartSkin);
                BreadSMR.enabled = false;
                d.DBreadScript.BreadChange(false);
                DeerMeshSetActive(false);

                for (int i = 0; i < DLC_NormalSet.Count; i++)
                {
                    if (i != (int)skin - 2)
                    {
                        SkinSetActive_Index(i, false);
                    }
                }
                SkinSetActive_Index((int)skin - 2, true);
                break;
        }

        // Moves the equipment to the current state before refreshing the meshes, the same order
        // SkinReset uses.
        d.DEquipCheckerScript.ChangeEquipPosition_ByState(d.CurrentSTATE.Value);
        ChangeSkin_ByState();
    }

    //DLCメッシュを各々表示/非表示
    private void SkinSetActive_Index(int index, bool active)
    {
        DLC_NormalSet[index].SetActive(active);
        DLC_HumanSet[index].SetActive(active);
    }

    private void DeerMeshSetActive(bool active)
    {
        NormalSMR.enabled = active;
        HumanSMR.enabled = active;
    }

    //元の鹿メッシュに戻す
    public bool SkinReset(bool soundOn = true)
    {
        // Returning false when already Deer lets Check_SkinFinish pass the Neck press on to the
        // head controller.
        if (CurrentSkinType == SkinType.Deer)
        {
            return false;
        }

        if (soundOn)
        {
            SoundManager.PlaySound(SoundID.BackSkin);
        }

        CurrentSkinType = SkinType.Deer;

        BreadSMR.enabled = false;
        d.DBreadScript.BreadChange(false);

        // Hides every DLC pair and enables the deer renderers again before the state object is
        // chosen.
        for (int i = 0; i < DLC_NormalSet.Count; i++)
        {
            SkinSetActive_Index(i, false);
        }
        DeerMeshSetActive(true);
        ChangeSkin_ByState();

        d.DEquipCheckerScript.ChangeEquipPosition_ByState(d.CurrentSTATE.Value);

        return true;
    }
}
