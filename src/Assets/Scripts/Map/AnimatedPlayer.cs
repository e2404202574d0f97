/*
 * Shows the player's marker on the map and raises callbacks: when the marker first appears, when
 * it walks onto a tile other than the world's center tile, and when it is on no known tile at all.
 */
using System;
using UnityEngine;

public class AnimatedPlayer : MonoBehaviour
{
	public Action OnSetActive;
	public Action OnTileChanged;
	public Action OnTileNotFounded;

	private bool isActive;

	public Transform GetTransform()
	{
		return transform;
	}

	/// <summary>Shows the player once it has a place on the map.</summary>
	public void SetActive()
	{
		// Guarded so that OnSetActive fires only on the first call.
		if (!isActive)
		{
			isActive = true;
			gameObject.SetActive(true);
			if (OnSetActive != null)
				OnSetActive();
		}
	}

	public void CheckPosition()
	{
		Tile tile = World.GetInstance().FindTile(transform.position);
		if (tile == null)
		{
			if (OnTileNotFounded != null)
				OnTileNotFounded();
		}
		else if (tile != World.GetInstance().GetCenterTile())
		{
			if (OnTileChanged != null)
				OnTileChanged();
		}
	}
}
