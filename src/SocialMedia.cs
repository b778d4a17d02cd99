/*
 * Opens the given URL with the platform's default handler.
 */
using UnityEngine;

public class SocialMedia : MonoBehaviour
{
    public void GoToURL(string url)
    {
        Application.OpenURL(url);
    }
}
