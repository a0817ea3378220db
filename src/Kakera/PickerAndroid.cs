/*
 * Forwards each Show call to a static Java method through Unity's Android bridge, passing title,
 * output file name and maximum size unchanged.
 */
using UnityEngine;

namespace Kakera
{
    internal class PickerAndroid : IPicker
    {
        static readonly string PickerClass = "com.kakeragames.unimgpicker.Picker";

        public PickerAndroid()
        {
        }

        public void Show(string title, string outputFileName, int maxSize)
        {
            // The using block releases the Java class reference as soon as the static call
            // returns.
            using (var cls = new AndroidJavaClass(PickerClass))
            {
                cls.CallStatic("show", title, outputFileName, maxSize);
            }
        }
    }
}
