/*
 * Keeps the results of one Unimgpicker, and Awake attaches its handlers, so Awake must run before
 * ShowPicker. ShowPicker stores the callback, replacing any earlier one, and opens the picker.
 * When a path comes back, the handler saves it, loads that file as a texture through WWW and then
 * calls the stored callback, while a failure only logs its message.
 */
using System;
using UnityEngine;

namespace Kakera
{
    /// <summary>
    /// Opens the gallery through Unimgpicker and keeps the last picture picked.
    /// </summary>
    public class PickerController : MonoBehaviour
    {
        public static PickerController pc;
        [SerializeField] Unimgpicker imagePicker;
        public string lastTexturePath;
        public Texture2D lastTexture;
        Action onPicked;

        void Awake()
        {
            imagePicker.Completed += path =>
            {
                lastTexturePath = path;
                lastTexture = LoadTexture(path);
                onPicked?.Invoke();
            };
            imagePicker.Failed += message => Debug.LogWarning(message);
        }

        public void ShowPicker(Action picked)
        {
            onPicked = picked;
            imagePicker.Show("Select Image", "unimgpicker", 1024);
        }

        public Sprite LoadSpritePath(string path)
        {
            Texture2D texture = LoadTexture(path);
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
        }

        static Texture2D LoadTexture(string path)
        {
            return new WWW("file://" + path).texture;
        }
    }
}
