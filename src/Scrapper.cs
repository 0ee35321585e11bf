using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scrapper : MonoBehaviour
{
    void Start()
    {
        // Example #
        // Items are separated by '-'.
        // ?keywords=iphone-se-mobile-cover

        getItemsStartingFrom("boots", 0);
    }

    /// <summary>
    /// The items text goes into the URL unescaped. Words are joined with '-'.
    /// </summary>
    private void getItemsStartingFrom(string items, int start)
    {
        string URL = "https://m.aliexpress.com/search.htm?keywords=" + items;
        WWW www = new WWW(URL);
        StartCoroutine(initScraping(www, URL, items, start));
    }

    private IEnumerator initScraping(WWW www, string url, string items, int start)
    {
        // This first page is fetched only for the cookie it sets. The cookie and the referer are
        // sent again with the JSON request.
        yield return www;

        // check for errors
        if (string.IsNullOrEmpty(www.error))
        {
            // check header
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("accept", "application/json");
            header.Add("dnt", "1");
            // The indexer throws KeyNotFoundException if the page sets no cookie.
            header.Add("cookie", www.responseHeaders["SET-COOKIE"]);
            header.Add("referer", url);

            // request
            string urlRoot = "https://m.aliexpress.com/search/mainsearch/asy/GetMainSearchDataJson.do?";
            // start is the offset of the first result. With pageSize=20, the next page starts at
            // start + 20.
            string reqParams = "keyword="+items+"&start="+ start + "&freeShipping=false&ignoreSPU=true&onePiece=&pinProductIds=&pop=false&scene=&secondSort=&categoryId=&shipFromCity=&shipFromCountry=&shipFromProvince=&shipToCity=&shipToCountry=&shipToProvince=&attributes=&maxPrice=&minPrice=&spuId=&shoppingCoupon=&firstSort=&pageSize=20&isBigSale=false";
            string reqUrl = urlRoot + reqParams;

            WWW request = new WWW(reqUrl, null, header);

            yield return StartCoroutine(scrape(request));
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    private IEnumerator scrape(WWW www)
    {
        yield return www;

        // check for errors
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("REQ Ok!: " + www.text);
        }
        else
        {
            Debug.Log("REQ Error: " + www.error);
        }
    }
}
