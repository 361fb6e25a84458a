using UnityEngine;
using System.Collections;

/// <summary>
/// Credits text that scrolls itself upward inside an NGUI clipped panel. While isDrag is true the
/// auto-scroll is paused.
/// </summary>
public class AboutUsControl : MonoBehaviour {
    public bool isDrag=false;
    [HideInInspector]
    public float textBegin=-409f;
    [HideInInspector]
    public float textEnd=481.56f;

	void OnEnable()
	{
        this.isDrag=true;
        // Each time the page opens, the text goes back to textBegin. The parent's position and the
        // panel clip offset are zeroed, so scrolling restarts from the top.
        transform.localPosition=new Vector3(transform.localPosition.x,textBegin,transform.localPosition.z);
        Vector3 parentBackPos=transform.parent.localPosition;
        parentBackPos.y=0;
        transform.parent.localPosition=parentBackPos;
        Vector2 offest=transform.parent.GetComponent<UIPanel>().clipOffset;
        offest.y=0f;
        transform.parent.GetComponent<UIPanel>().clipOffset=offest;
        StartCoroutine(WaitForAWhile());

	}

	// Use this for initialization
	void Start () {
	
	    

	}


    public void Move(float delta)
    {
        Vector3 position = transform.localPosition;
        position.y += delta;
        // Holds y within [textBegin, textEnd], so the scroll stops at textEnd.
        position.y = Mathf.Clamp(position.y, textBegin, textEnd);
        transform.localPosition = position;

    }

	
    

	// Update is called once per frame
	void Update () {
	   if(!this.isDrag)
       {
           // Moves 0.5 units per frame, so the scroll speed follows the frame rate.
           this.Move(0.5f);
       }
	}

    IEnumerator WaitForAWhile()
    {
        // Auto-scroll starts one second after the page is enabled.
        yield return new WaitForSeconds(1f);
        this.isDrag=false;
    }

    
}
