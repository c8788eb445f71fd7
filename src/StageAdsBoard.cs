/*
 * Puts the racing ads texture on the board's material at Start, or hides the renderer's object
 * when there is none.
 */
using UnityEngine;

public class StageAdsBoard : MonoBehaviour
{
	public Renderer renderer;

	public StageAdsBoard()
	{
	
	}

	private void Start()
	{
		if(Game.runtimeData.racingAdsTexture != null)
		{
			renderer.material.mainTexture = Game.runtimeData.racingAdsTexture;
		}
		else
		{
			renderer.gameObject.SetActive(false);
		}
	}
}
