using UnityEngine;

public class TileInfo
{
	public Vector2 TileTms;
}

/// <summary>One map tile: a plain surface of the map material, its TMS coordinates in its info.</summary>
public class Tile : MonoBehaviour
{
	private TileInfo mInfo;

	public void Init(Vector2 tileTms, Vector2 size)
	{
		mInfo = new TileInfo { TileTms = tileTms };
		gameObject.AddComponent<MeshRenderer>().material = StaticData.MapMaterial["Map"];
		gameObject.AddComponent<BoxCollider>().size = new Vector3(size.x, 0.1f, size.y);
	}

	public TileInfo GetInfo()
	{
		return mInfo;
	}
}
