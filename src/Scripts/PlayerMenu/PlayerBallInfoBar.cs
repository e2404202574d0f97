/*
 * Shows the player's wool, silver and gold ball counts, which are stored encoded and passed
 * through Base64Xor.Decode before going into the text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBallInfoBar : MonoBehaviour
{
    [Header("wool ball")]
    [SerializeField]
    private Text woolBallValue;

    [Header("silver ball")]
    [SerializeField]
    private Text silverBallValue;

    [Header("gold ball")]
    [SerializeField]
    private Text goldenBallValue;


    public void UpdateInfo()
    {
        // The dictionary indexer throws if the player info has no entry for that BallType.
        woolBallValue.text = Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.WOOL]);
        silverBallValue.text = Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.SILVER]);
        goldenBallValue.text = Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.GOLD]);
    }
}
