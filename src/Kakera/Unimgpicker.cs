using UnityEngine;

namespace Kakera
{
    public class Unimgpicker : MonoBehaviour
    {
        public delegate void ImageDelegate(string path);
        public delegate void ErrorDelegate(string message);

        IPicker picker =
#if UNITY_ANDROID
            new PickerAndroid();
#else
            new PickerUnsupported();
#endif

        public event ImageDelegate Completed;
        public event ErrorDelegate Failed;

        public void Show(string title, string outputFileName, int maxSize)
        {
            picker.Show(title, outputFileName, maxSize);
        }

        void OnComplete(string path)
        {
            // The handler is copied so an unsubscribe between the check and the call cannot leave
            // it null.
            var handler = Completed;
            if (handler != null)
            {
                handler(path);
            }
        }

        /// <summary>
        /// Reached by name through SendMessage from PickerUnsupported, so renaming it silently
        /// breaks that.
        /// </summary>
        void OnFailure(string message)
        {
            var handler = Failed;
            if (handler != null)
            {
                handler(message);
            }
        }
    }
}
