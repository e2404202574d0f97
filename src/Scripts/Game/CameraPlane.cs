using UnityEngine;

/// <summary>The plane behind the catch view showing the phone camera's picture.</summary>
public class CameraPlane : MonoBehaviour
{
	private WebCamTexture mCameraTexture;

	public void Show()
	{
		gameObject.SetActive(true);
		if (mCameraTexture == null)
		{
			mCameraTexture = new WebCamTexture();
			GetComponent<Renderer>().material.mainTexture = mCameraTexture;
		}
		mCameraTexture.Play();
	}

	public void Hide()
	{
		if (mCameraTexture != null)
			mCameraTexture.Stop();
		gameObject.SetActive(false);
	}
}
