// Stands in for the publisher SDK's native helper (NEOnlineUnityHelper): the managed side that the
// C trampoline libNEOnlineUnityHelper.so forwards every call to. Sign-in answers with a local guest
// account derived from SystemInfo.deviceUniqueIdentifier; payments are always refused; setData and
// getData keep values in memory. Answers go, on a later frame, to the listener object and method
// as a Unity message, the way the native helper's UnitySendMessage does. Stand-in only: the setting
// GAME_CONFLICT_ID (an environment variable, empty when unset) is answered with each sign-in as the
// other account this one conflicts with ("conflictid" of the user info).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace ZenvaLorSDK
{
	internal static class NEOnlineUnityHelper
	{
		internal struct GuestAccount
		{
			public string m_strId, m_strName, m_strToken;
		}

		const string PAY_REFUSED = "errorCode=3. error message=payment is not available";

		static string s_strLoginObject, s_strLoginMethod;
		static readonly Dictionary<string, string> s_dicData = new Dictionary<string, string>();
		static readonly List<(int, Action)> s_lstLater = new List<(int, Action)>();
		static Pump s_cPump;

		[DllImport("NEOnlineUnityHelper")]
		static extern unsafe void SetManagedHandler(delegate* unmanaged<IntPtr, int, IntPtr, IntPtr> handler);

		[ModuleInitializer]
		internal static unsafe void Register()
		{
			try
			{
				SetManagedHandler(&OnNativeCall);
			}
			catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException || e is BadImageFormatException)
			{
			}
		}

		internal static GuestAccount Guest
		{
			get
			{
				byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes("guest/" + SystemInfo.deviceUniqueIdentifier));
				string id = (BitConverter.ToUInt64(h, 0) % 900000000000UL + 100000000000UL).ToString();
				return new GuestAccount { m_strId = id, m_strName = "Guest" + id.Substring(id.Length - 6), m_strToken = Convert.ToHexString(h, 8, 16).ToLowerInvariant() };
			}
		}

		/// <summary>
		/// Runs the action in the first frame after the present one.
		/// </summary>
		internal static void Later(Action action)
		{
			if (s_cPump == null)
			{
				GameObject go = new GameObject("NEOnlineUnityHelper");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_cPump = go.AddComponent<Pump>();
			}
			s_lstLater.Add((Time.frameCount, action));
		}

		static void Send(string gameObject, string method, Hashtable message)
		{
			string json = Procurios.Public.JSON.JsonEncode(message);
			Later(() =>
			{
				GameObject go = GameObject.Find(gameObject);
				if (go == null)
				{
					Debug.LogWarning("NEOnlineUnityHelper: no object " + gameObject + " to send " + method + " to");
					return;
				}
				go.SendMessage(method, json);
			});
		}

		[UnmanagedCallersOnly]
		static IntPtr OnNativeCall(IntPtr name, int argc, IntPtr argv)
		{
			try
			{
				string[] args = new string[argc];
				for (int i = 0; i < argc; i++)
				{
					args[i] = Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(argv, i * IntPtr.Size));
				}
				string result = Call(Marshal.PtrToStringUTF8(name), args);
				return result == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUTF8(result);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return IntPtr.Zero;
			}
		}

		static string Call(string name, string[] args)
		{
			switch (name)
			{
				case "setLoginListener":
					s_strLoginObject = args[0];
					s_strLoginMethod = args[1];
					return null;
				case "login":
					{
						GuestAccount guest = Guest;
						Hashtable user = new Hashtable { { "id", guest.m_strId }, { "channelid", "guest" }, { "channeluserid", guest.m_strId }, { "username", guest.m_strName }, { "token", guest.m_strToken }, { "productcode", "" }, { "conflictid", Environment.GetEnvironmentVariable("GAME_CONFLICT_ID") ?? string.Empty } };
						Send(s_strLoginObject, s_strLoginMethod, new Hashtable { { "result", "1" }, { "customParams", args[0] }, { "userinfo", user } });
						return null;
					}
				case "logout":
					Send(s_strLoginObject, s_strLoginMethod, new Hashtable { { "result", "0" }, { "customParams", args[0] } });
					return null;
				case "exit":
					Send(args[0], args[1], new Hashtable { { "result", "1" }, { "data", "" } });
					return null;
				case "purchase":
					Send(args[0], args[args.Length - 1], new Hashtable { { "result", "1" }, { "data", PAY_REFUSED } });
					return null;
				case "setData":
					s_dicData[args[0]] = args[1];
					return null;
				case "getData":
					{
						string value;
						return s_dicData.TryGetValue(args[0], out value) ? value : args[1];
					}
			}
			Debug.Log("NEOnlineUnityHelper: " + name + "(" + string.Join(", ", args) + ")");
			return null;
		}

		sealed class Pump : MonoBehaviour
		{
			void Update()
			{
				int frame = Time.frameCount;
				List<(int, Action)> due = s_lstLater.FindAll(e => e.Item1 < frame);
				s_lstLater.RemoveAll(e => e.Item1 < frame);
				foreach ((int, Action) e in due)
				{
					try
					{
						e.Item2();
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				}
			}
		}
	}
}
