using UnityEngine;

public class Title : MonoBehaviour
{
    Animator animator;
    /// <summary>
    /// Must match the Animator's bool parameter named "Start".
    /// </summary>
    int startId = Animator.StringToHash("Start");
	// Use this for initialization
	void Start ()
    {
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(InputManager.GetInputKeyDown(InputManager.KeyName.Action))
        {
            AnimationStart();
        }
	}

    public void AnimationStart()
    {
        // This script never sets it back to false.
        animator.SetBool(startId, true);
    }
}
