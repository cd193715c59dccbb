/*
 * Shows a two-stage splash: the first logo at start, then after 2.2 seconds hides it and its
 * background and shows the second logo, then 0.2 seconds later loads scene index 1. Items are
 * hidden and shown by moving them 10000 units along x rather than disabling them.
 */
using UnityEngine;

public class StartSceneScript : MonoBehaviour
{
    float timePass = 0;
    float secondTimePass = 0;
    bool firstLoad = true;
    bool secondSplash = false;
    float timeDelay = 2.2f;
    float secondTimeDelay = 0.2f;

    public Transform tgLogo;
    public Transform fendaRoLogo;
    public Transform fendaRoBackground;

    // Use this for initialization
    void Start()
    {
        ShowItem(fendaRoLogo);
        HideItem(tgLogo);

		FlurryAndroidEventStuff.StartFlurrySession ();
	}

    void HideItem(Transform theItem)
    {
        // An x above -100 counts as placed, so only then is the item moved; a second hide call
        // leaves it where it is, and ShowItem mirrors this.
        if (theItem.position.x > -100)
        {
            theItem.position = new Vector3(theItem.position.x - 10000, theItem.position.y, theItem.position.z);
        }
    }
    void ShowItem(Transform theItem)
    {
        if (theItem.position.x < -100)
        {
            theItem.position = new Vector3(theItem.position.x + 10000, theItem.position.y, theItem.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timePass += Time.deltaTime;
        if (timePass >= timeDelay)
        {
            if (!secondSplash)
            {                
                HideItem(fendaRoLogo);
                HideItem(fendaRoBackground);
                ShowItem(tgLogo);
                secondSplash = true;
            }

            secondTimePass += Time.deltaTime;

            // firstLoad lets the scene load be requested only once, although Update keeps running
            // and secondTimePass keeps growing.
            if (secondTimePass > secondTimeDelay && firstLoad)
            {
                firstLoad = false;
                Application.LoadLevel(1);
            }
        }
    }
}
