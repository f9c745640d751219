/*
 * Runs one board button. At Start it reads the lock, resume and high-score state for index from
 * Game.control. Each frame it eases the bord and fond colors and the scaler scale toward their
 * target values. A locked button answers clicks with a sound and ShowToUnlock. An unlocked one
 * stays inert for 0.3 s after Start, then raises its targets on hover and calls ChoseBoard on
 * click. Targets change only when hover starts or ends.
 */
using UnityEngine;

public class BoutonB : MonoBehaviour
{
    public SpriteRenderer bord;
    public SpriteRenderer fond;
    public SpriteRenderer locker;
    public SpriteRenderer resume;
    public SpriteRenderer style;
    /// <summary>
    /// A non-negative index reads Game.control.highScores. A negative index shows BoutonModeString
    /// text instead.
    /// </summary>
    public int index = 0;
    private Color targetColor;
    private Color normalColor;
    private Color fondNormalColor;
    private Color fondTargetColor;
    private bool isHovered;
    public bool active
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }
    private bool isActive;
    public Collider coll;
    public TextMesh highScore;
    public Transform scaler;
    public NextUnlock unlockInfo;
    private bool locked;
    private float limitLockedInput;

    private Vector3 targetScale = Vector3.one;

    /// <summary>
    /// Leaves activeAt untouched, so if the Start delay is still pending, Update reactivates the
    /// button when it expires.
    /// </summary>
    void Ignore()
    {
        isActive = false;
    }

    /// <summary>
    /// Infinity means no activation is pending. It is reset to infinity once used, so activation
    /// happens at most once per pending delay.
    /// </summary>
    private float activeAt = float.PositiveInfinity;

    void Start()
    {
        locked = !Game.control.CanLevel(index);
        locker.enabled = locked;
        resume.enabled = Game.control.WillResume(index);
        if (locked)
        {
            isActive = false;
            bord.color = Color.grey;
            style.color = Color.grey;
        }
        else
        {
            isActive = false;
            activeAt = Time.time + .3f;
        }
        // Resting colors are captured after the locked branch, so a locked button keeps grey as
        // its normal bord color.
        fondNormalColor = fond.color;
        fondTargetColor = fondNormalColor;
        normalColor = bord.color;
        targetColor = normalColor;
        if (index >= 0)
        {
            var score = Game.control.highScores[index];
            if (score > 0)
            {
                highScore.text = score.ToString();
            }
            else
            {
                highScore.text = string.Empty;
            }
        }
        else
        {
            highScore.text = Game.control.BoutonModeString(index);
        }

    }

    void Update()
    {
        if (bord.color != targetColor)
        {
            bord.color = MyTools.Step(bord.color, targetColor, Time.deltaTime * 6f);
        }
        if (fond.color != fondTargetColor)
        {
            fond.color = MyTools.Step(fond.color, fondTargetColor, Time.deltaTime * 6f);
        }
        if (scaler.localScale != targetScale)
        {
            scaler.localScale = MyTools.StepCurve(scaler.localScale, targetScale, .2f);
        }
        // A locked button never becomes active because activeAt stays infinite, so its clicks
        // reach only this branch. limitLockedInput allows one response per 0.5 s.
        if (locked
                && MyTools.DetectMouseRestricted(coll)
                && Game.control.input.clickDown
                && limitLockedInput < Time.time
           )
        {
            Game.control.soundControl.PlayClariNote();
            limitLockedInput = Time.time + .5f;
            unlockInfo.ShowToUnlock(index);
        }
        else if (isActive)
        {
            if (MyTools.DetectMouseRestricted(coll))
            {
                if (!isHovered)
                {
                    isHovered = true;
                    // Targets sit partway toward white, using fractions .5 for bord and .15 for
                    // fond. They are computed once on entering hover.
                    targetColor = MyTools.StepCurve(normalColor, Color.white, .5f);
                    fondTargetColor = MyTools.StepCurve(fondNormalColor, Color.white, .15f);
                    targetScale = Vector3.one * 1.05f;
                }
                // Checked on every hovered frame, not only on entering hover.
                if (Game.control.input.clickDown)
                {
                    Game.control.ChoseBoard(index);
                }
            }
            else if (isHovered)
            {
                isHovered = false;
                targetColor = normalColor;
                fondTargetColor = fondNormalColor;
                targetScale = Vector3.one;
            }

            // On touch devices, hover is cleared once no fingers are down, whatever the collider
            // test says.
            if (Input.touchSupported && isHovered && Input.touchCount == 0)
            {
                isHovered = false;
                targetColor = normalColor;
                fondTargetColor = fondNormalColor;
                targetScale = Vector3.one;
            }
        }
        else if (activeAt < Time.time)
        {
            activeAt = float.PositiveInfinity;
            isActive = true;
        }
    }
}
