using UnityEngine;

public class Skill : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // reduce size, after that destroy object
        if (transform.localScale.y > 0)
        {
            // Shrinks 0.003 per frame, so a height of 1 lasts about 334 frames and depends on
            // frame rate.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 0.003f, transform.localScale.z);
        }
        else
        {
            // Removed once the height reaches zero or below.
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
