using System.Collections.Generic;

using UnityEngine;

namespace UniStripe {
  public static class MessageParser
  {
    public static Dictionary<string, string> ParseMessage(string message)
    {
      Dictionary<string, string> computed = new Dictionary<string, string>();

      if (string.IsNullOrEmpty(message))
      {
        return computed;
      }

      string[] messageSegments = message.Split(new[] { "&" }, System.StringSplitOptions.None);

      // Segments without '=' are dropped. A repeated key keeps its last value. Only values are
      // URL-unescaped, and keys stay as sent.
      foreach (string segment in messageSegments)
      {
        string[] kvPair = segment.Split(new [] { "=" }, System.StringSplitOptions.None);
        if (kvPair.Length > 1)
        {
          computed[kvPair[0]] = WWW.UnEscapeURL(kvPair[1]);
        }
      }

      return computed;
    }
  }
}
