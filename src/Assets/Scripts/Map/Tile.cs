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
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(-size.x / 2, 0f, -size.y / 2), new Vector3(-size.x / 2, 0f, size.y / 2), new Vector3(size.x / 2, 0f, size.y / 2), new Vector3(size.x / 2, 0f, -size.y / 2) };
		// Clockwise seen from above, so Unity draws the face toward +Y; reversing the order hides
		// the tile from a camera above.
		mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
		gameObject.AddComponent<MeshFilter>().mesh = mesh;
		gameObject.AddComponent<MeshRenderer>().material = StaticData.MapMaterial["Map"];
		// A thin box over the whole quad, so rays can hit the tile.
		gameObject.AddComponent<BoxCollider>().size = new Vector3(size.x, 0.1f, size.y);
	}

	/// <summary>
	/// Null until Init has run.
	/// </summary>
	public TileInfo GetInfo()
	{
		return mInfo;
	}
}
