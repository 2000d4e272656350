using UnityEngine;

public class LoadScene : MonoBehaviour {
	//sets string
	public string destination;

	/// <summary>
	/// Scene name is set in the Inspector and must exist in the build settings.
	/// </summary>
	public void LoadNewScene() {
		//loads the scene associated with destination string - specified in hierarchy
		Application.LoadLevel (destination);
	}
}
