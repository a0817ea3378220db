// Stand-in for the Android device behind Unity's Java bridge (AndroidJavaClass, AndroidJavaObject):
// intents are logged instead of started, and the gallery picker hands over the picture named by
// the GALLERY_IMAGE environment variable. It is not Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, string> intentConstants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        protected readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        // Intent setters keep what they are given and return the intent.
        public T Call<T>(string methodName, params object[] args)
        {
            values[methodName == "putExtra" ? (string)args[0] : methodName.Substring(3).ToLowerInvariant()] = args.Last();
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
            {
                Debug.Log("startActivity: " + string.Join(", ", intent.values.Select(v => v.Key + "=" + v.Value)));
            }
        }

        public T GetStatic<T>(string fieldName) =>
            (T)(fieldName == "currentActivity" ? new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") : (object)intentConstants[fieldName]);

        // The gallery picker: copies the picked picture under persistentDataPath and tells the
        // object named Unimgpicker, or tells it that nothing was picked.
        public void CallStatic(string methodName, params object[] args)
        {
            if (className != "com.kakeragames.unimgpicker.Picker" || methodName != "show") return;
            string picked = Environment.GetEnvironmentVariable("GALLERY_IMAGE");
            GameObject receiver = GameObject.Find("Unimgpicker");
            if (string.IsNullOrEmpty(picked) || !File.Exists(picked))
            {
                receiver?.SendMessage("OnFailure", "No image was picked from the gallery");
                return;
            }
            string path = Path.Combine(Application.persistentDataPath, (string)args[1]);
            File.Copy(picked, path, true);
            receiver?.SendMessage("OnComplete", path);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
