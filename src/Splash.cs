/*
 * Plays a row of splash images by fading each one in, holding it and fading it out, then spawns a
 * prefab and loads the next scene after the last image. Start hides a background image and
 * launches LoadScreens. ChangeOpacity runs each fade on the graphic's alpha using unscaled time,
 * so a zero time scale does not stall it. Update lets a click or tap skip to the next image, or
 * load the scene at once from the last one without spawning the prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using RGPlugins;

public class Splash : MonoBehaviour
{
    public float timebetweensplash;
    public GameObject[] SplashScreen;
    [SerializeField]
    private Camera splashCamera;
    public string scenetoload;
    private int currScreenIdx;
    public GameObject m_RG_MoreGames;
    void Start()
    {
        UnityBGImageManager.HideAndDestroyImage();
        StartCoroutine(LoadScreens());
    }

    private IEnumerator LoadScreens()
    {
        ResetOpacity();
        // Each pass spends half of timebetweensplash fading in, the full value holding and another
        // half fading out. With a value of 2 seconds that is 1 + 2 + 1 = 4 seconds per image.
        while (currScreenIdx < SplashScreen.Length)
        {
            yield return StartCoroutine(ChangeOpacity(SplashScreen[currScreenIdx].GetComponent<MaskableGraphic>(), 1, (timebetweensplash) / 2));
            yield return new WaitForSecondsRealtime(timebetweensplash);
            yield return StartCoroutine(ChangeOpacity(SplashScreen[currScreenIdx].GetComponent<MaskableGraphic>(), 0, (timebetweensplash) / 2));
            if (currScreenIdx == SplashScreen.Length - 1)
            {
                Instantiate(m_RG_MoreGames);
                LoadingSceneManager.LoadScene(scenetoload);
            }
            else
            {
                currScreenIdx++;
            }
        }
        yield break;
    }

    private void ResetOpacity()
    {
        foreach (GameObject obj in SplashScreen)
        {
            MaskableGraphic graphic = obj.GetComponent<MaskableGraphic>();
            var col = graphic.color;
            col.a = 0;
            graphic.color = col;
        }
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Skipping restarts LoadScreens at the next index, and its ResetOpacity sets every
            // image's alpha to zero, which hides the interrupted image.
            if (currScreenIdx < SplashScreen.Length-1)
            {
                StopAllCoroutines();
                currScreenIdx++;
                StartCoroutine(LoadScreens());
            }
            else
            {
                LoadingSceneManager.LoadScene(scenetoload);
            }
        }
    }
    IEnumerator ChangeOpacity(MaskableGraphic graphic, float targetOpacity,float time)
    {
        float delta = 0;
        // The loop ends only when alpha equals the target exactly; the clamp below forces that
        // once elapsed time reaches the fade time.
        while (graphic.color.a != targetOpacity)
        {
            var col = graphic.color;
            col.a = Mathf.Lerp(col.a, targetOpacity, delta / time);
            delta += Time.unscaledDeltaTime;
            if(delta>=time)
            {
                col.a = targetOpacity;
            }
            graphic.color = col;
            yield return null;
        }
        yield break;
    }
}
