/*
 * Grid coordinate paired with a ring number, used by Quantarea's searches; as a struct with no
 * setters, it cannot be changed after construction.
 */
using UnityEngine;

public struct Quantile {

    // VARIABLES

    private int xCoord;
    private int yCoord;
    /// <summary>
    /// Step distance from the search start, 0 for the start itself.
    /// </summary>
    private int quantity;
    
    
    // CONSTRUCTOR

    public Quantile( int x, int y, int quant ){
        xCoord = x;
        yCoord = y;
        quantity = quant;
    }

    // PROPERTIES

    public int x { get { return xCoord; } }
    public int y { get { return yCoord; } }
    public int quant { get { return quantity; } }

    // FUNCTIONS

    public bool Same( Tile tile ){
        // Compares coordinates only; quant is ignored.
        return tile.x == xCoord && tile.y == yCoord;
    }

    public bool Same( Quantile quantile ){
        return quantile.x == xCoord && quantile.y == yCoord;
    }

    /// <summary>
    /// Follows the same offset-column rule as Quantarea.NearQuantiles: cells in the same column or
    /// row that differ by 1 are neighbours, and across columns an odd-x cell also touches y+1 while
    /// an even-x cell touches y-1. The rule is symmetric, e.g. (1,2) and (2,3) are neighbours from
    /// either side, and a cell is never next to itself.
    /// </summary>
    public bool IsNextTo( Quantile quantile ){
        if ( xCoord == quantile.x ){
            return Mathf.Abs( yCoord - quantile.y ) == 1;
        }
        if ( yCoord == quantile.y ){
            return Mathf.Abs( xCoord - quantile.x ) == 1;
        }
        else if ( xCoord % 2 == 1 ){ // x IMPAIR
            // Take away 1 to quantile on y
            if ( yCoord == quantile.y - 1 ){
                return Mathf.Abs( xCoord - quantile.x ) == 1;
            }
        }
        else { // x PAIR
            // Add 1 to quantile on y
            if ( yCoord == quantile.y + 1 ){
                return Mathf.Abs( xCoord - quantile.x ) == 1;
            }
        }
        
        return false;
    }
}
