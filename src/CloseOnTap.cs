/*
 * Show makes the object visible. After a 0.75 s delay, any key or mouse button hides it again and
 * optionally sends message to Game.control.
 */
using UnityEngine;

public class CloseOnTap : MonoBehaviour
{
    /// <summary>
    /// Infinity stops Update from closing until Show sets a deadline.
    /// </summary>
    private float limitClose = float.PositiveInfinity;
    public bool sendMessage;
    public string message;

    public void Show()
    {
        gameObject.SetActive(true);
        limitClose = Time.time + .75f;
    }

    void Update()
    {
        if (gameObject.activeSelf
            && limitClose < Time.time
            && Input.anyKey
           )
        {
            gameObject.SetActive(false);
            limitClose = float.PositiveInfinity;
            if (sendMessage)
            {
                Game.control.SendMessage(message);
            }
        }
    }
}
