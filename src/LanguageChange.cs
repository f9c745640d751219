/*
 * Swaps the sprites on a set of UI images or sprite renderers to an alternate set, automatically
 * on Awake when onAwake is set and the system language is French.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChange : MonoBehaviour {

    public Image[] images;
    public SpriteRenderer[] renderers;
    public Sprite[] language01;
    public bool onAwake;

    private void Awake(){
        if ( onAwake && Application.systemLanguage == SystemLanguage.French ){
            SetLanguage( 1 );
        }
    }

    /// <summary>
    /// Only index 1 does anything. Sprites go to images if its count matches language01, otherwise
    /// to renderers if that count matches, pairing entries by index. If neither count matches,
    /// nothing changes.
    /// </summary>
    public void SetLanguage( int index ){
        switch ( index ){
            case 1:
                for ( int i = 0; i < language01.Length; i++){
                    if ( images.Length == language01.Length ){
                        images[i].sprite = language01[i];
                    }
                    else if ( renderers.Length == language01.Length ){
                        renderers[i].sprite = language01[i];
                    }
                }
                break;
        }
    }
}
