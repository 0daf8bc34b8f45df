/*
 * Moves a board cursor one cell at a time from stick input or cell hover, and on OK clicks the
 * cell under it through Othello.ClickCell. OthelloManager calls Update_Select each battle frame.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class OthelloSelect : UpdateFromEx
{
	private Vector3 startPos;
	/// <summary>
	/// Cleared by every Move and set again only when both stick axes fall below 0.3, so a held
	/// stick moves one cell.
	/// </summary>
	[SerializeField] private bool canInput = true;
	private Vector2Int currentPosition = Vector2Int.zero;

	[SerializeField] private int maxCell = 6;

	[SerializeField] private Image switchDecideButtonGuide;
	[SerializeField] private Sprite defaultSprite;
	[SerializeField] private Sprite joyConLeftSprite;
	[SerializeField] private Sprite joyConRightSprite;

	void Start()
	{
		startPos = transform.localPosition;
		// Moves from (0,0) to (4,2) at start.
		MoveFromCurrentPosition(4, 2);
	}

	// ある程度chessselectとおなじ
	public void Update_Select()
	{
		// OK is read before the canInput check, so it works while movement is locked.
		if (InputUtility.GetButtonDown_OK())
		{
			Click();
		}

		float horizontal = InputManager.ActiveDevice.LeftStick.X;
		float vertical = -InputManager.ActiveDevice.LeftStick.Y;

		if (canInput == false)
		{
			if (Mathf.Abs(horizontal) < 0.3f && Mathf.Abs(vertical) < 0.3f)
			{
				canInput = true;
			}

			return;
		}

		if (StickInputManager.IsPressed_LeftStick_Right)
		{
			MoveFromCurrentPosition(1, 0);
		}

		if (StickInputManager.IsPressed_LeftStick_Left)
		{
			MoveFromCurrentPosition(-1, 0);
		}

		if (StickInputManager.IsPressed_LeftStick_Down)
		{
			MoveFromCurrentPosition(0, 1);
		}

		if (StickInputManager.IsPressed_LeftStick_Up)
		{
			MoveFromCurrentPosition(0, -1);
		}


	}

	/// <summary>
	/// Wraps one step past an edge. With maxCell 6, -1 becomes 5 and 6 becomes 0.
	/// </summary>
	public void Move(int x,int y)
	{
		Vector2Int cell = new Vector2Int(x, y);

        if (cell.x < 0)
        {
			cell.x = maxCell - 1;
        }
        if (cell.y < 0)
        {
			cell.y = maxCell - 1;
        }

        if (cell.x >= maxCell)
        {
			cell.x = 0;
        }
        if (cell.y >= maxCell)
        {
			cell.y = 0;
        }

        currentPosition = cell;
		canInput = false;
		// cell.y moves along local x and cell.x along local z, 3 units per cell, matching the (y,
		// x) order Click passes on.
		transform.localPosition = startPos - (new Vector3(cell.y, 0, cell.x)*3.0f);
	}

	public void MoveFromCurrentPosition(int x, int y)
	{
		Vector2Int cell = currentPosition + new Vector2Int(x, y);

		Move(cell.x, cell.y);
	}

	private void Click()
	{
		OthelloManager.Instance.othello.ClickCell(currentPosition.y, currentPosition.x);
	}
}
