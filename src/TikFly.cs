/*
 * Lifts the player object, found by the name tik, when CallFlyPower is called. It moves 100 steps
 * of 0.5 units, one every 0.1 seconds, for a 50-unit rise over about 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TikFly : MonoBehaviour
{
    public GameObject Tik;
    void Start()
    {
        Tik = GameObject.Find("tik");
    }
    public void CallFlyPower()
    {
        StartCoroutine(TikFlyPower());
    }
    IEnumerator TikFlyPower()
    {
        for (int i = 0; i < 100; i++)
        {
            Tik.transform.localPosition=new Vector2(Tik.transform.localPosition.x, Tik.transform.localPosition.y+0.5f);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
