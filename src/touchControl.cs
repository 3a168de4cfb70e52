/*
 * Classifies single-finger touches. When a touch begins, it stores the position and raycasts to
 * record whether an object named "TouchZone" was hit; when the touch ends, the travel from that
 * start point decides between "tap" and a swipe direction. Update calls touchDetected every frame
 * and discards its string, so its lasting effect there is the stored start point and
 * touchZoneName.
 */
using UnityEngine;
using Syladex;

public class touchControl : MonoBehaviour {

    public string touchZoneName;
    Camera myCamera;

    Vector2 BeganPosition;
    Vector2 EndedPosition;
    /// <summary>
    /// Threshold in screen pixels, the same units as touch positions.
    /// </summary>
    int swypeDistance = 100;
    // Use this for initialization
    void Start () {
        myCamera = (Camera)FindObjectOfType(typeof(Camera));
        calcSwypeDistance();
    }
    
    // Update is called once per frame
    void Update () {
        touchDetected();
    }

    void calcSwypeDistance()
    {
        
    }

    public string touchDetected()
    {
        // Only exactly one touch is handled; with none, or with several, the result is
        // "notDetect".
        if (Input.touchCount == 1)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                BeganPosition = Input.GetTouch(0).position;
                DetectTouchZoneName(BeganPosition);
            }

            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                EndedPosition = Input.GetTouch(0).position;

                Vector2 CurrentChange = EndedPosition - BeganPosition;

                // Travel strictly over 100 pixels is a swipe; e.g. 80 pixels returns "tap".
                if (Vector2.Distance(BeganPosition,EndedPosition) > swypeDistance)
                { 
                    return (calcDirection(CurrentChange));
                }
                else
                {
                    return ("tap");
                }
            }
            
        }
        return ("notDetect");
    }

    /// <summary>
    /// First picks the quadrant from the signs, then the dominant axis, with ties going to left or
    /// right. For example, (150, -60) is below and to the right, and 150 &gt;= 60 gives "right". A
    /// move with a zero component, such as (200, 0), matches no branch and returns "notDetect".
    /// </summary>
    public string calcDirection(Vector2 CurrentChange)
    {
        if (CurrentChange.x > 0 && CurrentChange.y > 0)
        {
            if (CurrentChange.x >= CurrentChange.y)
            { 
                return ("right");
            }
            else
            {
                return ("up");
            }
        }

        if (CurrentChange.x > 0 && CurrentChange.y < 0)
        {
            if (CurrentChange.x >= -CurrentChange.y)
            {
                return ("right");
            }
            else
            {
                return ("down");
            }
        }

        if (CurrentChange.x < 0 && CurrentChange.y < 0)
        {
            if (CurrentChange.x <= CurrentChange.y)
            {
                return ("left");
            }
            else
            {
                return ("down");
            }
        }

        if (CurrentChange.x < 0 && CurrentChange.y > 0)
        {
            if (CurrentChange.x <= -CurrentChange.y)
            {
                return ("left");
            }
            else
            {
                return ("up");
            }
        }

        return ("notDetect");
    }

    public void DetectTouchZoneName(Vector2 tapPoint)
    {
        Ray myRay = myCamera.ScreenPointToRay(tapPoint);
        RaycastHit hit;
        // If the ray hits nothing, touchZoneName keeps its value from the previous touch.
        if(Physics.Raycast(myRay, out hit))
        {
            if(hit.collider.gameObject.name == "TouchZone")
            {
                touchZoneName = "TouchZone";
            }
            else
            {
                touchZoneName = "";
            }
        }

    }
}//class closed
