using System;
using System.IO;
using UnityEngine;

/// <summary>
/// File helpers of the caches and saved tables. Failures are logged and reported as false (null
/// for ReadFile), never thrown.
/// </summary>
public static class TsFileUtil
{
	/// <summary>
	/// Name of the file in a song's folder that holds its version.
	/// </summary>
	private static readonly string m_strMusicVersionFile = "version";

	public static bool WriteFile(string _strPath, byte[] _arrData)
	{
		try
		{
			File.WriteAllBytes(_strPath, _arrData);
			return true;
		}
		catch (Exception e)
		{
			Debug.LogWarningFormat("[WriteFile] {0} : {1}", _strPath, e.Message);
			return false;
		}
	}

	/// <summary>
	/// Null when the file does not exist or cannot be read.
	/// </summary>
	public static byte[] ReadFile(string _strPath)
	{
		try
		{
			return File.Exists(_strPath) ? File.ReadAllBytes(_strPath) : null;
		}
		catch (Exception e)
		{
			Debug.LogWarningFormat("[ReadFile] {0} : {1}", _strPath, e.Message);
			return null;
		}
	}

	/// <summary>
	/// Deletes a file, or a folder with all it holds; false when there was nothing to delete.
	/// </summary>
	public static bool DeletePath(string _strPath)
	{
		try
		{
			if (File.Exists(_strPath))
			{
				File.Delete(_strPath);
				return true;
			}
			if (Directory.Exists(_strPath))
			{
				Directory.Delete(_strPath, true);
				return true;
			}
		}
		catch (Exception e)
		{
			Debug.LogWarningFormat("[DeletePath] {0} : {1}", _strPath, e.Message);
		}
		return false;
	}

	public static bool ExistsFile(string _strPath)
	{
		return File.Exists(_strPath);
	}

	/// <summary>
	/// Makes the folder that the file _strFilePath goes in.
	/// </summary>
	public static bool CreateDirectory(string _strFilePath)
	{
		try
		{
			string strDirectory = Path.GetDirectoryName(_strFilePath);
			if (!string.IsNullOrEmpty(strDirectory))
			{
				Directory.CreateDirectory(strDirectory);
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.LogWarningFormat("[CreateDirectory] {0} : {1}", _strFilePath, e.Message);
			return false;
		}
	}

	public static void WriteMusicVersion(string _strDirectory, int _iVersion)
	{
		WriteFile(Path.Combine(_strDirectory, m_strMusicVersionFile), System.Text.Encoding.UTF8.GetBytes(_iVersion.ToString()));
	}

	/// <summary>
	/// 0 when the song has no version file.
	/// </summary>
	public static int ReadMusicVersion(string _strDirectory)
	{
		byte[] arrData = ReadFile(Path.Combine(_strDirectory, m_strMusicVersionFile));
		int iVersion = 0;
		if (null != arrData)
		{
			int.TryParse(System.Text.Encoding.UTF8.GetString(arrData), out iVersion);
		}
		return iVersion;
	}
}
