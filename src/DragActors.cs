/*
 * Swipes a row of child actors sideways and snaps it to one of them. A press resets the drag, each
 * move shifts the row by the horizontal pointer axis, and release picks a target actor, tells
 * ShowHero and sets a signed snapping step. Update then calls ResetActorPos every frame until the
 * row rests with actor i at x = -i * actorOffX.
 */
using UnityEngine;

public class DragActors : MonoBehaviour
{
    /// <summary>
    /// Index of the target child; SetActor can also set it from outside.
    /// </summary>
    int actor;
    /// <summary>
    /// Last per-frame shift while dragging, reused after release as the signed snapping step.
    /// </summary>
    float drag;
    Vector3 actorPos;
    Vector3 prePos;
    ShowHero showHeroScript;
    Ray ray;
    RaycastHit hit;
    private bool isResetActorPos;
    
    public float dragOffX;
    public float actorOffX;
    public float speed;
    public float vx;

    void Start()
    {
        actorPos = transform.position;
        showHeroScript = gameObject.GetComponent<ShowHero>();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android 
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    prePos = actorPos;
                    isResetActorPos = false;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    DragActor();
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    GetCurrentActor();
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.WindowsWebPlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (Input.GetMouseButtonDown(0))
            {
                prePos = actorPos;
                isResetActorPos = false;
            }
            else if (Input.GetMouseButton(0))
            {
                DragActor();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                GetCurrentActor();
            }
        }
        // Snapping runs outside the input branches, so it continues every frame after release
        // until the next press stops it.
        if(isResetActorPos)
        {
            ResetActorPos();
        }
    }
    
    void DragActor()
    {
        drag = Input.GetAxis("Mouse X") * Time.deltaTime * speed;
        // Pulling past the first or last actor moves at a third of the speed, giving resistance at
        // the ends.
        if ((drag>0&&actor==0)||(drag<0&&actor==transform.childCount-1))
        {
            drag /= 3;
        }
        actorPos.x += drag;
        transform.position = actorPos;
    }
    void GetCurrentActor()
    {
        isResetActorPos = true;
        // At x >= 0 while moving right, the row goes to actor 0 and, for a positive vx, steps left
        // back toward 0.
        if (drag >= 0 && actorPos.x >= 0)
        {
            actor = 0;
            drag = -vx;
            showHeroScript.SetTargetActor(actor);
            return;
        }
        // Dragged left beyond the last actor's rest spot, the row steps right back to the last
        // actor.
        if (drag <= 0 && actorPos.x < -actorOffX * (transform.childCount - 1))
        {
            drag = vx;
            actor = transform.childCount - 1;
            showHeroScript.SetTargetActor(actor);
            return;
        }
        for (int i = 0; i < transform.childCount - 1; i++)
        {
            // Takes the first actor whose band, half a spacing either side of its rest spot, holds
            // the row. Example: actorOffX 10 and x = -13 fail i = 0 (13 < 5) and match i = 1 (13 <
            // 15); 13 is not below 10, so drag = vx and the row moves right to -10.
            if (Mathf.Abs(actorPos.x) < actorOffX / 2 + i * actorOffX)
            {
                actor = i;
                if (Mathf.Abs(actorPos.x) < i * actorOffX)
                {
                    drag = -vx;
                }
                else
                {
                    drag = vx;
                }
                showHeroScript.SetTargetActor(actor);
                return;
            }
        }
        // No band matched, so the last actor is chosen and the step runs opposite to the last
        // drag.
        if (drag >= 0)
        {
            drag = -vx;
        }
        else
        {
            drag = vx;
        }
        actor = transform.childCount - 1;
        showHeroScript.SetTargetActor(actor);
    }

    public void ResetActorPos()
    {
        actorPos.x += drag;
        // Steps by drag and clamps at -actor * actorOffX once it reaches or passes that spot,
        // which ends snapping.
        if (drag > 0)
        {
            if (actorPos.x >= -actor*actorOffX)
            {
                actorPos.x = -actor * actorOffX;
                isResetActorPos = false;
            }
            transform.position = actorPos;

        }
        else
        {
            if (actorPos.x <= -actor*actorOffX)
            {
                actorPos.x = -actor * actorOffX;
                isResetActorPos = false;
            }
            transform.position = actorPos;

        }
    }

    public void SetActor(int actor)
    {
        this.actor = actor;
    }

    public void SetDrag(float drag)
    {
        this.drag = drag;
    }
}
