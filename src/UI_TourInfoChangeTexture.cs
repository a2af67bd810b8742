using UnityEngine;

/// <summary>
/// One line segment of the tournament bracket: red once its round is reached, black before.
/// </summary>
public class UI_TourInfoChangeTexture : MonoBehaviour {

	public Texture textureRed;
	public Texture textureBlack;

	public void ChangeRed()
	{
		guiTexture.texture = textureRed;
	}

	public void ChangeBlack()
	{
		guiTexture.texture = textureBlack;
	}
}
