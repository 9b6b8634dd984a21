// A stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the activity that
// shows the full-screen ads: the class "com.unity3d.player.UnityPlayer" hands out one
// "currentActivity", which keeps the name of each method called on it and shows no ad.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public List<string> calls { get; } = new List<string>();

        public void Call(string methodName, params object[] args) => calls.Add(methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className) => this.className = className;

        public FieldType GetStatic<FieldType>(string fieldName) where FieldType : class =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? currentActivity as FieldType : null;
    }
}
