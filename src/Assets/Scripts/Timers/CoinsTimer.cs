/*
 * A BaseTimer subclass that adds only a serialized Text reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsTimer : BaseTimer
{
    [SerializeField]
    private Text timerText;
}
