using UnityEngine;

public class TutorialCollider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Triggers tagged "pause" only flip the jump permission and stay in place. Others open the
    /// current step once, then destroy themselves so they cannot fire again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(gameObject.tag=="pause")
        {
            GameObject.Find("ScriptCollection").GetComponent<Tutorial>().ToggleJumpAbilty();
        }
        else
        {
            GameObject.Find("ScriptCollection").GetComponent<Tutorial>().StartTutorial();
            if (gameObject!=null)
            {
                Destroy(gameObject);
            }
        }
    }
}
