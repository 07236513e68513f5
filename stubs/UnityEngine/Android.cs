// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI).
// There is no Java runtime: every call answers the default (0, IntPtr.Zero) without throwing; a call
// typed to answer a Java object answers a blank one, as the activity and its services would be there.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Dispose() { }
		static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name) { return IntPtr.Zero; }
		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return 0; }
	}
}
