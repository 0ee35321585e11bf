/*
 * Opens and closes a zoomed photo overlay. ZoomThumbImage fades the PhotoZoom panel in, then turns
 * on the blur and click blocking, then downloads the image into the shared photo. ZoomImageCloseCo
 * reverses these steps. Both use CurrentPage and ZoomedImageURL, which the download checks before
 * it writes the texture.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;

public partial class Main : MonoBehaviour
{

	IEnumerator ZoomImageCloseCo()
	{
		Audio.clip = Click;
		Audio.Play();

		CurrentPage = "Item";
		Camera.main.GetComponent<BlurBehind>().enabled = false;
		GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = false;
			GameObject.Find("PhotoZoom").GetComponent<Animation>().Play("FadeOut");
		// Waits one frame per pass until the fade ends, calling IncreaseFPS each frame.
		while (GameObject.Find("PhotoZoom").GetComponent<Animation>().IsPlaying("FadeOut"))
		{
			OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}
		GameObject.Find("PhotoZoom").GetComponent<CanvasGroup>().blocksRaycasts = false;
		// Clearing the texture means the next zoom shows an empty photo until its own download
		// lands.
		GameObject.Find("PhotoZoom/Background/Outline/ImageMask/Photo").GetComponent<RawImage>().texture = null;

		yield return null;
	}
	IEnumerator ZoomThumbImage(string SKU, string ImageURL)
	{
		CurrentPage = "ZoomImage";
		ZoomedImageURL = ImageURL;
		GameObject.Find("PhotoZoom").GetComponent<Animation>().Play("FadeIn");
		while (GameObject.Find("PhotoZoom").GetComponent<Animation>().IsPlaying("FadeIn"))
		{
			OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}
		// Clearing listeners first keeps repeated zooms from stacking BlurButtonPress handlers.
		GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.RemoveAllListeners();
		GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.AddListener(
			delegate{
				BlurButtonPress("ZoomImage");
			});
		Camera.main.GetComponent<BlurBehind>().enabled = true;
		GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = true;
		GameObject.Find("PhotoZoom").GetComponent<CanvasGroup>().blocksRaycasts = true;
		WWW MyZoomImage = new WWW(ImageURL);
		// Yielding the WWW suspends the coroutine until the request finishes. A zoom closed or
		// followed by another meanwhile, or a failed download, leaves the shared photo alone.
		yield return MyZoomImage;
		if (CurrentPage == "ZoomImage" && ZoomedImageURL == ImageURL && string.IsNullOrEmpty(MyZoomImage.error))
		{
			GameObject.Find("PhotoZoom/Background/Outline/ImageMask/Photo").GetComponent<RawImage>().texture = MyZoomImage.texture;
		}
		MyZoomImage.Dispose();
	}
}
