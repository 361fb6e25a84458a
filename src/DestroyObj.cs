/*
 * Trigger volume that removes obstacles entering it: cars after one second, and wood, coal and
 * poison clouds after a tenth of a second. Any other tag is left alone.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Car"))
        {
            Destroy(other.gameObject,1f);
        }

        if (other.tag.Equals("Wood"))
        {
            Destroy(other.gameObject,0.1f);
        }

        if (other.tag.Equals("Coal"))
        {
            Destroy(other.gameObject,0.1f);
        }

        if(other.tag.Equals("PoisonCloud"))
        {
            Destroy(other.gameObject,0.1f);
        }
    }
}
