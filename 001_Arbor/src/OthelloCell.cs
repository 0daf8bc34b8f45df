/*
 * Represents one board square. It records its Stone and coordinates, spawns the matching piece
 * prefab from Othello whenever it is set, and forwards mouse hovering to the cursor.
 */
using UnityEngine;

public enum Stone
{
	Empty,
	Black,
	White,
}

public class OthelloCell : MonoBehaviour
{
	public Stone stone = Stone.Empty;

	//他のスクリプトとの関係
	public Othello othello;
	public int x;       //CellX
	public int y;       //CellY

	GameObject npc;



	// Use this for initialization
	void Awake()
	{
		//SetActive(false)でやると同一フレーム内でエフェクト出したときに強制的にアクティブ化して重いので変数にしてる
		GetComponent<Renderer>().enabled = false;

	}

	//ボードに置く	実際に置くのはここのスクリプトでやってるが、覚えているのはOthello.csのboard


	//おかれるフラグがたった駒をもとに、大元のボード（board)にそれぞれのマスが持つstoneタグを更新する
	//置かれるフラグが入る処理はOthello.csの変換処理
	public void Set(Stone newStone)
	{
		// The previous piece object is destroyed first. Setting Empty leaves no piece.
		if (stone != Stone.Empty)
		{
			//新規の駒が上書きされるとき
			//置かれていた先代の駒を破壊する
			Destroy(npc);
		}

		//置かれているマスのstoneを更新する、空白だったら新規に駒をつくり、マスにくっつける
		stone = newStone;
		if (newStone == Stone.Black)
		{
			npc = Instantiate(othello.blackPrefab, transform.position, Quaternion.identity);
		}
		else if (newStone == Stone.White)
		{
			npc = Instantiate(othello.whitePrefab, transform.position, Quaternion.identity);
		}
	}

	#region Mouse & UI
	private void OnMouseOver()
	{
		if (ControllerManager.Instance.IsMovedMouse())
		{
			// Passes (y, x) because the cursor stores the column in y, and Click swaps the two
			// back.
			OthelloManager.Instance.othello.OthelloSelectScript.Move(y, x);
		}
	}
	#endregion
}
