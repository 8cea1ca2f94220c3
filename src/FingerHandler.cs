/*
 * Plays a looping swipe hint: the object slides 0.15 units along +x, then -x, then +y, then -y,
 * each time starting from its world position at Awake, and then repeats. Before each slide it
 * waits until timer reaches 1. During the slide it shows itself plus the matching arrow and text
 * renderers, and at the end it hides itself, snaps back and resets timer. Awake and OnBecomeActive
 * hide all nine renderers and set a shorter first wait, while Init and Clear only switch Update on
 * and off.
 */
using UnityEngine;

[System.Serializable]
public class FingerHandler : MonoBehaviour
{


    private Vector3 defaultPos;
    public static int SLIDE_LEFT = 0;
    public static int SLIDE_RIGHT = 1;
    public static int SLIDE_UP = 2;
    public static int SLIDE_DOWN = 3;
    /// <summary>
    /// Which of the four slides runs next; it advances LEFT, RIGHT, UP, DOWN and back to LEFT.
    /// </summary>
    private int slideAnimState = SLIDE_LEFT;
    /// <summary>
    /// Seconds since the last slide ended, and no slide moves while it is below 1. Starting at 0.5
    /// gives a first pause of 0.5 s, and later pauses last 1 s.
    /// </summary>
    private float timer;

    private Transform eTransform;
    private MeshRenderer eRenderer;

    public MeshRenderer leftArrowRenderer;
    public MeshRenderer rightArrowRenderer;
    public MeshRenderer upArrowRenderer;
    public MeshRenderer downArrowRenderer;
    public MeshRenderer leftTextRenderer;
    public MeshRenderer rightTextRenderer;
    public MeshRenderer upTextRenderer;
    public MeshRenderer downTextRenderer;


    public void Awake ()
    {

        this.eTransform = (Transform)this.GetComponent(typeof(Transform));
        this.eRenderer = (MeshRenderer)this.GetComponent(typeof(Renderer));
        // Stored in world space, and every slide compares and restores world position against it.
        this.defaultPos = this.eTransform.position;
        this.timer = 0.5f;
        this.eRenderer.enabled = false;

        this.leftArrowRenderer.enabled = false;
        this.rightArrowRenderer.enabled = false;
        this.upArrowRenderer.enabled = false;
        this.downArrowRenderer.enabled = false;
        this.leftTextRenderer.enabled = false;
        this.rightTextRenderer.enabled = false;
        this.upTextRenderer.enabled = false;
        this.downTextRenderer.enabled = false;

    }


    /// <summary>
    /// Resets the wait and hides every renderer, but keeps slideAnimState and position, so the hint
    /// resumes with whichever slide was next.
    /// </summary>
    public void OnBecomeActive ()
    {

        this.timer = 0.5f;
        this.eRenderer.enabled = false;

        this.leftArrowRenderer.enabled = false;
        this.rightArrowRenderer.enabled = false;
        this.upArrowRenderer.enabled = false;
        this.downArrowRenderer.enabled = false;
        this.leftTextRenderer.enabled = false;
        this.rightTextRenderer.enabled = false;
        this.upTextRenderer.enabled = false;
        this.downTextRenderer.enabled = false;

    }


    public void Init ()
    {

        this.enabled = true;

    }


    public void Update ()
    {

        float dt = Time.deltaTime;
        if (dt > 0.0625f) dt = 0.0625f;

        this.timer += dt;
        float finalPos;
        Vector3 position;

        // Each branch runs only once its pause is over; otherwise the frame only adds to timer.
        if (this.slideAnimState == SLIDE_LEFT && !(this.timer < 1))
        {
            // Arrow and text renderers turned on here stay on through later slides, because only
            // Awake and OnBecomeActive turn them off again, so they accumulate over a cycle.
            if (!this.eRenderer.enabled)
            {
                this.eRenderer.enabled = true;
                this.leftArrowRenderer.enabled = true;
                this.leftTextRenderer.enabled = true;
            }

            finalPos = this.defaultPos.x + 0.15f;
            position = this.eTransform.position;
            // At 0.3 units per second the 0.15 offset takes about 0.5 s, for example eight frames
            // at the 0.0625 s cap.
            position.x += dt * 0.3f;
            this.eTransform.position = position;

            // Using not-less-than also ends the slide when the step lands exactly on finalPos.
            if (!(this.eTransform.position.x < finalPos))
            {
                this.eRenderer.enabled = false;
                position = this.eTransform.position;
                position.x = this.defaultPos.x;
                this.eTransform.position = position;
                this.slideAnimState = SLIDE_RIGHT;
                this.timer = 0;
            }

        }
        else if (this.slideAnimState == SLIDE_RIGHT && !(this.timer < 1))
        {
            if (!this.eRenderer.enabled)
            {
                this.eRenderer.enabled = true;
                this.rightArrowRenderer.enabled = true;
                this.rightTextRenderer.enabled = true;
            }

            finalPos = this.defaultPos.x - 0.15f;
            position = this.eTransform.position;
            position.x -= dt * 0.3f;
            this.eTransform.position = position;

            if (!(this.eTransform.position.x > finalPos))
            {
                this.eRenderer.enabled = false;
                position = this.eTransform.position;
                position.x = this.defaultPos.x;
                this.eTransform.position = position;
                this.slideAnimState = SLIDE_UP;
                this.timer = 0;
            }

        }
        else if (this.slideAnimState == SLIDE_UP && !(this.timer < 1))
        {
            if (!this.eRenderer.enabled)
            {
                this.eRenderer.enabled = true;
                this.upArrowRenderer.enabled = true;
                this.upTextRenderer.enabled = true;
            }

            finalPos = this.defaultPos.y + 0.15f;
            position = this.eTransform.position;
            position.y += dt * 0.3f;
            this.eTransform.position = position;

            if (!(this.eTransform.position.y < finalPos))
            {
                this.eRenderer.enabled = false;
                position = this.eTransform.position;
                position.y = this.defaultPos.y;
                this.eTransform.position = position;
                this.slideAnimState = SLIDE_DOWN;
                this.timer = 0;
            }

        }
        else if (this.slideAnimState == SLIDE_DOWN && !(this.timer < 1))
        {
            if (!this.eRenderer.enabled)
            {
                this.eRenderer.enabled = true;
                this.downArrowRenderer.enabled = true;
                this.downTextRenderer.enabled = true;
            }

            finalPos = this.defaultPos.y - 0.15f;
            position = this.eTransform.position;
            position.y -= dt * 0.3f;
            this.eTransform.position = position;

            if (!(this.eTransform.position.y > finalPos))
            {
                this.eRenderer.enabled = false;
                position = this.eTransform.position;
                position.y = this.defaultPos.y;
                this.eTransform.position = position;
                this.slideAnimState = SLIDE_LEFT;
                this.timer = 0;
            }
        }

    }

    /// <summary>
    /// Puts the next slide back at the first one but leaves timer and position unchanged.
    /// </summary>
    public void Clear ()
    {
        this.enabled = false;

        this.slideAnimState = SLIDE_LEFT;
    }

}
