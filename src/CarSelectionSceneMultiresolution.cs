using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour
{
	private GUITexture texture1;

	private GUITexture texture2;

	public CarSelectionSceneMultiresolution()
	{
	}

	private void Start()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		this.texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		// The inset is centred on the object, so the texture fills the screen, e.g. 1280×720 gives
		// (-640, -360, 1280, 720).
		Rect pixelInset = new Rect((float)(-(float)(Screen.width / 2)), (float)(-(float)(Screen.height / 2)), (float)Screen.width, (float)Screen.height);
		this.texture1.pixelInset = pixelInset;
	}

	private void Update()
	{
	}
}
