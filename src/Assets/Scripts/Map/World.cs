using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton. The map around the player: the Web-Mercator tile of the GPS fix in the centre (at the world origin)
/// and its 8 neighbours. Tiles once laid are kept with the items on them, so a tile visited again shows them.
/// </summary>
public class World : MonoBehaviour
{
	private static World _instance;

	public Vector2 tileSize = new Vector2(200f, 200f);
	[SerializeField]
	private int zoom = 16;

	public bool isInited;
	public Action OnInited;
	public GameObject decoy;

	private AnimatedPlayer mPlayer;
	private Tile mCenterTile;
	private Dictionary<Vector2, Tile> mTiles = new Dictionary<Vector2, Tile>();

	void Awake()
	{
		if (_instance == null)
			_instance = this;
		else
			Destroy(this.gameObject);
	}

	public static World GetInstance()
	{
		return _instance;
	}

	public void Init(AnimatedPlayer player)
	{
		mPlayer = player;
		StopAllCoroutines();
		StartCoroutine(WaitForLocation());
	}

	public void ReloadMap()
	{
		isInited = false;
		Init(mPlayer);
	}

	public void Stop()
	{
		StopAllCoroutines();
		GPSReciever.GetInstance().Stop();
	}

	public AnimatedPlayer GetPlayer()
	{
		return mPlayer;
	}

	public Tile GetCenterTile()
	{
		return mCenterTile;
	}

	/// <summary>The player's position (x, z) from the latest fix: its offset inside the centre tile.</summary>
	public Vector2 CalculateNewPlayerPos()
	{
		double x, y;
		GetTileCoords(out x, out y);
		Vector2 tms = mCenterTile.GetInfo().TileTms;
		return new Vector2((float)((x - tms.x - 0.5) * tileSize.x), (float)((y - tms.y - 0.5) * tileSize.y));
	}

	/// <summary>Makes the tile the player stepped on the centre one and lays its neighbours.</summary>
	public void UpdateTiles()
	{
		Vector2 oldTms = mCenterTile.GetInfo().TileTms;
		LayTiles(FindTile(mPlayer.GetTransform().position).GetInfo().TileTms);
		Vector2 shift = mCenterTile.GetInfo().TileTms - oldTms;
		mPlayer.GetTransform().position -= new Vector3(shift.x * tileSize.x, 0f, shift.y * tileSize.y);
	}

	/// <summary>The laid tile under a world position, or null when it is outside them.</summary>
	public Tile FindTile(Vector3 pos)
	{
		Tile tile;
		Vector2 tms = mCenterTile.GetInfo().TileTms + new Vector2(Mathf.Round(pos.x / tileSize.x), Mathf.Round(pos.z / tileSize.y));
		if (mTiles.TryGetValue(tms, out tile) && tile.gameObject.activeSelf)
			return tile;
		return null;
	}

	IEnumerator WaitForLocation()
	{
		bool isDialogShown = false;
		yield return null;

		while (!GPSReciever.GetInstance().IsRunning())
		{
			if (!isDialogShown && Input.location.status == LocationServiceStatus.Failed)
			{
				isDialogShown = true;
				Map.MapViewController.GetInstance().ShowNoGPSDialog();
			}
			yield return new WaitForSeconds(1f);
		}

		double x, y;
		GetTileCoords(out x, out y);
		LayTiles(new Vector2((float)Math.Floor(x), (float)Math.Floor(y)));

		isInited = true;
		if (OnInited != null)
			OnInited();
	}

	void LayTiles(Vector2 center)
	{
		foreach (Tile tile in mTiles.Values)
			tile.gameObject.SetActive(false);

		for (int dx = -1; dx <= 1; dx++)
		{
			for (int dy = -1; dy <= 1; dy++)
			{
				Vector2 tms = center + new Vector2(dx, dy);
				Tile tile;
				if (!mTiles.TryGetValue(tms, out tile))
				{
					tile = new GameObject("Tile_" + tms.x + "_" + tms.y).AddComponent<Tile>();
					tile.transform.SetParent(transform);
					tile.Init(tms, tileSize);
					mTiles.Add(tms, tile);
				}
				tile.transform.position = new Vector3(dx * tileSize.x, 0f, dy * tileSize.y);
				tile.gameObject.SetActive(true);
			}
		}

		mCenterTile = mTiles[center];
	}

	// Fractional TMS tile coordinates of the latest fix (TMS rows count from the south, so +y is north = +z).
	void GetTileCoords(out double x, out double y)
	{
		Vector2 location = GPSReciever.GetInstance().GetLocation();
		double n = Math.Pow(2, zoom);
		double lat = location.x * Math.PI / 180.0;
		x = (location.y + 180.0) / 360.0 * n;
		y = n - (1.0 - Math.Log(Math.Tan(lat) + 1.0 / Math.Cos(lat)) / Math.PI) / 2.0 * n;
	}
}
