/*
 * Animates an about panel made of four ring images. On wake it records where three of the rings
 * sit, parks them off screen and shrinks the fourth ring to almost nothing. Show activates the
 * panel, slides the three rings back to their recorded spots and, once the last slide ends,
 * springs the fourth ring to full size. Hide reverses this, and when its final slide completes it
 * asks GameLogic to show the menu and deactivates the panel. Both calls read positions stored in
 * Awake, so Awake must run first.
 */
using UnityEngine;
using Words;
using UnityEngine.UI;

public class AboutWin : MonoBehaviour 
{
    private Image pinkRing;
    private Image darcPinkRing;
    private Image darcPinkRing2;
    private Image redRing;

    private Vector3 initialDarcPinkPos;
    private Vector3 initialRedPos;
    private Vector3 initialDarcPinkPos2;
    /// <summary>
    /// The remoute targets mix pixel screen size with each ring's rect width: the first dark ring
    /// goes left of the screen and a screen height up, the second goes left and a screen height
    /// down, and the red ring goes right of the screen at its own height.
    /// </summary>
    private Vector3 remouteDarcPinkPos;
    private Vector3 remouteRedPos;
    private Vector3 remouteDarcPinkPos2;

    void Awake()
    {
        pinkRing = transform.Find("pinkRing").GetComponent<Image>();
        darcPinkRing = transform.Find("darcPinkRing").GetComponent<Image>();
        darcPinkRing2 = transform.Find("darcPinkRing2").GetComponent<Image>();
        redRing = transform.Find("redRing").GetComponent<Image>();

        initialDarcPinkPos = darcPinkRing.transform.position;
        initialDarcPinkPos2 = darcPinkRing2.transform.position;
        initialRedPos = redRing.transform.position;

        remouteDarcPinkPos = new Vector3(-darcPinkRing.rectTransform.rect.width, Screen.height, 0);
        remouteDarcPinkPos2 = new Vector3(-darcPinkRing2.rectTransform.rect.width, -Screen.height, 0);
        remouteRedPos = new Vector3(Screen.width + redRing.rectTransform.rect.width, initialRedPos.y, 0);

        redRing.rectTransform.position = remouteRedPos;
        darcPinkRing.rectTransform.position = remouteDarcPinkPos;
        darcPinkRing2.rectTransform.position = remouteDarcPinkPos2;

        // The scale is near zero rather than exactly zero, and Show and Hide tween to and from the
        // same tiny value.
        pinkRing.rectTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }

    public void Hide()
    {
        // This guard stops a Hide on an already hidden panel from starting tweens or calling
        // ShowMenu a second time.
        if(!gameObject.activeSelf)
            return;

        LeanTween.scale(pinkRing.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.3f).setEaseInCubic();

        LeanTween.move(redRing.gameObject, remouteRedPos, 0.5f).setEaseInCubic(); 

        LeanTween.move(darcPinkRing2.gameObject, remouteDarcPinkPos2, 0.5f).setEaseInCubic(); 
        // Only this tween carries the completion callback; all three slides last 0.5 s, so it
        // finishes together with the others.
        LeanTween.move(darcPinkRing.gameObject, remouteDarcPinkPos, 0.5f).setEaseInCubic().setOnComplete(()=>
        {
            GameLogic.instance.ShowMenu();
            gameObject.SetActive(false);
        }); 
    }

    public void Show()
    {
        // The panel must be active before the tweens start, because the rings are its children.
        gameObject.SetActive(true);

        LeanTween.move(redRing.gameObject, initialRedPos, 0.5f).setEaseOutCubic();

        LeanTween.move(darcPinkRing2.gameObject, initialDarcPinkPos2, 0.5f).setEaseOutCubic(); 
        // The pink ring starts growing only after the dark ring has arrived, so the elastic pop
        // follows the slides.
        LeanTween.move(darcPinkRing.gameObject, initialDarcPinkPos, 0.5f).setEaseOutCubic().setOnComplete(()=>
        {
            LeanTween.scale(pinkRing.gameObject, Vector3.one, 0.3f).setEaseOutElastic();
        }); 
    }
}
