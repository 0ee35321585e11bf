using UnityEngine;

namespace UniStripe
{
  public class UniStripeBridge
  {
    private static AndroidJavaClass _stripe;

    /// <summary>
    /// Must run before CreateToken, which uses _stripe set here. On platforms other than Android,
    /// both methods do nothing.
    /// </summary>
    public static void StripeInit(string publishableKey)
    {
      if (Application.platform == RuntimePlatform.Android)
      {
        _stripe = new AndroidJavaClass("com.onevcat.UniStripe.UniStripe");
        _stripe.CallStatic("_StripeInit", publishableKey);
      }
    }

    public static void CreateToken(string cardString, string uuid)
    {
      if (Application.platform == RuntimePlatform.Android)
      {
        _stripe.CallStatic("_CreateToken", cardString, uuid);
      }
    }
  }
}
