/*
 * Single-method contract that PickerAndroid and PickerUnsupported implement, taking a title, an
 * output file name and a maximum size.
 */
namespace Kakera
{
    interface IPicker
    {
        void Show(string title, string outputFileName, int maxSize);
    }
}
