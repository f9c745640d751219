/*
 * Holds the game's persistent state: high scores, progress counters, timers, the mute flag and
 * snapshots of boards. Save sets every field to a default, and SaveBoard captures one board as a
 * style, a score, a grid of figure values and a quest cell, exposed read-only through properties.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Save {

	public int smallHs;
	public int mediumHs;
	public int largeHs;
	public int otherHs;
	public int questHs;
	public int fastHs;
	public int questLevel;
	public int advNoLevel;
	public int advHl;

	public SaveBoard[] levels;
	public SaveBoard advLevel;

	public float chrono;
	public float chronoAdv;

	public TilesSaver advQuestTiles;

	public int finishedAdv;

	public bool muted;

	public Save () {
		smallHs = 0;
		mediumHs = 0;
		largeHs = 0;
		otherHs = 0;
		questHs = 0;
		fastHs = 0;
		questLevel = 0;
		advNoLevel = 0;
		advHl = 0;
		finishedAdv = 0;
		muted = false;
		// Six empty boards are created, one per slot, and exists stays false on each until a board
		// is stored there.
		levels = new SaveBoard[] {new SaveBoard (), new SaveBoard (), new SaveBoard (), new SaveBoard (), new SaveBoard (), new SaveBoard ()};
		advLevel = new SaveBoard ();
		advQuestTiles = new TilesSaver (new List<Tile> ());
	}
}

[System.Serializable]
public class SaveBoard {

	public bool exists;
	private int boardStyle;
	private int score;
	private int[,] figures;
	private int questX;
	private int questY;

	/// <summary>
	/// An empty board has exists set to false and a 0 by 0 grid, so callers can test exists instead
	/// of null.
	/// </summary>
	public SaveBoard () {
		exists = false;
		boardStyle = 0;
		score = 0;
		figures = new int[0, 0];
		questX = 0;
		questY = 0;
	}

	public SaveBoard (int style, int points, int[,] array) {
		boardStyle = style;
		score = points;
		figures = array;
		exists = true;
		questX = 0;
		questY = 0;
	}

	/// <summary>
	/// Quest boards keep style 0 and store only the quest cell's x and y; questTile rebuilds a new
	/// Tile from them on each read.
	/// </summary>
	public SaveBoard (int points, int[,] array, Tile quest) {
		boardStyle = 0;
		score = points;
		figures = array;
		exists = true;
		questX = quest.x;
		questY = quest.y;
	}

	public SaveBoard (SaveBoard copy) {
		if (copy != null) {
			boardStyle = copy.boardStyle;
			score = copy.score;
			// The grid is copied cell by cell, so later edits to the source array do not reach
			// this board.
			figures = new int[copy.figures.GetLength (0), copy.figures.GetLength (1)];
			for (int x = 0; x < copy.figures.GetLength (0); x++) {
				for (int y = 0; y < copy.figures.GetLength (1); y++) {
					figures [x, y] = copy.figures [x, y];
				}
			}
			exists = copy.exists;
			questX = copy.questX;
			questY = copy.questY;
		}
		else {
			exists = false;
			boardStyle = 0;
			score = 0;
			figures = new int[0, 0];
		}
	}

	public int style {
		get {return boardStyle;}
	}

	public int points {
		get {return score;}
	}

	public int[,] array {
		get {return figures;}
	}

	public Tile questTile {
		get {return new Tile (questX, questY);}
	}
}
