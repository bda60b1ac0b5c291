/*
 * Opens a link in the system browser from the inspector field or a passed string.
 */
using UnityEngine;

public class WebLink : MonoBehaviour
{
    public string URL;
    public void OpenUrl()
    {
        Application.OpenURL(URL);
    }

    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }
}
