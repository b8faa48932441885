using UnityEngine;
using UnityEngine.UI;

// script to make GIFs on the loading screen
// segregated from the animation functions of other UI components because unity was buggy
// this component activates the gif and displays it properly
public class LoadingScreenAnimation : MonoBehaviour
{
    Image img;
    SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {
        // Needs both an Image and a SpriteRenderer on this object, or Update throws each frame.
        img = GetComponent<Image>();
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the animated sprite to the UI Image every frame, so the Image shows the
        // SpriteRenderer's animation.
        img.sprite = sprite.sprite;
    }
}
