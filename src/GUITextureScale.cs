/*
 * Sizes a GUI texture once, at start, to a fraction of the screen while keeping the texture's
 * aspect ratio.
 */
using UnityEngine;

public class GUITextureScale : MonoBehaviour {

	public float widthSize;
	public float heightSize;

	// Use this for initialization
	void Start () {
		float textureHeight = guiTexture.texture.height;
		float textureWidth = guiTexture.texture.width;
		float screenHeight = Screen.height;
		float screenWidth = Screen.width;
		float screenRatio = screenWidth / screenHeight;
		float textureRatio = textureWidth / textureHeight;
		float insetHeight, insetWidth;
		// If the texture is proportionally no wider than the screen, the height comes from screen
		// height over heightSize and the width follows from it; otherwise the width leads. For
		// example, a 100x100 texture on an 800x600 screen with heightSize 4 becomes 150x150.
		if(textureRatio <= screenRatio){
			insetHeight = screenHeight / heightSize;
			insetWidth = insetHeight * textureRatio;
		} else {
			insetWidth = screenWidth / widthSize;
			insetHeight = insetWidth / textureRatio;
		}
		guiTexture.pixelInset = new Rect(0, 0, insetWidth, insetHeight);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
