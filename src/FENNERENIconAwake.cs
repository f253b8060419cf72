using UnityEngine;

/// <summary>
/// FENNERENIcon awake.
/// </summary>
public class FENNERENIconAwake : MonoBehaviour
{

    /// <summary>
    /// Checks to see if the image is active i.e. current active animation
    /// if not this animation will be disappeared initially
    /// </summary>
    private void Awake()
    {
        print("2121 Awake FENNERENIcovnAwake FENNERENIcovnAwake FENNERENIcovnAwake ");
        if (FindObjectOfType<PersistentScript1>().diactive_icon_renderer)
        {
            GetComponent<Renderer>().enabled = false;
        }
    }
}
