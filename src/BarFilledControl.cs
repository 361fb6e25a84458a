using UnityEngine;
using System.Collections;

public class BarFilledControl : MonoBehaviour {

    void OnEnable()
    {
       
    }

    IEnumerator BarFillFunc()
    {
        // Each step adds 0.1, so about ten steps fill the bar. Each wait lasts at least one frame,
        // so the fill takes roughly ten frames.
        while (gameObject.GetComponent<UISprite>().fillAmount  < 1)
        {
            gameObject.GetComponent<UISprite>().fillAmount += 0.1f;
            yield return new WaitForSeconds(0.01f);
        }
        
    }

	// Use this for initialization
	void Start () {
	       StartCoroutine(BarFillFunc());
	}
	
	// Update is called once per frame
	void Update () {
    
	}
}
