/*
 * Shows a mute or unmute sprite that matches the global AudioListener.pause flag, and flips that
 * flag when this object is clicked. Update refreshes the sprite every frame so it stays correct
 * after a scene change. It then raycasts at the click point.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {

    SpriteRenderer SpRender;
    public Sprite ImgMute;
    public Sprite ImgUnMute;

    // Use this for initialization
    void Start () {
        SpRender = this.gameObject.GetComponent<SpriteRenderer>();
        updateMute(AudioListener.pause);
    }
	
	// Update is called once per frame
	void Update () {
        // check img when change scene
        updateMute(AudioListener.pause);

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // A zero-direction raycast returns the collider under the clicked world point.
            RaycastHit2D hit = Physics2D.Raycast(position, Vector2.zero);

            // The collider is matched by its name, not by reference.
            if (hit && hit.collider != null && hit.collider.name.Equals(this.gameObject.name))
            {
                updateMute(AudioListener.pause);
                AudioListener.pause = !AudioListener.pause;
                updateMute(AudioListener.pause);
            }
        }
    }

	void OnMouseDown()
    {
        
    }

    void OnMouseUp()
    {
        
    }

    void OnMouseDrag()
    {
        updateMute(AudioListener.pause);
    }

    void updateMute(bool isMute)
    {
        // The sprite is chosen from AudioListener.pause itself.
        SpRender.sprite = AudioListener.pause ? ImgMute : ImgUnMute;
    }
}
