/*
 * Exposes parameterless instance methods that forward to the UIFunctions singleton, so scene
 * components can call them through this object.
 */
using UnityEngine;

public class UIFuncWrapper : MonoBehaviour 
{
	void Start() 
    {
        
	}
	
	void Update () 
    {
	
	}


    public void Exit()
    {
        UIFunctions.Instance.Exit();
    }

    public void Play()
    {
        UIFunctions.Instance.Play();
    }

    public void ToMenu()
    {
        UIFunctions.Instance.ToMenu();
    }
}
