using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The slot of one puzzle piece. It tells a piece over it whether it may drop there, and the last
/// slot to be filled wins the round. A reset empties the slots and sets their pieces up again.
/// </summary>
public class PuzzleDrop : MonoBehaviour
{
	public int puzzleNum;
	public bool isFull;
	public PuzzlePiece puzzlePiece;
	public WinMenu winMenu;

	static List<PuzzleDrop> drops = new List<PuzzleDrop>();
	Vector3 pieceStart;
	bool counted;

	void OnEnable()
	{
		drops.Add(this);
		WinMenu.OnReset += Setup;
	}

	void OnDisable()
	{
		drops.Remove(this);
		WinMenu.OnReset -= Setup;
	}

	void Start()
	{
		pieceStart = puzzlePiece.transform.position;
		Setup();
	}

	void Setup()
	{
		isFull = false;
		counted = false;
		puzzlePiece.Setup(pieceStart);
	}

	void Update()
	{
		// The win is checked once for each filled slot, so only the last one to fill wins.
		if (isFull && !counted)
		{
			counted = true;
			if (drops.TrueForAll(x => x.isFull))
				winMenu.WinGame();
		}
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		PuzzlePiece piece = _col.GetComponent<PuzzlePiece>();
		if (piece != null)
			piece.CheckPiece(piece.puzzleNum == puzzleNum, this);
	}

	void OnTriggerExit2D(Collider2D _col)
	{
		// Only the slot the piece is recorded over clears its drop, so leaving another changes nothing.
		PuzzlePiece piece = _col.GetComponent<PuzzlePiece>();
		if (piece != null && piece.puzzleDrop == this)
			piece.CheckPiece(false, this);
	}
}
