/*
 * Draws a debug button, scaled to the screen, that calls SetMultiButton on the first MultiBT
 * found.
 */
using UnityEngine;

public class TestPlatform : MonoBehaviour 
{
	void OnGUI()
	{
		GUI.skin.button.fontSize = (int)(0.05f * Screen.height);
		Rect btn1Rect = new Rect(0, 0.6f * Screen.height, 0.3f * Screen.width, 0.1f * Screen.height);
		if(GUI.Button(btn1Rect, "SetMultiButton"))
		{
			FindObjectOfType<MultiBT>().SetMultiButton();
		}
	}
}
