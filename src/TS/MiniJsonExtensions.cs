/*
 * Adds extension methods that encode ArrayList, Hashtable and string dictionaries to JSON with
 * MiniJSON, and decode JSON strings back, returning null on failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace TS
{
	public static class MiniJsonExtensions
	{
		// model to json
		public static string toJson( this ArrayList obj )
		{
			return MiniJSON.jsonEncode( obj );
		}
		public static string toJson( this Hashtable obj )
		{
			return MiniJSON.jsonEncode( obj );
		}
		public static string toJson( this Dictionary<string, string> obj )
		{
			return MiniJSON.jsonEncode( obj );
		}

		// json parsing
		public static ArrayList arrayListFromJson( this string json )
		{
			try
			{
				// The as cast also gives null, without logging, when the decoded value is not an
				// ArrayList.
				return MiniJSON.jsonDecode( json ) as ArrayList;
			}
			catch (Exception)
			{
				// Logs the raw input, not the exception, so the exception's message is dropped.
				Debug.LogError(json);
				return null;
			}
		}
		
		public static Hashtable hashtableFromJson( this string json )
		{
			try
			{
				return MiniJSON.jsonDecode( json ) as Hashtable;
			}
			catch (Exception)
			{
				Debug.LogError(json);
				return null;
			}
		}
	}
}
