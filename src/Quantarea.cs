/*
 * Grows a set of cells outward from one start cell, ring by ring, over a hex grid with offset
 * columns, and can trace a shortest route back. Each entry stores its ring number (the start is
 * 0), so the list is ordered by distance. GrowToFind runs a breadth-first search over passable
 * cells until the target is added, and path then walks back from the last entry to the start.
 * GrowWith collects the connected cells that share one board value, and Grow adds only the start's
 * direct neighbours. NearQuantiles defines adjacency for all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quantarea {

    /// <summary>
    /// Index 0 is always the start; later entries are appended in ring order, with quant equal to
    /// their step distance from the start.
    /// </summary>
    private List<Quantile> quantarea;
    /// <summary>
    /// Set only by GrowToFind, at the moment the target cell is added.
    /// </summary>
    private bool hasFound;


    public Quantarea ( Tile fromTile ){
        quantarea = new List<Quantile>();
        quantarea.Add( new Quantile( fromTile.x, fromTile.y, 0 ) );
        hasFound = false;
    }

    public int size { get { return quantarea.Count;} }
    public bool wayExists {
        get { return hasFound; }
    }

    /// <summary>
    /// Builds a fresh Tile list on each read; the quant values are dropped.
    /// </summary>
    public List<Tile> area {
        get {
            List<Tile> _area = new List<Tile>();
            for ( int i = 0; i < quantarea.Count; i++ ){
                _area.Add( new Tile( quantarea[i].x, quantarea[i].y ) );
            }
            return _area;
        }
    }


// ==================================
// :::::::::::   GROW   ::::::::::::::
// ==================================

    public void GrowToFind( Tile findTile, bool[,] array ){   
        
        // The cell count minus the start, e.g. 39 on a 5x8 grid.
        int maxpath = array.GetLength(0) * array.GetLength(1) - 1;

        // Create copy of the array so we
        // can modify the values without
        // messing with the original
        bool[,] copy = new bool[ array.GetLength(0), array.GetLength(1) ];
        for ( int i = 0; i < array.GetLength(0); i++ ){
            for ( int j = 0; j < array.GetLength(1); j++ ){
                copy[i,j] = array[i,j];
            }
        }

        bool success = false;
        int lastcount = 0;
        int tries = 0;

        // Eliminate starting point
        copy[ quantarea[0].x, quantarea[0].y ] = false;

        // Each pass scans the previous ring; the loop ends when a pass adds nothing or the target
        // has been added.
        do{
            success = false;

            int ringEnd = size;
            // Only the ring added in the last pass is expanded. ringEnd is captured first so cells
            // added during the pass wait for the next ring.
            for ( int i = lastcount; i < ringEnd; i++ ){ 

                List<Quantile> foundSurround = NearQuantiles( 
                    quantarea[i], copy.GetLength(0), copy.GetLength(1) 
                );

                foreach( Quantile tile in foundSurround ){

                    // Clearing the copy's cell on add stops a cell that borders several ring cells
                    // from being added twice. Once hasFound is set, nothing more is added, so the
                    // target is always the last entry, which path relies on. The target must be
                    // true in array to be reached at all.
                    if ( !hasFound && copy[ tile.x, tile.y ] ){
                        copy[ tile.x, tile.y ] = false;
                        quantarea.Add( tile );
                        success = true;
                        tries++;

                        if ( findTile.Same( tile ) ){
                            hasFound = true;
                        }
                    }
                }
            }

            // lastcount moves to the start of the new ring only when something was added;
            // otherwise the loop ends anyway.
            if ( success ) lastcount = ringEnd;


            if ( tries > maxpath ){
                Debug.Log("Max path tries!");
                return;
            }

        }while( success && !hasFound );
    }

    /// <summary>
    /// Flood-fills from the start through neighbours whose board value equals figure. The start
    /// itself stays in the area even if its own value differs, and each cell is marked -1 in the
    /// copy once added.
    /// </summary>
    public void GrowWith( int figure, int[,] board ){   

        // Create copy of the array so we
        // can modify the values without
        // messing with the original
        int[,] copy = new int[ board.GetLength(0), board.GetLength(1) ];
        for ( int i = 0; i < board.GetLength(0); i++ ){
            for ( int j = 0; j < board.GetLength(1); j++ ){
                copy[i,j] = board[i,j];
            }
        }

        bool success = false;
        int lastcount = 0;

        // Eliminate starting point
        copy[ quantarea[0].x, quantarea[0].y ] = -1;  

        do{
            success = false;

            int ringEnd = size;
            for ( int i = lastcount; i < ringEnd; i++ ){ 

                List<Quantile> foundSurround = NearQuantiles( 
                    quantarea[i], copy.GetLength(0), copy.GetLength(1) 
                );

                foreach( Quantile tile in foundSurround ){
                    if ( copy[ tile.x, tile.y ] == figure ){
                        copy[ tile.x, tile.y ] = -1;
                        quantarea.Add( tile );
                        success = true;
                    }
                }
            }

            if ( success ) lastcount = ringEnd;

        }while( success );
    }


    /// <summary>
    /// Adds every in-bounds neighbour of the start with quant 1. It uses only the array's size, not
    /// its values, and does not check for duplicates, so a second call appends the same neighbours
    /// again.
    /// </summary>
    public void Grow( bool[,] array ){
        List<Quantile> tempSurround = NearQuantiles( quantarea[0], array.GetLength(0), array.GetLength(1) );
        foreach( Quantile tile in tempSurround ){
            quantarea.Add( tile );
        }
    }


// ==================================
// :::::::::::   PATH   ::::::::::::::
// ==================================

    public List<Tile> path {
        get {
            // Returns null unless GrowToFind reached the target. When the target was the only cell
            // added next to the start, the two-entry list is returned directly.
            if ( !hasFound || size <= 1 ){
                return null;
            }else if ( size == 2 ){
                return new List<Tile>(2){ 
                    new Tile( quantarea[0].x, quantarea[0].y ), 
                    new Tile( quantarea[1].x, quantarea[1].y ) 
                };
            }

            List<Quantile> path = new List<Quantile>();

            // Starting from the last entry (the target), each step picks a neighbour one ring
            // closer, until ring 0 (the start). toggle alternates whether Eligible searches the
            // newest or the oldest entries first, which changes which of several equally short
            // predecessors is taken.
            path.Add( quantarea[ size - 1 ] );
            bool toggle = true;

            Quantile temp = path[ path.Count - 1 ];
            do{
                path.Add( Eligible( path[ path.Count - 1 ], toggle ) );
                toggle = !toggle;
                temp = path[ path.Count - 1 ];
            }while( temp.quant != 0 );


            // The list built above runs from target to start, so it is reversed; a target on ring
            // 3 yields 4 tiles with the start first.
            List<Tile> travel = new List<Tile>();
            for ( int i = path.Count - 1; i >= 0; i-- ){
                travel.Add( new Tile( path[i].x, path[i].y ) );
            }

            return travel;
        }
    }
    /// <summary>
    /// Ring 1 cells always border the start, so quantarea[0] is returned without a search.
    /// Otherwise the scan looks for an entry of ring quant-1 that IsNextTo the cell, starting from
    /// the end when toggle is set and from index 1 otherwise.
    /// </summary>
    private Quantile Eligible( Quantile quantile, bool toggle ){
        if ( quantile.quant == 1 ){
            return quantarea[0];
        }

        if ( toggle ){
            for ( int i = size - 1; i >= 0; i-- ){
                if ( quantarea[i].quant == quantile.quant - 1 ){
                    if ( quantarea[i].IsNextTo( quantile ) ){
                        return quantarea[i];
                    }
                }
            }   

        }else{
            
            for ( int i = 1; i < size; i++ ){
                if ( quantarea[i].quant == quantile.quant - 1 ){
                    if ( quantarea[i].IsNextTo( quantile ) ){
                        return quantarea[i];
                    }
                }
            }   
        }

        

        // If no predecessor is found, a default Quantile at (0,0) with quant 0 is returned, which
        // also ends the loop in path.
        Debug.Log("Returned no quantile! Base was " 
            + quantile.x.ToString() + " / " 
            + quantile.y.ToString() + " . " 
            + quantile.quant.ToString() );
        return new Quantile();
    }



    /// <summary>
    /// Returns up to six in-bounds neighbours, each one ring further out than fromTile: the same
    /// column at y±1, and in columns x±1 the same y plus y+1 for odd x or y-1 for even x. Example:
    /// (2,3) gives (2,4), (2,2), (3,3), (3,2), (1,3) and (1,2). Cell values are not checked here;
    /// callers filter them.
    /// </summary>
    private List<Quantile> NearQuantiles( Quantile fromTile, int width, int height ){
        List<Quantile> surroundings = new List<Quantile>();


        // SAME x
        if ( fromTile.y + 1 < height ){
            surroundings.Add( 
                new Quantile( 
                    fromTile.x, fromTile.y + 1, 
                    fromTile.quant + 1 
                ) 
            );
        }
        if ( fromTile.y - 1 >= 0 ){
            surroundings.Add( 
                new Quantile( 
                    fromTile.x, fromTile.y - 1, 
                    fromTile.quant + 1 
                ) 
            );
        }

        // X + 1
        if ( fromTile.x + 1 < width ){
            surroundings.Add( 
                new Quantile( 
                    fromTile.x + 1, fromTile.y, 
                    fromTile.quant + 1 
                ) 
            );

            if ( fromTile.x % 2 == 1 ){ // x is odd
                if ( fromTile.y + 1 < height ){
                    surroundings.Add( 
                        new Quantile( 
                            fromTile.x + 1, fromTile.y + 1, 
                            fromTile.quant + 1 
                        ) 
                    );
                }

            }else{ // x is even
                if ( fromTile.y - 1 >= 0 ){
                    surroundings.Add( 
                        new Quantile( 
                            fromTile.x + 1, fromTile.y - 1, 
                            fromTile.quant + 1 
                        ) 
                    );
                }
            }
        }

        // X - 1    
        if ( fromTile.x - 1 >= 0 ){
            surroundings.Add( 
                new Quantile( 
                    fromTile.x - 1, fromTile.y, 
                    fromTile.quant + 1 
                ) 
            );

            if ( fromTile.x % 2 == 1 ){ // x is odd
                if ( fromTile.y + 1 < height ){
                    surroundings.Add( 
                        new Quantile( 
                            fromTile.x - 1, fromTile.y + 1, 
                            fromTile.quant + 1 
                        ) 
                    );
                }

            }else{ // x is even
                if ( fromTile.y - 1 >= 0 ){
                    surroundings.Add( 
                        new Quantile( 
                            fromTile.x - 1, fromTile.y - 1, 
                            fromTile.quant + 1 
                        ) 
                    );
                }
            }
        }            

        return surroundings;
    }

}
