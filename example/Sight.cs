/*
 * Turns what a game object shows into a short line of text. Describe tries, in order, a spawned
 * map item, the player, a cat or sphere of the catch view, an enabled UI picture and a fill bar,
 * and returns null when none of these fits. Picture names a sprite from a lookup table, and At
 * appends the object's screen position using OnScreen and Seen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// What a person makes of the pictures on the screen: map items, the player, the cat and spheres of the catch view,
// cat and sphere pictures, progress bars.
public static class Sight
{
	/// <summary>
	/// The first Picture call fills this table and it is never rebuilt afterwards.
	/// </summary>
	static Dictionary<Sprite, string> names;

	public static string Picture(Sprite s)
	{
		if (names == null)
		{
			names = new Dictionary<Sprite, string>();
			foreach (KeyValuePair<int, Sprite> p in StaticData.CatCollectionEmptyImages)
				names[p.Value] = "empty frame";
			// Only keys above zero get a name. A sprite that appears in two tables keeps the name
			// written last.
			foreach (KeyValuePair<int, Sprite> p in StaticData.CatImages.Concat(StaticData.CatCollectionImages).Where(p => p.Key > 0))
				names[p.Value] = "fairy " + Localizator.GetCatName(p.Key);
			foreach (KeyValuePair<BallType, Sprite> p in StaticData.BallImages)
				names[p.Value] = Localizator.GetTextValue("single_" + p.Key.ToString().ToLower() + "_ball").ToLower();
		}
		string n;
		// A null sprite gives null, which Describe reads as no picture. A sprite missing from the
		// table falls back to its asset name.
		return s == null ? null : names.TryGetValue(s, out n) ? n : s.name;
	}

	public static Vector3 OnScreen(Vector3 pos)
	{
		Camera cam = CameraSceneController.GetInstance() == null ? null : CameraSceneController.GetInstance().GetActiveCamera();
		// The point (-1, -1, -1) means there is no camera; its negative z makes Seen reject it.
		return cam == null ? new Vector3(-1, -1, -1) : cam.WorldToScreenPoint(pos);
	}

	public static bool Seen(Vector3 p)
	{
		// A z above zero means the point is in front of the camera. x and y must lie within the
		// screen's pixel bounds, edges included.
		return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	static string At(GameObject go)
	{
		Vector3 p = OnScreen(go.transform.position);
		return Seen(p) ? " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")" : " (off screen)";
	}

	public static string Describe(GameObject go)
	{
		SpawnedItem item = go.GetComponent<SpawnedItem>();
		if (item != null && item.GetSpawnInfo() != null)
		{
			SpawnItemInfo info = item.GetSpawnInfo();
			string what = info.itemType == SpawnItemType.CAT ? "fairy " + Localizator.GetCatName(info.itemId) : info.itemType == SpawnItemType.BALL ? "sphere"
				: info.itemType == SpawnItemType.MONEY ? "coin" : "dust (lure)";
			return "map item " + go.name + ": " + what + At(go);
		}
		if (go.GetComponent<AnimatedPlayer>() != null)
			return "player " + Player.Instance.GetInfo().name + At(go);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null && (go.GetComponent<AnimatedCat>() != null || go.GetComponent<AnimatedBall>() != null))
			return Picture(sr.sprite) + At(go);
		Image img = go.GetComponent<Image>();
		if (img != null && img.enabled && Picture(img.sprite) != null)
			return "picture: " + Picture(img.sprite);
		ImageSlider bar = go.GetComponent<ImageSlider>();
		if (bar != null && bar.fillImage != null)
			return "bar " + go.name + ": " + Mathf.RoundToInt(bar.fillImage.fillAmount * 100) + "%";
		return null;
	}
}
