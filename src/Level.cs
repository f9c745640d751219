/*
 * Shows a level banner: it activates the object, picks the level's sprite from the French or
 * default array based on the system language, and copies the sprite and goal text onto the shadow
 * elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {

	public Image img;
	public Image shadow;
	public Text goalT;
	public Text shadowT;
	
	public Sprite[] sprites;
	public Sprite[] spritesFR;

    /// <summary>
    /// level is used directly as an array index, so both sprite arrays need an entry at that index.
    /// </summary>
    public void Show( int level, string goal ){
        gameObject.SetActive( true );
		bool french = Application.systemLanguage == SystemLanguage.French;
        
        if ( french ){
            img.sprite = spritesFR[ level ];
        }else{
            img.sprite = sprites[ level ];
        }
        shadow.sprite = img.sprite;

        goalT.text = goal;
		shadowT.text = goal;
    }

    public void Hide(){
        gameObject.SetActive( false );
    }
}
