/*
 * Scales itself toward 1.1 while the pointer is over coll and back to 1 otherwise. A left click
 * while hovered calls SendMessage with message on target.
 */
using UnityEngine;

public class BoutonConnect : MonoBehaviour
{
    private bool isHovered;
    public Collider coll;
    public string message;
    public GameObject target;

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
            if (Input.GetMouseButtonDown(0))
            {
                // Scale snaps to 1.1 while the target drops to 1, so the button eases back down as
                // click feedback.
                target.SendMessage(message);
                targetScale = Vector3.one;
                transform.localScale = Vector3.one * 1.1f;
            }
        }
        else if (isHovered)
        {
            isHovered = false;
            targetScale = Vector3.one;
        }
        // On touch devices, hover ends when touchCount reaches zero.
        if (Input.touchSupported && isHovered && Input.touchCount == 0)
        {
            isHovered = false;
            targetScale = Vector3.one;
        }
    }
}
