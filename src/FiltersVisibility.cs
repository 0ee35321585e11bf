/*
 * Watches this object's vertical position and tells Main to fade the filters in when it rises to
 * 400 and out when it drops below.
 */
using UnityEngine;

public class FiltersVisibility : MonoBehaviour
{
    public Main MainScript;

    public static bool FadeInIsDone;
    public static bool FirstLoadDone;
    private bool InitialFilters = true;

    void Start()
    {
        FirstLoadDone = false;
    }

    void Update()
    {
        // InitialFilters makes each crossing fire once: moving from y 390 to 410 fades in, later
        // frames above 400 do nothing, and a drop to 399 fades out.
        if (gameObject.transform.localPosition.y >= 400 && InitialFilters)
        {
            InitialFilters = false;
            MainScript.FadeInFilters();
        }

        if (gameObject.transform.localPosition.y < 400 && !InitialFilters)
        {
            InitialFilters = true;
            MainScript.FadeOutFilters();
        }
    }
}
