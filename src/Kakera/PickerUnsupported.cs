/*
 * Fails every Show request: it logs an error, then sends OnFailure with the same text to a
 * GameObject named Unimgpicker, if one is found.
 */
using UnityEngine;

namespace Kakera
{
    internal class PickerUnsupported : IPicker
    {
        public void Show(string title, string outputFileName, int maxSize)
        {
            var message = "Unimgpicker is not supported on this platform.";
            Debug.LogError(message);

            // GameObject.Find sees only active objects, so if no match exists the failure is only
            // logged.
            var go = GameObject.Find("Unimgpicker");
            if (go != null)
            {
                go.SendMessage("OnFailure", message);
            }
        }
    }
}
