/*
 * Hover-scaling button whose click comes from Game.control.input.clickDown. A click optionally
 * plays PlayXyloNote, then sends message to Game.control.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoutonSimple : MonoBehaviour
{
    private bool isHovered;
    public Collider coll;
    public string message;
    public bool playSound = true;
    /// <summary>
    /// Time before which clicks are ignored. It starts at 0, so clicks work immediately.
    /// </summary>
    float limitUse;

    public Image icon;

    Vector3 targetScale = Vector3.one;

    void Update()
    {
        if (transform.localScale != targetScale)
        {
            transform.localScale = MyTools.StepCurve(transform.localScale, targetScale, .25f);
        }
        if (MyTools.DetectMouseRestricted(coll))
        {
            if (!isHovered)
            {
                isHovered = true;
                targetScale = Vector3.one * 1.1f;
            }
            // Nothing here sets limitUse, so every clickDown fires unless LimitUse was called.
            if (limitUse < Time.time && Game.control.input.clickDown)
            {
                if (playSound)
                {
                    Game.control.soundControl.PlayXyloNote();
                }
                Game.control.SendMessage(message);
                targetScale = Vector3.one;
                transform.localScale = Vector3.one * 1.1f;
            }
        }
        else if (isHovered)
        {
            isHovered = false;
            targetScale = Vector3.one;
        }
        if (Input.touchSupported && isHovered && Input.touchCount == 0)
        {
            isHovered = false;
            targetScale = Vector3.one;
        }
    }

    /// <summary>
    /// Blocks clicks for time seconds from now. For example, LimitUse(2) at Time.time 10 blocks
    /// until 12. Being private, it is reachable by name through SendMessage.
    /// </summary>
    void LimitUse(float time)
    {
        limitUse = Time.time + time;
    }

    public void SetSprite(Sprite sprite)
    {
        // With no icon assigned, the call does nothing.
        if (icon != null)
        {
            icon.sprite = sprite;
        }
    }
}
