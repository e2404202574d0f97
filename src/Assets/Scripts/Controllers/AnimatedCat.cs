using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The cat of the catch view: its picture, what it says, its catch or escape.</summary>
public class AnimatedCat : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer catImage;
	[SerializeField]
	private Text phraseText;
	[SerializeField]
	private float phraseTime = 2f;

	public Action OnCatched;
	public Action OnEscaped;

	private static readonly string[] missPhrases = { "cat_2", "cat_3", "cat_4", "miss" };

	public void Init(int id)
	{
		gameObject.SetActive(true);
		catImage.sprite = StaticData.CatImages[id];
		phraseText.gameObject.SetActive(false);
	}

	public void SetPosition(Vector2 pos)
	{
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public void Miss()
	{
		StartCoroutine(Say(missPhrases[UnityEngine.Random.Range(0, missPhrases.Length)], false));
	}

	/// <summary>The cat broke out of the wool sphere: it laughs, then the sphere is back for the next throw.</summary>
	public void Laugh()
	{
		StartCoroutine(Say("cat_1", true));
	}

	public void OnCatch()
	{
		Leave();
		if (OnCatched != null)
			OnCatched();
	}

	public void Escape()
	{
		Leave();
		if (OnEscaped != null)
			OnEscaped();
	}

	void Leave()
	{
		StopAllCoroutines();
		phraseText.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	IEnumerator Say(string key, bool isBallReturned)
	{
		phraseText.text = Localizator.GetTextValue(key);
		phraseText.gameObject.SetActive(true);
		yield return new WaitForSeconds(phraseTime);
		phraseText.gameObject.SetActive(false);
		if (isBallReturned)
			ThrowController.GetInstance().GetCurrentBall().SetDefault();
	}
}
