/*
 * Fixed grid coordinate for board cells; Same compares it with another Tile, or with a Quantile by
 * x and y alone.
 */
using UnityEngine;

public struct Tile {

    // VARIABLES

    private int xCoord;
    private int yCoord;
    
    
    // CONSTRUCTOR

    public Tile( int x, int y){
        xCoord = x;
        yCoord = y;
    }

    // PROPERTIES

    public int x { get { return xCoord; } }
    public int y { get { return yCoord; } }

    // FUNCTIONS

    public bool Same( Tile tile ){
        return tile.x == xCoord && tile.y == yCoord;
    }

    public bool Same( Quantile quantile ){
        return quantile.x == xCoord && quantile.y == yCoord;
    }

}
