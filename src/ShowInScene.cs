/*
 * Deactivates its object and children whenever it is enabled in scene index 0.
 */
using UnityEngine;

public class ShowInScene : MonoBehaviour
{

	void OnEnable() {		
		if (Application.loadedLevel == 0) {
			gameObject.SetActiveRecursively(false);
		}
	}
	
}
