using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// The prefabs the game loads from Resources/Prefab: the four map items and the collection's cat frame.
public static class Prefabs
{
	public static void Register()
	{
		Item("Cat", 8f, true);
		Item("Ball", 6f, true);
		Item("Money", 6f, true);
		Item("Lure", 6f, false);

		GameObject cat = new GameObject("Fairy");
		cat.SetActive(false);
		Text name = Txt(cat, "Name");
		ColoredSwitchText colored = name.gameObject.AddComponent<ColoredSwitchText>();
		colored.activeColor = Color.white;
		colored.inactiveColor = Color.gray;
		cat.AddComponent<Image>();
		cat.AddComponent<Button>();
		Add<CatCollectionElement>(cat, "catName", name, "catsCount", Txt(cat, "Count"));
		EngineHost.RegisterPrefab("Prefab/CatCollectionPrefab", cat);
	}

	// A map item standing on its tile: its picture, its place, and (if it can be taken) a collider for taps.
	static void Item(string name, float radius, bool catchable)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(0, 2, 0);
		go.AddComponent<SpriteRenderer>().sprite = name == "Cat" ? null : Resources.Load<Sprite>(name == "Ball" ? "Images/shop/ball1_1" : name == "Money" ? "Images/map/coin" : "Images/map/food");
		go.AddComponent<SpawnedItem>();
		if (catchable)
		{
			go.AddComponent<Catchable>();
			go.AddComponent<SphereCollider>().radius = radius;
		}
		EngineHost.RegisterPrefab("Prefab/" + name + "Prefab", go);
	}
}
