/*
 * Caches its Transform in Awake and calls Move once per frame from Update.
 */
using UnityEngine;

public class Movable : MonoBehaviour 
{
    private Transform mTransform;
    public float offset;

	void Awake()
	{
        mTransform = transform;
	}

    void Update()
    {
        Move();
    }

    void Move()
    {
    }
}
