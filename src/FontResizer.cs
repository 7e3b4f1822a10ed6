using UnityEngine;
using UnityEngine.UI;

public class FontResizer : MonoBehaviour {
		
		
	float widthSquared = 0f, heightSquared = 0f;
	float diagonalPixels = 0f;
	public Text thisText = null;
	public float currentDiagonalInches = 0f;
	public float targetDiagonalInches = 5.5f; //type your device's DiagonalInches, so that big smartphone's fontsize will not bigger than the font that smaller screen has.
	public int minimumFontSize = 50;
	public int maximumFontSize = 60;
	bool firstUpdate = true;
		
	/// <summary>
	/// Runs only on the first Update, and does nothing after that.
	/// </summary>
	void Update () {
		if(firstUpdate)
		{
			firstUpdate = false;
			ScreenInch();
			ChangeFontSize();
		}
	}
		
	void ScreenInch()
	{
		widthSquared = Screen.width*Screen.width;
		heightSquared = Screen.height*Screen.height;
		diagonalPixels = widthSquared + heightSquared;
		diagonalPixels = Mathf.Sqrt (diagonalPixels);
		// Diagonal pixels over dpi gives inches. For example, 1080x1920 at 400 dpi gives about
		// 2203 px, which is about 5.5 inches.
		currentDiagonalInches = diagonalPixels/Screen.dpi;
	}
		
	void ChangeFontSize()
	{
		if(currentDiagonalInches > targetDiagonalInches)
		{
		}
		else
		{
			thisText.fontSize = maximumFontSize;
		}
	}
}
