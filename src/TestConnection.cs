/*
 * Checks connectivity by requesting a URL inside a coroutine and telling the callback whether the
 * request finished with no error. The URL comes from an environment variable when one is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestConnection 
{
    static string apilink = System.Environment.GetEnvironmentVariable("CONNECTION_TEST_URL") ?? "https://google.co.in/";
    public delegate void OnTestConnection(bool isConnected);
    static OnTestConnection OnConnection;
   
    public static IEnumerator CallAPi(OnTestConnection Callback)
    {
        OnConnection = Callback;
		WWW myWWW = new WWW(apilink);
		yield return myWWW;
        if (OnConnection != null)
        {
                OnConnection(string.IsNullOrEmpty(myWWW.error));
                OnConnection = null;
        }
    }
}
