using UnityEngine;

/// <summary>
/// Turns taps and mouse clicks on this object into navigation on LevelMenu2D.I. The next/back
/// buttons step through items, a tap on the current item dispatches a click, and a tap on any other
/// item moves to it. Touches are handled by raycasting from the main camera each frame. Mouse input
/// relies on MouseDown being called before MouseUp. When isBounded is set, a hit dispatches a click
/// for the touched item's index instead, and nothing happens while isMoving is set.
/// </summary>
public class ClickTouchScript : MonoBehaviour {

    private Vector2 downPos;
    private Vector2 upPos;

	void Start () {
	
	}
	
	void Update () {
        if (Input.touchCount > 0)
        {
            // Only the first touch is checked, and only in the frame it begins.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // The hit is matched by name, not by reference, so any object with the same
                    // name as this one counts as a hit on it.
                    if (hit.transform.gameObject.name == this.gameObject.name)
                    {
                        Debug.Log(this.gameObject.name + " touched");
                        GameObject obj = hit.transform.gameObject;
                        if (LevelMenu2D.I.isMoving)
                            return;
                        if (!LevelMenu2D.I.isBounded)
                        {
                            if (LevelMenu2D.I.showNextBackButtons && obj.name.Equals(LevelMenu2D.I.nextButtonObject.name))
                            {
                                LevelMenu2D.I.gotoNextItem();
                            }
                            else if (LevelMenu2D.I.showNextBackButtons && obj.name.Equals(LevelMenu2D.I.backButtonObject.name))
                            {
                                LevelMenu2D.I.gotoBackItem();
                            }
                            else if (LevelMenu2D.I.CurrentItem == LevelMenu2D.I.indexOf(obj))
                            {
                                LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.CurrentItem, obj);
                            }
                            else
                            {
                                LevelMenu2D.I.gotoItem(obj);
                            }
                        }
                        else
                        {
                            LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.indexOf(obj), obj);
                        }                  
                    }
                    
                }
            }
   
        }
    }

    public void MouseDown()
    {
        downPos = Input.mousePosition;
    }

    public void MouseUp()
    {
        // The release position must equal the press position saved by MouseDown. Any drag makes a
        // tap on the current item fall through to gotoItem, and in the bounded branch it does
        // nothing.
        upPos = Input.mousePosition;
        if (LevelMenu2D.I.isMoving)
            return;
        if (!LevelMenu2D.I.isBounded)
        {
            if (LevelMenu2D.I.showNextBackButtons && this.name.Equals(LevelMenu2D.I.nextButtonObject.name))
            {
                LevelMenu2D.I.gotoNextItem();
            }
            else if (LevelMenu2D.I.showNextBackButtons && this.name.Equals(LevelMenu2D.I.backButtonObject.name))
            {
                LevelMenu2D.I.gotoBackItem();
            }
            else if (LevelMenu2D.I.CurrentItem == LevelMenu2D.I.indexOf(this.gameObject) && upPos == downPos)
            {
                LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.CurrentItem, this.gameObject);
            }
            else
            {
                LevelMenu2D.I.gotoItem(this.gameObject);
            }
        }
        else
        {
            // In bounded mode a click is dispatched only when the pointer did not move.
            if (upPos == downPos)
                LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.indexOf(this.gameObject), this.gameObject);
        }

    }
}
