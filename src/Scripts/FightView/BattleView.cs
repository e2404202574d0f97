/*
 * Plays the fight animation. Awake records each cat's start position, SetDefault restores the look
 * before the fight, Run restarts the animator from the beginning, and Stop hands the end of the
 * fight to BattleController.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleView : MonoBehaviour {

  [SerializeField]
  private RectTransform[] catsTransform;
  [SerializeField]
  private GameObject fightButton;
  [SerializeField]
  private GameObject fightCloud;
  [SerializeField]
  private GameObject fightBall;

  private List<Vector2> catsDefaultPosition;
  private Animator fightAnim;

  private void Awake()
  {
    fightAnim = GetComponent<Animator>();
    catsDefaultPosition = new List<Vector2>();

    for (int i = 0; i < catsTransform.Length; i++)
    {
      catsDefaultPosition.Add(catsTransform[i].anchoredPosition);
    }
  }

  public void SetDefault()
  {
    fightAnim.enabled = false;
    fightButton.SetActive(true);
    fightCloud.SetActive(false);
    fightBall.SetActive(false);

    for (int i = 0; i < catsTransform.Length; i++) {
      catsTransform[i].anchoredPosition = catsDefaultPosition[i];
      catsTransform[i].gameObject.SetActive(true);
    }
  }

  public void Run() {
    fightAnim.enabled = true;
    // Rebind resets the animator to its default state, so a second fight plays from the start
    // rather than from where the last one stopped.
    fightAnim.Rebind();
    fightAnim.SetTrigger("fallBall");
  }

  public void Stop() {
    BattleController.GetInstance().OnBattleEnded();
  }
}
