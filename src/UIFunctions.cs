using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Actions of the UI buttons, kept across scene loads; each scene's UIFuncWrapper forwards to it.
/// </summary>
public class UIFunctions : MonoBehaviour {
	static UIFunctions instance;

	public static UIFunctions Instance{
		get{ return instance;}
	}

	//Singleton construction
	void Awake(){
		if (instance != null && instance != this) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void Play(){
		SceneManager.LoadScene ("Game");
	}

	public void ToMenu(){
		SceneManager.LoadScene ("Menu");
	}

	public void Exit(){
		Application.Quit ();
	}
}
