/*
 * Builds a square board of OthelloCell objects and plays Othello on it. ClickCell, or the
 * RandomThink coroutine for the cow side (White), calls PutStone, which flips stones in eight
 * directions. Change then swaps player and rival, detects passes and the end of the game, and
 * reports to OthelloManager. Every counting method reads the shared player and rival fields, so
 * Init must run before any click.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Othello : MonoBehaviour
{
	public OthelloSelect OthelloSelectScript;

	/// <summary>
	/// Board side length. The opening stones sit at MATRIX_NUM / 2 - 1 and MATRIX_NUM / 2, so with
	/// 6 they land on indexes 2 and 3.
	/// </summary>
	[SerializeField] private int MATRIX_NUM = 6;

	[SerializeField] private OthelloMode othelloMode;
	/// <summary>
	/// In Cow mode, White moves come from RandomThink and input on White's turn is ignored. In
	/// Player mode, both sides come from input.
	/// </summary>
	private enum OthelloMode
	{
		Cow,
		Player
	}

	public Transform CellFolder;
	public GameObject cellPrefab;
	public GameObject blackPrefab;
	public GameObject whitePrefab;
	private OthelloCell[,] board;

	/// <summary>
	/// Side to move; rival is the opponent. Check, CountStone and PutStone count and flip relative
	/// to these two.
	/// </summary>
	private Stone player;
	private Stone rival;

	private int white_count;
	private int black_count;
	private string message;

	private System.Random rnd = new System.Random();


	void Awake()
	{
		// Only allocates the array; its cells stay null until Init fills them.
		board = new OthelloCell[MATRIX_NUM, MATRIX_NUM];

	}

	/// <summary>
	/// Refreshes the turn text, then lights each empty cell where the side to move would flip at
	/// least one stone.
	/// </summary>
	private void FlashCellsCanPut()
	{
		TurnTextUpdate();

		ClearFlash();

		// 牛のターンなら光らせない
		if (player == Stone.White && othelloMode == OthelloMode.Cow) { return; }

		for (int j = 0; j < MATRIX_NUM; j++)
		{
			for (int i = 0; i < MATRIX_NUM; i++)
			{
				if (CountStone(i, j) > 0)
				{
					// Black lights the cell's own renderer and White lights its first child's
					// renderer.
					if (player == Stone.Black)
					{
						//光らせる
						board[i, j].GetComponent<Renderer>().enabled = true;
					}
					else
					{
						//光らせる
						board[i, j].transform.GetChild(0).GetComponent<Renderer>().enabled = true;
					}

				}
			}
		}
	}

	private void ClearFlash()
	{
		//全部消す
		for (int j = 0; j < MATRIX_NUM; j++)
		{
			for (int i = 0; i < MATRIX_NUM; i++)
			{
				board[i, j].GetComponent<Renderer>().enabled = false;
				board[i, j].transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			}
		}
	}

	public void Init(bool isCow)
	{
		if (isCow) othelloMode = OthelloMode.Cow;
		else       othelloMode = OthelloMode.Player;

		Init();
	}

	private void Init()
	{
		board = new OthelloCell[MATRIX_NUM, MATRIX_NUM];

		//全マスにオセロマスをはっつけてく
		for (int j = 0; j < MATRIX_NUM; j++)
		{
			for (int i = 0; i < MATRIX_NUM; i++)
			{
				//マス（初期プレハブ）をインスタンス化して
				GameObject cell = Instantiate(cellPrefab, CellFolder);
				//位置だけ調整する
				cell.transform.position = cellPrefab.transform.position + new Vector3((i * -3.0f) * transform.localScale.x, 0, (j * -3.0f) * transform.localScale.y);
				cell.transform.rotation = cellPrefab.transform.rotation;

				OthelloCell othelloCell = cell.GetComponent<OthelloCell>();
				othelloCell.x = i;
				othelloCell.y = j;
				othelloCell.othello = this;

				//作ったマスを、自分のボードに入れる
				board[i, j] = othelloCell;
			}
		}

		//初期マスはどっかいけ
		Destroy(cellPrefab);


		//オセロ開始時、特定のマスに駒を置けるようにする
		{
			//白を対角に---------------
			board[MATRIX_NUM / 2 - 1, MATRIX_NUM / 2 - 1].Set(Stone.White);

			//黒を対角に--------------
			board[MATRIX_NUM / 2 - 1, MATRIX_NUM / 2].Set(Stone.Black);
			// With MATRIX_NUM 6, White sits on (2,2) and (3,3), and Black sits on (2,3) and (3,2).
			board[MATRIX_NUM / 2, MATRIX_NUM / 2 - 1].Set(Stone.Black);

			board[MATRIX_NUM / 2, MATRIX_NUM / 2].Set(Stone.White);
		}

		player = Stone.Black;
		rival = Stone.White;
		message = "";

		CountStones();
		FlashCellsCanPut();
	}

	/// <summary>
	/// マスがクリックされたとき
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	public void ClickCell(int x, int y)
	{
		// プレイヤーが自分の番じゃないのに駒おこうとしたらreturn
		if (player == Stone.White && othelloMode == OthelloMode.Cow) { return; }

		// 駒がおけてたら
		if (PutStone(x, y) > 0)
		{
			//ターン切り替え
			int turn = Change();

			// Change returns 1 when the turn passed over, 2 when the same side moves again, and 3
			// when the game ended. Only 1 hands the turn over.
			if (turn == 1)
			{
				NextTurn();
			}
		}
	}

	/// <summary>
	/// 次のターン
	/// </summary>
	private void NextTurn()
	{
		//チー牛ターンだったら
		if (othelloMode == OthelloMode.Cow)
		{
			// In Player mode nothing starts here; the next click plays for the new side.
			StartCoroutine(RandomThink());

		}


	}



	/// <summary>
	/// Bounds are tested before indexing, so off-board coordinates return false and end direction
	/// walks at the edge.
	/// </summary>
	private bool Check(int x, int y, Stone _player)
	{
		return
			0 <= x && x < MATRIX_NUM &&
			0 <= y && y < MATRIX_NUM &&
			board[x, y].stone == _player;
	}

	/// <summary>
	/// Change compares these totals to pick the winner, so they must be current before it runs.
	/// </summary>
	private void CountStones()
	{
		black_count = 0;
		white_count = 0;

		//全マスの駒の数を計算する
		for (int j = 0; j < MATRIX_NUM; j++)
		{
			for (int i = 0; i < MATRIX_NUM; i++)
			{
				if (board[i, j].stone == Stone.Black) black_count++;
				else if (board[i, j].stone == Stone.White) white_count++;
			}
		}

		OthelloManager.Instance.CountStonesTextUpdate(black_count, white_count);
	}

	/// <summary>
	/// Walks over rival stones from the neighbour in direction (dx, dy) and returns the run length
	/// only if a player stone closes it. For example, with Black at (0,2) going (1,0), White at
	/// (1,2) and (2,2) followed by Black at (3,2) gives 2; an empty (3,2) gives 0.
	/// </summary>
	private int CountStone(int x, int y, int dx, int dy)
	{
		int x1 = x + dx;
		int y1 = y + dy;
		int count = 0;

		while (Check(x1, y1, rival))
		{
			x1 = x1 + dx;
			y1 = y1 + dy;
			count++;
		}

		if (Check(x1, y1, player)) return count;
		else return 0;
	}

	//すべての方向のCountCellを呼び出して反転できる数をかぞえる
	private int CountStone(int x, int y)
	{
		int count = 0;

		// Occupied cells never count as moves.
		if (Check(x, y, Stone.Empty))
		{
			count += CountStone(x, y, 1, 0);
			count += CountStone(x, y, -1, 0);
			count += CountStone(x, y, 0, 1);
			count += CountStone(x, y, 0, -1);
			count += CountStone(x, y, 1, 1);
			count += CountStone(x, y, 1, -1);
			count += CountStone(x, y, -1, 1);
			count += CountStone(x, y, -1, -1);
		}

		return count;
	}

	private bool CanPut()
	{
		for (int j = 0; j < MATRIX_NUM; j++)
		{
			for (int i = 0; i < MATRIX_NUM; i++)
			{
				if (CountStone(i, j) > 0) return true;
			}
		}

		return false;
	}

	private int PutStone(int x, int y, int dx, int dy)
	{
		// Each ray is counted before it is flipped. The eight rays from (x, y) share no cells, so
		// flipping one cannot change another's count.
		int count = CountStone(x, y, dx, dy);

		//オセロでひっくり返る数ループ（count）
		for (int i = 1; i <= count; i++)
		{
			//フラグを立てて、実際に盤に入れる
			board[x + dx * i, y + dy * i].Set(player);
			effect_put(x + dx * i, y + dy * i);
		}

		return count;
	}
	/// <summary>
	/// The centre stays Empty while all eight directions flip. The stone is placed only if
	/// something flipped, and the result then includes it.
	/// </summary>
	private int PutStone(int x, int y)
	{
		int count = 0;

		if (Check(x, y, Stone.Empty))
		{
			count += PutStone(x, y, 1, 0);
			count += PutStone(x, y, -1, 0);
			count += PutStone(x, y, 0, 1);
			count += PutStone(x, y, 0, -1);
			count += PutStone(x, y, 1, 1);
			count += PutStone(x, y, 1, -1);
			count += PutStone(x, y, -1, 1);
			count += PutStone(x, y, -1, -1);

			if (0 < count)
			{
				board[x, y].Set(player);
				++count;
				CountStones();

				effect_put(x, y);
			}
		}

		return count;
	}

	//ターンをCPUとplayerで切り替える
	//ターン切り替え処理はこの関数でやる
	//ここでオセロ終了の判定もしてる
	private int Change()
	{
		OthelloManager.Instance.CantPutTextClear();
		// 相手の番に切り替えてみる
		Stone tmp = this.player;
		// Trial swap: the opponent keeps the turn if it has a legal cell.
		this.player = rival;
		this.rival = tmp;
		if (CanPut())
		{
			FlashCellsCanPut();
			Debug.Log("Change 1");
			return 1;
		}
		else
		{
			// Here player is the opponent, so the message names the side that cannot move.
			CantPutTextShow();
		}

		// 相手が置けなかったら戻して、自分の番を続ける
		this.rival = this.player;
		this.player = tmp;
		if (CanPut())
		{
			FlashCellsCanPut();
			Debug.Log("Change 2");
			return 2;
		}
		else
		{
			CantPutTextShow();
		}

		Debug.Log("Change 3");

		// Equal counts fall through to a draw. In Cow mode Black is the human, so a Black win
		// shows the human-win text and unlocks the achievement.
		if (this.black_count > this.white_count)
		{
			message = "Black Wins!";

			if(othelloMode == OthelloMode.Cow)
            {
				OthelloManager.Instance.GoResult(OthelloManager.Instance.TextObj_YouWin);

				SteamAchievements.Unlock(ACHVType.The_Divine_Move);
			}
			else
            {
				OthelloManager.Instance.GoResult(OthelloManager.Instance.TextObj_Player1Win);
			}
		}
		else if (this.black_count < this.white_count)
		{
			message = "White Wins!";

			if (othelloMode == OthelloMode.Cow)
			{
				OthelloManager.Instance.GoResult(OthelloManager.Instance.TextObj_CowWin);
			}
			else
			{
				OthelloManager.Instance.GoResult(OthelloManager.Instance.TextObj_Player2Win);
			}
		}
		else
		{
			message = "Draw!";
			OthelloManager.Instance.GoResult(OthelloManager.Instance.TextObj_Draw);

		}

		return 3;


	}

	//CantPutの表示
	private void CantPutTextShow()
	{
		if (player == Stone.White)
		{
			OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_CantPutWhite);
		}
		else
		{
			OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_CantPutBlack);
		}
	}


	//consider
	private IEnumerator RandomThink()
	{
		// Each pass waits 1 to 3 seconds, then retries random cells until PutStone succeeds;
		// illegal picks change nothing. A legal cell exists because Change found one before. The
		// loop repeats while Change returns 2, that is, while the human must pass.
		while (true)
		{
			// randomで適当
			yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));

			//ランダムで出力される値が駒を置けなかったら
			//駒が置けるまで続行
			int x, y;
			do
			{
				x = rnd.Next(MATRIX_NUM);
				y = rnd.Next(MATRIX_NUM);
			} while (PutStone(x, y) == 0);


			//続けて打てるか判定
			int change = Change();


			//置けなかったら処理抜ける
			if (change != 2) break;
		}


	}

	/// <summary>
	/// Runs for the placed stone and for each flipped one, colouring by the side to move: blue for
	/// Black, red for White.
	/// </summary>
	private void effect_put(int x, int y)
	{
		if (player == Stone.Black)
		{
			OnPutCow_Black.Invoke();
			EffectManager.EffectPlay(EffectType.CowSummon_Blue, board[x, y].transform.position);
        }
        else
        {
			OnPutCow_White.Invoke();
			EffectManager.EffectPlay(EffectType.CowSummon_Red, board[x, y].transform.position);
		}

	}
	private void TurnTextUpdate()
	{
		if (player == Stone.Black)
		{
			if(othelloMode == OthelloMode.Cow)
            {
				OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_YouTurn);

			}
            else
            {
				OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_Player1Turn);

			}
		}
		else
		{
			if (othelloMode == OthelloMode.Cow)
			{
				OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_CowTurn);
			}
			else
			{
				OthelloManager.Instance.TurnTextUpdate(OthelloManager.Instance.TextObj_Player2Turn);

			}
		}
	}

	#region Event
	public UnityEvent OnPutCow_Black;
	public UnityEvent OnPutCow_White;
    #endregion
}
