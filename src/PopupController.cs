/*
 * Tracks how many popup objects are enabled through one shared static counter.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
    public static int NumPopup;

    private void OnEnable()
    {
        NumPopup += 1;
    }

    private void OnDisable()
    {
        NumPopup -= 1;
    }
}
