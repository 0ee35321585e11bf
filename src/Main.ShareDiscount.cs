using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

using Facebook.Unity;


public partial class Main : MonoBehaviour
{
	/// <summary>
	/// Slides the share panel in, then blurs the background and starts the wait that ends in
	/// closing the panel and charging the card.
	/// </summary>
	IEnumerator ShowShareDiscountCo(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone)
	{
		GameObject.Find("ShareDiscountCanvas").GetComponent<Animation>().Play("ShowShareDiscount");
		while (GameObject.Find("ShareDiscountCanvas").GetComponent<Animation>().IsPlaying("ShowShareDiscount"))
		{
			// Coroutines resume after Update, so this call overrides OptimizeFPS's 8 fps idle cap
			// for the current frame and keeps the animation smooth.
			OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}

		Camera.main.GetComponent<BlurBehind>().enabled = true;
		GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = true;

		// This call is not awaited, so this coroutine finishes while the wait runs on.
		StartCoroutine(WaitForShareDiscount(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone));

		yield return null;
	}


	IEnumerator WaitForShareDiscount(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone)
	{
		// Checks the flag once per frame. The share callback or ShareDiscountRefused sets it.
		while (!ShareDiscountCompleted)
		{
			yield return null;
		}

		if (ShareDiscountSucceeded)
		{
			// Sharing adds ten percentage points on top of the spin result.
			ExtraDiscount = ExtraDiscount + 10;

			GameObject.Find("DiscountWheelCanvas/Box/Discount").GetComponent<Text>().text = "$" + ((TotalPrice) * (ExtraDiscount / 100)).ToString("F2", CultureInfo.InvariantCulture);

			// Both outcomes close the panel and so lead to ChargeCard. Only ExtraDiscount and the
			// label differ.
			HideShareDiscount(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone);
		}
		else
		{
			HideShareDiscount(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone);
		}
	}


	public void ShareDiscountRefused()
	{
		ShareDiscountCompleted = true;
		ShareDiscountSucceeded = false;
	}


	public void HideShareDiscount(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone)
	{
		ShareDiscountCompleted = true;

		StartCoroutine(HideShareDiscountCo(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone));
	}


	/// <summary>
	/// Removes the blur first, then hides the panel, then fades the wheel box back in. The card is
	/// charged only after both animations finish.
	/// </summary>
	IEnumerator HideShareDiscountCo(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone)
	{
		Camera.main.GetComponent<BlurBehind>().enabled = false;
		GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = false;

		GameObject.Find("ShareDiscountCanvas").GetComponent<Animation>().Play("HideShareDiscount");
		while (GameObject.Find("ShareDiscountCanvas").GetComponent<Animation>().IsPlaying("HideShareDiscount"))
		{
			OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}

		GameObject.Find("DiscountWheelCanvas/Box").GetComponent<Animation>().Play("FadeIn");
		while (GameObject.Find("DiscountWheelCanvas/Box").GetComponent<Animation>().IsPlaying("FadeIn"))
		{
			OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}

		// The charge uses whatever ExtraDiscount holds at this point.
		ChargeCard(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone);


		yield return null;
	}


	public void ShareForDiscount()
	{
		GameObject.Find("ShareDiscountCanvas/Panel/Share").GetComponent<Button>().interactable = false;

		System.Uri url = new System.Uri("http://www.shop.example");
		System.Uri imageUrl = new System.Uri("http://www.shop.example/mobile_app/images/facebook_ad.png");
		// The share result arrives later, in ShareForDiscountCallback, which enables the button again.
		FB.ShareLink(url, "Zenrerel", "Shopping -> Simplified", imageUrl, ShareForDiscountCallback);
	}


	/// <summary>
	/// Only a non-empty RawResult with no error and no cancellation counts as shared. Every branch
	/// sets ShareDiscountCompleted, so the wait in WaitForShareDiscount always ends.
	/// </summary>
	protected void ShareForDiscountCallback (IResult result)
	{
		GameObject.Find("ShareDiscountCanvas/Panel/Share").GetComponent<Button>().interactable = true;
		if (result == null)
		{
			ShareDiscountCompleted = true;
		}
		else if (!string.IsNullOrEmpty(result.Error))
		{
			ShareDiscountCompleted = true;
			ShareDiscountSucceeded = false;
		}
		else if (result.Cancelled)
		{
			ShareDiscountCompleted = true;
			ShareDiscountSucceeded = false;
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			ShareDiscountCompleted = true;
			ShareDiscountSucceeded = true;
		}
		else
		{
			ShareDiscountCompleted = true;
			ShareDiscountSucceeded = false;
		}
	}


	public void GotoStore()
	{
		Application.OpenURL("market://details?id=com.teltazo.zenrerel");
	}
}
