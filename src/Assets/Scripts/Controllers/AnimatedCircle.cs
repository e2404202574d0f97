using System.Linq;
using UnityEngine;

/// <summary>The circle shown around the cat while aiming, sized by the cat's catchCircle.</summary>
public class AnimatedCircle : MonoBehaviour
{
	public void Show()
	{
		float size = StaticData.CatParams.Where(x => x.id == StaticData.gameInfo.currentCatId).First().catchCircle;
		transform.localScale = new Vector3(size, size, size);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
