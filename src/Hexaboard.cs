/*
 * Builds the playing grid and rules for one numbered level, and packs tile lists into plain
 * coordinate arrays. The constructor allocates a grid that is 5 cells wide, with a column length
 * that depends on the level. It marks off-board cells as -1 through IsOutCircle or IsOutType, may
 * drop pre-filled quest values on random free cells, and sets the score goal, timer and flags.
 * Callers read everything through read-only properties, and the grid and quest list are handed out
 * as the same objects the instance holds. TilesSaver turns a Tile list into two parallel int
 * arrays and rebuilds a fresh list from them on demand.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All fields are set in the constructor and nothing in this class changes them afterwards, so the
/// properties return fixed values, except that callers can alter the contents of config and
/// questTiles.
/// </summary>
public class Hexaboard {

    /// <summary>
    /// Indexed [x, y]: the first dimension is the width (5 in every case), the second is the height
    /// (5, 7 or 8).
    /// </summary>
    private int[,] board;
    private int targetScore;
    private bool isRace;
    private bool isAsteroid;
    private bool isTimed;
    /// <summary>
    /// Set to 1 for every level and never changed in this class.
    /// </summary>
    private float raceSpeed;
    /// <summary>
    /// Stays Mathf.Infinity unless the level sets a countdown of 180 (level 5) or 240 (levels 10
    /// and 15).
    /// </summary>
    private float timer;
    /// <summary>
    /// Coordinates of the cells pre-filled with quest values, in placement order; empty for levels
    /// without quests.
    /// </summary>
    private List<Tile> theQuestTiles;

    public Hexaboard( int level ){
        // src: -1 = out
        //      0 = empty
        //      > 0 = colored
        isRace = level % 5 == 3;
        isAsteroid = false;
        isTimed = level % 5 == 0;
        raceSpeed = 1f;
        timer = Mathf.Infinity;

        theQuestTiles = new List<Tile>(); 
        // Collects every in-board cell so that quest values can be placed on distinct random
        // cells; the quest cases create it again before filling it.
        List<Tile> viableTiles = new List<Tile>();
        // Random index into viableTiles, reused for each quest placement.
        int r = 0;

        switch ( level ){
            // Initiation
            case 1:
                // IsOutCircle reads width and height from board, so the array must be allocated
                // before this loop. On a 5x7 grid it removes (0,0), (4,0), (0,6), (1,6), (3,6) and
                // (4,6), which leaves 29 playable cells.
                board = new int[5,7]; // 0-6 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }
                targetScore = 500;
                break;

            case 2:
                // Level 2 marks no cell out, so all 25 cells of the 5x5 grid are playable.
                board = new int[5,5];
                targetScore = 400;
                break;

            case 3:
                // 5x8 circle: 40 cells minus the 6 trimmed corner cells leaves 34 playable cells.
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 250;
                break;

            case 4:
                board = new int[5,8]; // 0-7 / 0-4
                viableTiles = new List<Tile>();
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        } else {
                            viableTiles.Add(new Tile(x, y));
                        }
                    }
                }               
                // Random.Range with int arguments excludes the upper bound, so r is always a valid
                // index. Removing the chosen entry keeps the next quest value off a cell already
                // used, and each placement is recorded in theQuestTiles with its coordinates.
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 16;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 32;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                targetScore = 750;
                break;
            
            case 5:
                board = new int[5,7]; // 0-6 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }
                targetScore = 500;
                // Level 5 is already flagged timed because 5 % 5 == 0; this gives it a finite
                // countdown.
                timer = 180;
                break;

            // Advance
            case 6:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        // IsOutType hard-codes coordinates for a 5x8 grid, and every caller
                        // allocates 5x8 first. Shape 2 removes (2,2) through (2,5), which leaves
                        // 36 cells.
                        if ( IsOutType( x, y, 2 ) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 600;
                break;

            case 7:
                // 5x5 circle: the top row loses x 0 and 4 and the bottom row keeps only x 2, so 19
                // of the 25 cells remain.
                board = new int[5,5];
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 450;
                break;

            case 8:
                board = new int[5,7]; // 0-6 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 400;
                break;

            case 9:
                // Same circle trim as level 1, giving 29 candidates; three quest values, 16, 32
                // and 64, are then placed.
                board = new int[5,7];
                viableTiles = new List<Tile>();
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        } else {
                            viableTiles.Add(new Tile(x, y));
                        }
                    }
                }               
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 16;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 32;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                // The third quest cell is drawn from the 27 candidates left after two removals.
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 64;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                targetScore = 750;
                break;

            case 10:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        // Shape 3 removes 6 cells, leaving 34.
                        if ( IsOutType( x, y, 3 ) ){
                            board[x, y] = -1;
                        }
                    }
                }
                // Level 10 is timed because 10 % 5 == 0; this sets its countdown.
                timer = 240;
                targetScore = 650;
                break;

            case 11:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }             
                targetScore = 5000;
                break;
            
            case 12:
                board = new int[5,5];
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }                
                targetScore = 750;
                break;

            case 13:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        // Shape 1 removes 8 cells, leaving 32.
                        if ( IsOutType( x, y, 1 ) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 450;
                break;

            case 14:
                board = new int[5,8]; // 0-7 / 0-4
                viableTiles = new List<Tile>();
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }else{
                            viableTiles.Add(new Tile(x, y));
                        }
                    }
                }               
                // Five quest cells are drawn from the 34 circle cells, with values doubling from
                // 16 to 256.
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 16;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 32;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 64;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 128;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 256;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                targetScore = 4000;
                break;
            
            case 15:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        // Shape 4 removes 9 cells, leaving 31.
                        if ( IsOutType( x, y, 4 ) ){
                            board[x, y] = -1;
                        }
                    }
                }
                timer = 240;
                targetScore = 750;
                break;

            // Challenge
            case 16:
                board = new int[5,8]; // 0-7 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        // Shape 5 removes 6 cells, leaving 34.
                        if ( IsOutType( x, y, 5 ) ){
                            board[x, y] = -1;
                        }
                    }
                }                
                targetScore = 3000;
                break;
            
            case 17:
                board = new int[5,5];
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 1000;
                break;
            
            case 18:
                board = new int[5,7]; // 0-6 / 0-4
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }
                    }
                }               
                targetScore = 1000;
                break;

            case 19:
                board = new int[5,8]; // 0-7 / 0-4
                viableTiles = new List<Tile>();
                for ( int x = 0; x < board.GetLength(0); x++ ){
                    for ( int y = 0; y < board.GetLength(1); y++ ){
                        if ( IsOutCircle(x, y) ){
                            board[x, y] = -1;
                        }else{
                            viableTiles.Add(new Tile(x, y));
                        }
                    }
                }               
                // Four quest cells start at 128 and double up to 1024.
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 128;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 256;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 512;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                r = Random.Range(0, viableTiles.Count);
                board[viableTiles[r].x, viableTiles[r].y] = 1024;
                theQuestTiles.Add(new Tile( viableTiles[r].x, viableTiles[r].y));
                viableTiles.RemoveAt(r);
                targetScore = 12000;
                break;

            default:
                // Any level without its own case, including 0, negatives and 20 or above, gets an
                // empty 5x8 grid with no out cells. isTimed is forced off here because a level
                // such as 0 or 20 would otherwise pass the mod 5 timed test.
                isTimed = false;
                board = new int[5,8];
                targetScore = 25000;
                break;
        }

    }




// =====================================================
// ::::::::::::::::   PUBLIC functions   ::::::::::::::::
// =====================================================

    // properties
    public int width { get { return board.GetLength(0); } }
    /// <summary>
    /// height is the second array dimension (the y range); width above is the first (the x range).
    /// </summary>
    public int height { get { return board.GetLength(1); } }
    /// <summary>
    /// Returns the board array itself, not a copy, so writes by callers change this board's cells.
    /// </summary>
    public int[,] config { get { return board; } }
    public int objective { get { return targetScore; } }
    public bool race { get { return isRace; } }
    public float speed { get { return raceSpeed; } }

    public bool asteroid { get { return isAsteroid; } }
    /// <summary>
    /// Mathf.Infinity for levels without a countdown.
    /// </summary>
    public float time { get { return timer; } }
    public bool timed { get { return isTimed; } }
    /// <summary>
    /// Returns the same list the instance holds, so changes made by callers show up here.
    /// </summary>
    public List<Tile> questTiles { get { return theQuestTiles; } }

// =====================================================
// ::::::::::::::::   PRIVATE functions   ::::::::::::::
// =====================================================

    private bool IsOutCircle( int x, int y ){

        // Trims the corners of the top row and the outer two cells on each side of the bottom row.
        // With width 5, y == 0 removes x 0 and 4, and y == height-1 removes x 0, 1, 3 and 4,
        // leaving only x 2. Every other row stays whole. It needs board allocated, because width
        // and height come from it.
        if ( y == 0 ){
            if ( x == 0 || x == width - 1 ) return true;
        }
        else if ( y == height - 1 ){
            if ( x <= 1 || x >= width - 2 ) return true;
        }

        return false;
    }    
    

    // 1:Z 2:O 3:S 4:V 5:L
    private bool IsOutType( int x, int y, int other ){
        // Each case lists fixed coordinates laid out for a 5x8 grid; an unknown shape number marks
        // no cell out.
        switch ( other ){

            // Removes 8 cells: columns 0 and 4 at y 3 and 4, and column 2 at y 0, 1, 6 and 7.
            case 1: // Z
                if ( x == 0 ){
                    if ( y == 3 || y == 4 ){
                        return true;
                    }
                }
                else if ( x == 2 ){
                    if ( y <= 1 || y >= 6 )
                        return true;
                }
                else if ( x == 4 ){
                    if ( y == 3 || y == 4 ){
                        return true;
                    }
                }
                return false;

            // Removes the four middle cells of column 2, y 2 through 5.
            case 2: // O
                if ( x == 2 ){
                    if ( y >= 2 && y <= 5 )
                        return true;
                }
                return false;

            // Removes all of row 3 except column 2, plus the two outer cells of row 4: 6 cells in
            // total.
            case 3: // S
                if ( y == 3 ){
                    if ( x <= 1 || x >= 3 ){
                        return true;
                    }
                }
                else if ( y == 4 ){
                    if ( x == 0 || x == 4 ){
                        return true;
                    }
                }
                return false;

            // Removes columns 0 and 4 at y 0, 3, 4 and 7, plus column 2 at y 4: 9 cells in total.
            case 4: // V
                if ( y == 3 ){
                    if ( x == 0 || x == 4 ){
                        return true;
                    }
                }
                else if ( y == 4 ){
                    if ( x == 0 || x == 2 || x == 4 ){
                        return true;
                    }
                }
                else if ( y == 0 ){
                    if ( x == 0 || x == 4 ){
                        return true;
                    }
                }
                else if ( y == 7 ){
                    if ( x == 0 || x == 4 ){
                        return true;
                    }
                }
                return false;

            // Same as shape 1 in columns 0 and 4, but column 2 loses only its end cells, y 0 and
            // 7: 6 cells in total.
            case 5: // L
                if ( x == 0 ){
                    if ( y == 3 || y == 4 ){
                        return true;
                    }
                }
                else if ( x == 2 ){
                    if ( y == 0 || y == 7 ) 
                        return true;
                }
                else if ( x == 4 ){
                    if ( y == 3 || y == 4 ){
                        return true;
                    }
                }
                return false;

            default: return false;
        }

    }    
}

/// <summary>
/// Marked serializable; it stores a tile list as two parallel int arrays of equal length, where
/// index i of each array together forms one tile.
/// </summary>
[System.Serializable]
public class TilesSaver {

    private int[] tilesXcoords;
    private int[] tilesYcoords;

    /// <summary>
    /// Copies each tile's coordinates in list order; a null list throws at tiles.Count.
    /// </summary>
    public TilesSaver( List<Tile> tiles ){
        tilesXcoords = new int[tiles.Count];
        tilesYcoords = new int[tiles.Count];

        for ( int i = 0; i < tiles.Count; i++ ){
            tilesXcoords[i] = tiles[i].x;
            tilesYcoords[i] = tiles[i].y;
        }
    }

    public List<Tile> tiles { 
        get { 
            // Builds a new list on every read, in the saved order, so changing the returned list
            // leaves the stored arrays as they were.
            List<Tile> _tiles = new List<Tile>();
            for ( int i = 0; i < tilesXcoords.Length; i++ ){
                _tiles.Add( new Tile( tilesXcoords[i], tilesYcoords[i] ) );
            }
            return _tiles; 
        }
    }
}
