/*
 * Turns a picked item upright while dragged, including once at Start. When released outside any
 * container, it lays the item at rotateZ degrees and pushes it back inside the left and right
 * edges of the selected scene. Acceptance into the kitchen cabinet tilts it to -90 and moves it to
 * offset. Other containers, except the hands, set it upright.
 */
using UnityEngine;

namespace Zalmera{
public class VerticalInHandNegativ90 : MonoBehaviour
{
    public Vector3 offset;
    public float rotateZ;
    private PickController pc;
    private bool discarded;
     
    void Start ()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleOnMouseDown;
        pc.OnMouseUp += HandleOnMouseUp;
        pc.OnWasAccepted += HandleAccepted;
        pc.OnWasDiscarded += HandleDiscarded;
        // Run once at Start so the item begins upright with fresh bounds.
        HandleOnMouseDown();
    }

	void HandleDiscarded (Container con){
        discarded = true;
        HandleOnMouseUp();
    }
	
	
	void HandleOnMouseDown () {
        pc.transform.eulerAngles = new Vector3(0,0,0f);
        pc.RecalculateBounds();
	}

    void HandleOnMouseUp()
    {
        if (pc.GetComponentInParent<Container>() == null)
        {
            // A mirrored item, whose x scale truncates to -1, is unflipped before it is rotated.
            if ((int)pc.transform.localScale.x == -1)
            {
                pc.transform.localScale = new Vector3(1, 1, 1);
            }
            // A rotateZ of 0 counts as unset and is permanently replaced by -90.
            if(rotateZ == 0){
                rotateZ = -90;
            }
            pc.transform.eulerAngles = new Vector3(0,0,rotateZ);
            pc.RecalculateBounds();
            float left = 0f;
            float right = 0f;
            // The edges stay at 0 if no scene matches SelectedScene. If several scenes match, the
            // last one wins.
            foreach (Scene scene in ScreenManager.Instance.Scenes)
            {
                if (scene.currentScene == ScreenManager.Instance.SelectedScene)
                {
                    left = scene.Left.position.x;
                    right = scene.Right.position.x;
                }
            }
            // The item is moved so its bound edge sits on the scene edge. For example, a left edge
            // of -5 with spritesBound.x of 1 puts the item at x -4.
            if (transform.position.x - pc.spritesBound.x < left)
            {
                pc.transform.position = new Vector3(left + pc.spritesBound.x, pc.transform.position.y, pc.transform.position.z);
            }
            else if (transform.position.x + -pc.spritesBound.y > right)
            {
                pc.transform.position = new Vector3(right + pc.spritesBound.y, pc.transform.position.y, pc.transform.position.z);
            }
        }
    }
    void HandleAccepted (Container con){
        if(con.tagName == TagName.CabinetKitchen)
        {
            pc.transform.eulerAngles = new Vector3(0,0,-90);
            pc.RecalculateBounds();
            pc.transform.localPosition = offset;
        }else if(con.tagName != TagName.CharHandL && con.tagName != TagName.CharHandR ){
            pc.transform.eulerAngles = new Vector3(0,0,0f);
        }
    }
}
}
