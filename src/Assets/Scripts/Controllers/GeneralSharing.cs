using System.IO;
using UnityEngine;

/// <summary>
/// Singleton. Hands a picture and a text to the phone's share. The share itself is a phone service
/// that is not part of the game: the picture is written as a PNG under persistentDataPath and the
/// file path and text are handed on through the log.
/// </summary>
public class GeneralSharing : MonoBehaviour
{
    private static GeneralSharing _instance;

    private Texture2D mImage;

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    public static GeneralSharing GetInstance()
    {
        return _instance;
    }

    public void SetImage(Texture2D image)
    {
        mImage = image;
    }

    public void OnShareTextWithImage(string text)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        string path = Path.Combine(Application.persistentDataPath, "share.png");
        File.WriteAllBytes(path, mImage.EncodeToPNG());

        Debug.Log("Share: " + path + " " + text.Replace("\n", " "));
    }
}
