using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// Vertical swipes set the jetpack's height band. This works only while CharacterJetpack.isSwipeOn
/// is set, and only with one finger.
/// </summary>
public class NewTouchScript : MonoBehaviour
{
    private Vector3 fp;
    private Vector3 lp;
    float dragDistance;
    // Start is called before the first frame update
    void Start()
    {
        // The threshold is 15% of screen height in integer maths, fixed at Start: 1080 px gives
        // 162.
        dragDistance = Screen.height * 15 / 100;
    }

    // Update is called once per frame
    void Update()
    {
        if (CharacterJetpack.isSwipeOn)
        {
            // With two or more fingers down the gesture is ignored, and fp is not reset.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    fp = touch.position;
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Moved)
                { // this is a drag
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Ended)
                { //this is a swipe
                    lp = touch.position;
                    // Either axis past the threshold makes a swipe, and the larger axis decides
                    // the direction. Horizontal swipes only log.
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    { //It's a swipe
                        if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                        {
                            //Horizontal Version -- Not Used
                            if (lp.x > fp.x)
                            {
                                Debug.Log("Right Swipe");
                                //this is a right swipe
                            }
                            else
                            {
                                Debug.Log("Left Swipe");
                                //this is a left swipe
                            }
                        }
                        else
                        {
                            //Vertical Version
                            if (lp.y > fp.y)
                            {
                                Debug.Log("Up Swipe");
                                // Upper is always one above lower. Up and down swipes switch
                                // between these two fixed pairs.
                                MoreMountains.CorgiEngine.LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().upperposition = 10;
                                MoreMountains.CorgiEngine.LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().lowerposition = 9;
                                //this is a up swipe
                            }
                            else
                            {   //going down
                                Debug.Log("Down Swipe");
                                MoreMountains.CorgiEngine.LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().upperposition = 6;
                                MoreMountains.CorgiEngine.LevelManager.Instance.Players[0].GetComponent<CharacterJetpack>().lowerposition = 5;
                                //this is a down swipe
                            }
                        }
                    }
                    else
                    {   //////It's a tap as the drag distance is less than 15% of the screen height
                    }
                }
            }
            }

    }
}
