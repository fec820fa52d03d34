/*
 * Forces landscape orientation and stretches the GUITexture on the object tagged bg1 to cover the
 * whole screen.
 */
using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour
{
	private GUITexture texture1;

	private GUITexture texture2;

	private void Start()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		this.texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		// On a 1280×720 screen the inset starts at (-640, -360) with size 1280×720, which centres
		// the full-screen rect on the texture's position.
		this.texture1.pixelInset = new Rect(-(Screen.width / 2), -(Screen.height / 2), Screen.width, Screen.height);
	}

	private void Update()
	{
	}
}
