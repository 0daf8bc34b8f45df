/*
 * Runs the Othello scene through four phases: instruction pages, mode choice, battle and result.
 * Update dispatches on currentPhase. A mode choice sets choosedIndex, which the next Update turns
 * into othello.Init. During the battle, input goes to OthelloSelect unless the menu is open.
 * Othello calls back into the text methods and GoResult, and Result has no Update case, so play
 * input stops there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OthelloManager : SingletonMonoBehaviour<OthelloManager>
{
    [SerializeField] AudioClip BGM;

    [SerializeField] private GameObject DiscrptionObject;
    [SerializeField]private List<GameObject> DiscriptionObjList = new List<GameObject>();
    /// <summary>
    /// Only the page at this index is active.
    /// </summary>
    private int currentDiscriptionIndex = 0;
    [SerializeField] private SelectableButtonParent BattleChoiceObject;
    [SerializeField] private SelectableButtonParent ResultObject;

    [SerializeField] public Othello othello;
    [SerializeField] public GameObject TextObj_YouWin;
    [SerializeField] public GameObject TextObj_CowWin;
    [SerializeField] public GameObject TextObj_Player1Win;
    [SerializeField] public GameObject TextObj_Player2Win;
    [SerializeField] public GameObject TextObj_Draw;
    [SerializeField] public GameObject TextObj_YouTurn;
    [SerializeField] public GameObject TextObj_CowTurn;
    [SerializeField] public GameObject TextObj_Player1Turn;
    [SerializeField] public GameObject TextObj_Player2Turn;

    [SerializeField] public GameObject TextObj_CantPutBlack;
    [SerializeField] public GameObject TextObj_CantPutWhite;

    [SerializeField] Text CowCountText_Black;
    [SerializeField] Text CowCountText_White;




    private enum Phase
    {
        Discription,
        ChooseMode,
        Battle,
        Result,
    }

    private Phase currentPhase = Phase.Discription;


    /// <summary>
    /// Goes false when the menu opens. The first battle frame after the menu closes only resets it
    /// and skips board input.
    /// </summary>
    private bool isMenuClosed = true;
    /// <summary>
    /// -1 means no choice yet, 0 means single player against the cow, and 1 means two players.
    /// </summary>
    private int choosedIndex = -1;

    private void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        BGMManager.PlayBGM(BGM);

        DiscrptionObject.SetActive(true);
        foreach(var discription in DiscriptionObjList)
        {
            discription.SetActive(false);
        }
        // Starts on the first page; this needs at least one page in the list.
        DiscriptionObjList[currentDiscriptionIndex].SetActive(true);




        TurnTextClear();
        CantPutTextClear();

    }

    private void Update()
    {
        switch (currentPhase)
        {
            case Phase.Discription:
                Update_Discription();
                break;

            case Phase.ChooseMode:
                Update_ChooseMode();
                break;

            case Phase.Battle:
                Update_Battle();
                break;

            default:
                break;
        }
    }

    private void AllPanelOff()
    {
        DiscrptionObject.SetActive(false);
        BattleChoiceObject.SetActive(false);
        ResultObject.SetActive(false);
        MenuManagerWithoutUIManager.Instance.DoMenu(false);
    }


    private void Update_Discription()
    {
        // スキップ
        if (InputUtility.GetButtonDown_OK() ||
            StickInputManager.IsPressed_LeftStick_Right)
        {
            DiscriptionChange(true);
        }
        if (StickInputManager.IsPressed_LeftStick_Left)
        {
            DiscriptionChange(false);
        }
    }

    /// <summary>
    /// Going forward past the last page resets the index to 0 and closes the instructions; going
    /// back before the first wraps to the last page. With 3 pages, forward from index 2 closes
    /// them, and back from index 0 shows index 2.
    /// </summary>
    private void DiscriptionChange(bool next)
    {
        DiscriptionObjList[currentDiscriptionIndex].SetActive(false);

        if(next)
        {
            currentDiscriptionIndex++;
        }
        else
        {
            currentDiscriptionIndex--;
        }


        if (currentDiscriptionIndex >= DiscriptionObjList.Count)
        {
            currentDiscriptionIndex = 0;
            CloseDiscription();
            return;
        }
        if (currentDiscriptionIndex < 0)
        {
            currentDiscriptionIndex = DiscriptionObjList.Count - 1;
        }


        DiscriptionObjList[currentDiscriptionIndex].SetActive(true);
    }

    private void CloseDiscription()
    {
        AllPanelOff();
        currentPhase = Phase.ChooseMode;
        BattleChoiceObject.SetActive(true);
    }

    /// <summary>
    /// Single maps to index 0, which Update_ChooseMode passes to Init as isCow.
    /// </summary>
    public void ChooseMode(bool single)
    {
        if (single)
        {
            choosedIndex = 0;
        }
        else
        {
            choosedIndex = 1;
        }
    }

    private void Update_ChooseMode()
    {
        // Waits until ChooseMode has stored a choice.
        if (choosedIndex < 0) return;

        // Panels go off before Init, which then shows the first turn text.
        AllPanelOff();
        othello.Init(choosedIndex == 0);
        currentPhase = Phase.Battle;
    }

    private void Update_Battle()
    {
        // メニューが開いていたら
        if (MenuManagerWithoutUIManager.IsOpen == true)
        {
        }
        else
        {
            if(!isMenuClosed)
            {
                isMenuClosed = true;
                return;
            }

            //とりあえずplayerの操作で置く
            othello.OthelloSelectScript.Update_Select();
            // Board input for this frame is still processed before the menu opens.
            if (InputUtility.GetButtonDown("Menu"))
            {
                MenuManagerWithoutUIManager.Instance.DoMenu(true);
                isMenuClosed = false;
            }
        }
    }

    //現在ターンが誰なのかを表示するTextオブジェクトを更新する
    public void TurnTextUpdate(GameObject turnTextObj)
    {
        // Only the four turn texts are cleared, so the pass messages Othello routes through here
        // stay visible until CantPutTextClear.
        TurnTextClear();
        turnTextObj.SetActive(true);
    }

    public void TurnTextClear()
    {
        TextObj_YouTurn.SetActive(false);
        TextObj_CowTurn.SetActive(false);
        TextObj_Player1Turn.SetActive(false);
        TextObj_Player2Turn.SetActive(false);
    }

    public void CantPutTextClear()
    {
        TextObj_CantPutBlack.SetActive(false);
        TextObj_CantPutWhite.SetActive(false);
    }

    public void CountStonesTextUpdate( int count_b,int count_w)
    {
        CowCountText_Black.text = count_b.ToString();
        CowCountText_White.text = count_w.ToString();

    }


    /// <summary>
    /// Hides every turn, pass and result text, then shows only the chosen result and its panel.
    /// </summary>
    public void GoResult(GameObject resultTextObj)
    {
        TurnTextClear();
        CantPutTextClear();
        TextObj_YouWin.SetActive(false);
        TextObj_CowWin.SetActive(false);
        TextObj_Player1Win.SetActive(false);
        TextObj_Player2Win.SetActive(false);
        TextObj_Draw.SetActive(false);
        resultTextObj.SetActive(true);
        ResultObject.SetActive(true);
        currentPhase = Phase.Result;
    }

    public void RetryButton()
	{
        // Reloads the scene, so every phase starts again from the instructions.
        SceneChanger.Reload();
	}

    public void QuitButton()
    {
        SceneChanger.Load(SceneName.City);
    }

}
