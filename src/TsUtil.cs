using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using AssetBundles;
#if UNITY_1_0_0_ENABLE
#else
using System.Net;
#endif

public static class TsUtil
{
	#region Properties
	public static System.Text.StringBuilder TsString { get { m_strBuilder.Remove(0, m_strBuilder.Length); return m_strBuilder; } }
	
	private static System.Text.StringBuilder				m_strBuilder	= new System.Text.StringBuilder(1024);									//!< 공용 스트링 빌더
	private static System.Diagnostics.Stopwatch				m_cStopwatch	= new System.Diagnostics.Stopwatch();									//!< 공용 스탑 워치
	private static readonly string							m_strOffline	= "Offline";															//!< 오프라인 상태일때 사용
	private static readonly string							m_str4G			= "4G";																	//!< 4G 상태일때 사용
	private static readonly string							m_strWifi		= "WiFi";																//!< Wifi 상태일때 사용
	
	#endregion

	public static string Format(string strMessage, params object[] args) { var builded = TsString; builded.AppendFormat(strMessage, args); return builded.ToString(); }	
	public static void LogError(string strMessage, params object[] args) { Verify(false, Format(strMessage, args)); }
	public static void LogWarning(string strMessage, params object[] args){}
	public static void Log(string strMessage, params object[] args) {}
	public static void LogErrorFromServer(int iErrorCode, string strMessage = "")
	{
		string strLog = string.Empty;
#if !SERVICE_APP
		switch ((eErrorCode)iErrorCode)
		{
			case eErrorCode.TimeOut: strLog = "시간이 초과되었습니다. 다시 시도해주세요."; break;
		}
#endif

		if(false == string.IsNullOrEmpty(strMessage))
		{
			strLog = strMessage;
		}
		LogError(strLog);
	}

	public static ArgumentException GetExceptionMsg(string strMessage, params object[] args) { return new ArgumentException(Format(strMessage, args)); }

	public static T ErrorReturn<T>(T tReturnValue, string strMessage, params object[] args)
	{
		LogError(strMessage, args);

		return tReturnValue;
	}

	public static void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// 캐쉬 클리어
	/// </summary>
	public static void ClearCache()
	{
		Caching.CleanCache();
	}

	/// <summary>
	/// 게임에 저장된 DB 싹 밀어버림
	/// </summary>
	public static void ClearAll()									
	{
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Version.ToString());

		ClearSelected();

		Caching.CleanCache();
		EncryptedPlayerPrefs.DeleteAll();
		EncryptedPlayerPrefs.Save();
	}

	/// <summary>
	/// 다운로드한 파일 싹 밀어버림
	/// </summary>
	public static void DeleteAllDownloadedFile()
	{
		SGT.File.ClearCache();
	}

	/// <summary>
	/// 게임에 저장한 특정 DB 만 밀어버림
	/// </summary>
	public static void ClearSelected()									
	{
		Caching.CleanCache();

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Uptime.ToString());	

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_NotifyGuestLogin.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_NoticeTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserInfoTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserMusicTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_AlbumInfoTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_AlbumTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicInfoTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_ScoreDataTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicRankTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_ChallengeMissionListTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_AvatarListTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserAvatarTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_LocalPushTable.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_TitleListTable.ToString());

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_UpdateScore.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_BuyMusic.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_UserGP.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_RecentMusicList.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_ADDownloadMusicList.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_AvatarIndex.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_Favorite.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Renewal_TitleIndex.ToString());

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_SelectedCountry.ToString());

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_SNSID.ToString());

		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_NoticeDontShowDay.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UpdateChallengeMissionListDay.ToString());
		EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UpdatePostBoxDay.ToString());
		
		EncryptedPlayerPrefs.Save();
	}

	public static void ClearSelected_Before_254(int _iReservedVersion, int _iCheckVersion)
	{
		// buy = 1 변경 되고 2.5.4 이전에 구매한 곡 표시가 잘못되는 경우가 존재함으로 캐쉬 날림.
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if(false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserMusicTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}
	public static void ClearSelected_Before_270(int _iReservedVersion, int _iCheckVersion)
	{
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if (false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				SGT.Global.bClearSelected_Before_270 = true;

				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserInfoTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}
	public static void ClearSelected_Before_274(int _iReservedVersion, int _iCheckVersion)
	{
		// 2.7.4 이전 버전에 MissionClear 정보가 리스트 Count 만큼 곡을 진행했다는 연출이 되서 캐쉬 밀어버림
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if(false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}

	public static void ClearSelected_Before_280(int _iReservedVersion, int _iCheckVersion)
	{
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if (false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserInfoTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_DefaultSettingTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}

	public static void ClearSelected_Before_284(int _iReservedVersion, int _iCheckVersion)
	{
		// 2.8.4 이전 버전에 서버에서 새로 받을 결과(userMusicInfoReturn)를 로컬에서 사용중이다.
		// Music 정보를 서버에서 새로 받기 때문에 userMusicInfoReturn 정보 필요없다.
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if (false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Uptime.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserMusicTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_AvatarListTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}

	public static void ClearSelected_Before_300(int _iReservedVersion, int _iCheckVersion)
	{
		if (0 <= _iReservedVersion && _iReservedVersion <= _iCheckVersion)
		{
			if (false == EncryptedPlayerPrefs.HasKey(_iCheckVersion.ToString()))
			{
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_Uptime.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_MusicTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserMusicTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_UserInfoTable.ToString());
				EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_DefaultSettingTable.ToString());
				EncryptedPlayerPrefs.SetInt(_iCheckVersion.ToString(), 1);
			}
		}
	}

	/// <summary>
	/// 잘못된 국적레시.
	/// </summary>
	/// <param name="_strCountryCode"></param>
	private static void OnEventCountryCode(string _strCountryCode)
	{
		Debug.LogFormat("[OnEventCountryCode] {0}", _strCountryCode);

		if (false == _strCountryCode.Equals(eCountry.KR.ToString()))
		{
			TsMonoSingleton<TsPPMembershipManager>.Instance.ResetPublisherPolicy();
		}
	}

	/// <summary>
	/// Downlaod/Cache 폴더에 해당 파일 무결성을 체크함
	/// </summary>
	/// <param name="_strFileName"></param>
	/// <param name="_eAssetBundleType"></param>
	/// <param name="_eMusicAssetType"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFile(string _strFileName, eAssetBundleType _eAssetBundleType, TsMusicAssetType _eMusicAssetType = TsMusicAssetType.None)
	{
		string strDownloadURL = SGT.File.GetAssetBundleDownloadURL(_strFileName, _eAssetBundleType, _eMusicAssetType);
		HttpRequestCreator cUserCreator = new HttpRequestCreator();
		WebRequest cRequest = cUserCreator.Create(new Uri(strDownloadURL));
		cRequest.Method = "HEAD";

		long lTargetFileSize = 0;
		long lFileSize = 0;

		using (System.Net.WebResponse response = cRequest.GetResponse())
		{
			lTargetFileSize = response.ContentLength;
		}
		
		lFileSize = SGT.File.GetFileSize(_strFileName, _eAssetBundleType, _eMusicAssetType);

		if (lTargetFileSize == 0 || lFileSize == 0)
		{
			return false;
		}

		if (lTargetFileSize != lFileSize)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// HEAD 요청 웹 서버를 통해 해당 파일 사이즈를 구함
	/// </summary>
	/// <param name="_strFileName"></param>
	/// <param name="_eAssetBundleType"></param>
	/// <param name="_eMusicAssetType"></param>
	/// <returns></returns>
	public static long GetDownloadFileSize(string _strFileName, eAssetBundleType _eAssetBundleType, TsMusicAssetType _eMusicAssetType = TsMusicAssetType.None)
	{
		string strDownloadURL = SGT.File.GetAssetBundleDownloadURL(_strFileName, _eAssetBundleType, _eMusicAssetType);
		HttpRequestCreator cUserCreator = new HttpRequestCreator();
		WebRequest cRequest = cUserCreator.Create(new Uri(strDownloadURL));
		cRequest.Method = "HEAD";
		
		long lTargetFileSize = 0;

		using (System.Net.WebResponse response = cRequest.GetResponse())
		{
			lTargetFileSize = response.ContentLength;
		}

		return lTargetFileSize;
	}

	/// <summary>
	/// Downlaod/Cache 폴더에 해당 파일 무결성을 체크함
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFileByAllTypeInMusic(TsMusicItemData _cMusicItemData)
	{
		if(null == _cMusicItemData)
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.PlayData))
		{
			return false;
		}

		if (true == _cMusicItemData.m_bUseMovie)
		{
			if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA))
			{
				return false;
			}
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.Image))
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.WideImage))
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.PreListening))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	///  Downlaod/Cache 폴더에 해당 파일 무결성을 체크함 / BGA 폴더 선택 사항
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <param name="_bCheckBGA"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFileByAllTypeInMusic(TsMusicItemData _cMusicItemData, bool _bCheckBGA)
	{
		if(null == _cMusicItemData)
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.PlayData))
		{
			return false;
		}

		if (true == _bCheckBGA)
		{
			if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA))
			{
				return false;
			}
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.Image))
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.WideImage))
		{
			return false;
		}

		if(false == IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.PreListening))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Download/Cache 폴더에 해당 파일 무결성을 체크함
	/// BGA 폴더 사용 가능 여부 체크
	/// </summary>
	/// <param name="musicIdx"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFileByAllTypeInMusic(int musicIdx)
	{
		MusicData cMusicData = GetMusicData(musicIdx);
		MusicInfoData cMusicInfoData = GetMusicInfoData(musicIdx);

		if (null == cMusicData)
		{
			return false;
		}

		if (eMusicLoadType.None == cMusicData.musicLoadType)
		{
			return true;
		}

		return IsValidDownloadFileByAllTypeInMusic(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
	}

	/// <summary>
	/// Downlaod/Cache 폴더에 해당 파일 무결성을 체크함
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFileByMusicBGA(TsMusicItemData _cMusicItemData)
	{
		if(null == _cMusicItemData)
		{
			return false;
		}

		return IsValidDownloadFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA);
	}

	/// <summary>
	/// Downlaod/Cache 폴더에 해당 파일 무결성을 체크함
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <returns></returns>
	public static bool IsValidDownloadFileByBGA(TsMusicItemData _cMusicItemData)
	{
		if (null == _cMusicItemData)
		{
			return false;
		}

		return IsValidDownloadFile(_cMusicItemData.m_strBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
	}

	/// <summary>
	/// string to Enum / 스트링을 인덱스에 해당하는 인덱스에 해당하는 Enum 으로 변환
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="_strTypeName"></param>
	/// <param name="args"></param>
	/// <returns></returns>
	public static T FormatStringToEnum<T>(string _strTypeName, params object[] args){ return StringToEnum<T>(TsUtil.Format(_strTypeName, args)); }	// Error 남는 다면 할당된 기본값 리턴

	/// <summary>
	/// string to Enum / 스트링을 인덱스에 해당하는 인덱스에 해당하는 Enum 으로 변환
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="_strTypeName"></param>
	/// <returns></returns>
	public static T StringToEnum<T>(string _strTypeName)
	{
		_strTypeName = _strTypeName.Replace(" ", string.Empty);				// 스트링에 공백이 들어간 경우 변환 불가

		if (string.IsNullOrEmpty(_strTypeName) || false == Enum.IsDefined(typeof(T), _strTypeName))
		{
			TsUtil.LogWarning("[Not Defined " + typeof(T) + " ] " + _strTypeName);
			return default(T);
		}
		else
		{
			return (T)Enum.Parse(typeof(T), _strTypeName);
		}
	}

	/// <summary>
	/// string to enum / 스트링을 인덱스에 해당하는 인덱스에 해당하는 Enum 으로 변환
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="strEnum"></param>
	/// <param name="strErrorLog"></param>
	/// <returns></returns>
	public static T StringToEnum<T>(string strEnum, string strErrorLog)
	{
		strEnum = strEnum.Replace(" ", string.Empty);				// 스트링에 공백이 들어간 경우 변환 불가
		if (string.IsNullOrEmpty(strEnum) || false == Enum.IsDefined(typeof(T), strEnum))
		{
			TsUtil.LogError("{0}(Enum:{1})", strErrorLog, strEnum);
		}
		return (T)Enum.Parse(typeof(T), strEnum);
	}

	public static string ObjectToString(object _cObject)
	{
		if(null == _cObject)
		{
			return null;
		}

		BinaryFormatter cBinaryFormatter = new BinaryFormatter();
		MemoryStream cMemoryStream = new MemoryStream();
		cBinaryFormatter.Serialize(cMemoryStream, _cObject);
		return Convert.ToBase64String(cMemoryStream.GetBuffer());
	}

	public static object StringToObject(string _strValue)
	{
		if(string.IsNullOrEmpty(_strValue))
		{
			return null;
		}

		BinaryFormatter cBinaryFormatter = new BinaryFormatter();
		MemoryStream cMemoryStream = new MemoryStream(Convert.FromBase64String(_strValue));
		object cObject = cBinaryFormatter.Deserialize(cMemoryStream);
		return cObject;
	}
	
	/// <summary>
	/// Enum 값을 돌림, LINQ 용도
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="pLambda"></param>
	public static void ForeachToEnum<T>(Action<T> pLambda) 
	{
		foreach (T value in Enum.GetValues(typeof(T)))
		{
			pLambda(value);
		}
	}

	public static void ForeachToList<T>(List<T> list, Action<T> pLambda) 
	{
		if(null == list)
		{
			return;
		}

		foreach (T value in list)
		{
			pLambda(value);
		}
	}

	public static void ForeachToListOfBreak<T>(List<T> list, bool bBreakCondition, Func<T, bool> pLambda)
	{
		if (null == list)
		{
			return;
		}

		foreach (T value in list)
		{
			if (bBreakCondition == pLambda(value))
			{
				break;
			}
		}
	}

	public static void ForeachToDic<TKey, TValue>(Dictionary<TKey, TValue> dic, Action<TKey, TValue> pLambda) 
	{
		if(null == dic)
		{
			return;
		}

		foreach (KeyValuePair<TKey, TValue> kvp in dic)
		{
			pLambda(kvp.Key, kvp.Value);
		}
	}

	/// <summary>
	/// 안전하게 tween event Play() / change delay time.off custom event key.
	/// </summary>
	/// <param name="_goObject">필수</param>
	/// <param name="_strEventName">기본적으로 on, off 사용 이외에 key를 파라매터로 넣어줄 수 있음.</param>
	public static bool SafePlayiTweenEvent(GameObject _goObject, string _strEventName, float fDelay = 0f)
	{
		if (null == _goObject || false == _goObject.activeInHierarchy || true == string.IsNullOrEmpty(_strEventName))
		{
			return false;
		}

		iTweenEvent cTweenEvent = iTweenEvent.GetEvent(_goObject, _strEventName);
		if (null == cTweenEvent || false == cTweenEvent.enabled)
		{
			return false;
		}

		if (true == cTweenEvent.Values.ContainsKey("delay"))
		{
			cTweenEvent.Values["delay"] = 0f < fDelay ? fDelay : cTweenEvent.Values["delay"];
		}

		cTweenEvent.Stop();
		cTweenEvent.Play();
		return true;
	}

	/// <summary>
	/// 안전하게 tween event Stop()
	/// </summary>
	/// <param name="_goObject">필수</param>
	/// <param name="_strEventName">기본적으로 on, off 사용 이외에 key를 파라매터로 넣어줄 수 있음.</param>
	public static bool SafeStopiTweenEvent(GameObject _goObject, string _strEventName)
	{
		if (null == _goObject || false == _goObject.activeInHierarchy || true == string.IsNullOrEmpty(_strEventName))
		{
			return false;
		}

		iTweenEvent cTweenEvent = iTweenEvent.GetEvent(_goObject, _strEventName);
		if (null == cTweenEvent || false == cTweenEvent.enabled)
		{
			return false;
		}

		cTweenEvent.Stop();
		return true;
	}


	/// <summary>
	/// 컨테이너 내부에 값이 존재하는 경우 처음 인덱스 반환
	/// </summary>
	/// <typeparam name="Key"></typeparam>
	/// <typeparam name="Value"></typeparam>
	/// <param name="dic"></param>
	/// <param name="defaultVal"></param>
	/// <returns></returns>
	public static Key FirstKey<Key, Value>(Dictionary<Key, Value> dic, Key defaultVal)
	{
		foreach (var item in dic)
		{
			return item.Key;
		}

		return defaultVal;
	}

	/// <summary>
	/// 컨테이너 내부에 값이 존재하는 경우 ramdom 인덱스를 가져옴
	/// </summary>
	/// <typeparam name="Key"></typeparam>
	/// <typeparam name="Value"></typeparam>
	/// <param name="dic"></param>
	/// <param name="defaultVal"></param>
	/// <returns></returns>
	public static Key RandomKey<Key, Value>(Dictionary<Key, Value> dic, Key defaultVal)
	{
		if(null == dic)
		{
			return defaultVal;
		}

		if(0 == dic.Count)
		{
			return defaultVal;
		}

		System.Random random = new System.Random();
		return dic.ToList()[random.Next(0, dic.Count)].Key;
	}

	public static void TestRandomTrue()
	{
		List<bool> listBoolTest = new List<bool>();
		float fCheckValue = 0.3f;

		for (int i = 0; i < 1000; i++)
		{
			listBoolTest.Add(RandomTrue(fCheckValue));
		}
		
		int shootingCount = listBoolTest.Count(
		e =>
		{
			bool type = true;
			return e == type;
		});

		int nTotalCount = listBoolTest.Count();
		float percent = (float)shootingCount / nTotalCount;

		Log("  RandomTrue(" + fCheckValue + "); result ratio [" + percent + "], true count [" + shootingCount + "], total  count [" + nTotalCount + "]");
	}

	/// <summary>
	/// 확률 리턴
	/// </summary>
	/// <param name="p"></param>
	/// <returns></returns>
	public static bool RandomTrue(float p)
	{
		return UnityEngine.Random.Range(0f, 1f) <= p;
	}

	/// <summary>
	/// 확률 리턴
	/// </summary>
	/// <param name="p"></param>
	/// <returns></returns>
	public static bool RandomFalse(float p)
	{
		return TsUtil.RandomTrue(1f - p);
	}

	public static T RandomW<T>(List<T> values, List<float> weights)
	{
		if (null == values || values.Count == 0) { return default(T); }
		if (null == weights || weights.Count == 0) { return TsUtil.RandomN(values); }

		List<float> subsums = new List<float>(weights.Count);
		float maxWeight = weights.Aggregate(0f, (acc, f) => { acc += f; subsums.Add(acc); return acc; });
		float r = UnityEngine.Random.Range(0f, maxWeight);
		int index = subsums.FindIndex(f => r < f);

		return values[index];
	}

	public static T RandomOneW<T>(List<T> values, List<float> weights)
	{
		if (null == values || values.Count == 0) { return default(T); }
		if (null == weights || weights.Count == 0) { return TsUtil.RandomN(values); }

		//weights가 모두 0이면 return
		float totalWeight = 0;
		foreach (var weight in weights) { totalWeight += weight; }
		if (totalWeight == 0) { return default(T); }

		//weights 1개만 true로 만든다.
		List<T> rewardValues = new List<T>();
		List<float> rewardWeights = new List<float>();
		for (int i = 0; i < weights.Count; i++)
		{
			if (weights[i] == 0) { continue; }

			rewardValues.Add(values[i]);
			rewardWeights.Add(weights[i] / totalWeight);
		}

		//RandomW로 뽑는다.
		return TsUtil.RandomW(rewardValues, rewardWeights);
	}

	public static T RandomN<T>(List<T> values)
	{
		if(null == values || values.Count == 0)
		{
			return default(T);
		}

		int iRand = (int)UnityEngine.Random.Range(0f, (float)values.Count);
		if (iRand == values.Count) { iRand = values.Count - 1; }

		return values[iRand];
	}

	public static int	RandomRange(int _iMin, int _iMax)	{ if(_iMin == _iMax) { return _iMin; }	return UnityEngine.Random.Range(_iMin, _iMax + 1); }						// 최소 < 랜덤 값 <= 최대
	public static int	RandomRangeForContainerIndex(int _iMin, int _iMax)	{ if(_iMin == _iMax) { return _iMin; }	return UnityEngine.Random.Range(_iMin, _iMax); }	// 최소 <= 콘테이너 인덱스 값 < 최대

	public static float	RandomRange(float _fMin, float _fMax) { if (_fMin == _fMax) { return _fMin; } return UnityEngine.Random.Range(_fMin, _fMax); }
	public static Vector3 RandomVector(float fMin, float fMax)
	{
		return RandomVector(fMin, fMax, fMin, fMax, fMin, fMax);
	}

	public static Vector3 RandomVector(float fMinX, float fMaxX, float fMinY, float fMaxY, float fMinZ, float fMaxZ)
	{
		return new Vector3(TsUtil.RandomRange(fMinX, fMaxX), TsUtil.RandomRange(fMinY, fMaxY), TsUtil.RandomRange(fMinZ, fMaxZ));
	}

	/// <summary>
	/// 무작위 인덱스 생성
	/// </summary>
	/// <param name="_iCount"></param>
	public static List<int> RandomIndex(int _iCount)
	{
		List<int> listIndex = new List<int>();
		List<int> listRandom= new List<int>();

		for (int i = 0; i < _iCount; i++)
		{
			listRandom.Add(i);
		}

		while (0 < listRandom.Count)
		{
			int iRandom = UnityEngine.Random.Range(0, listRandom.Count);
			listIndex.Add(listRandom[iRandom]);
			listRandom.RemoveAt(iRandom);
		}

		return listIndex;
	}

	public static void PollingToEvent(float prev, Func<float> getter, Action<float, float> onChange)
	{
		float cur = getter();
		if (prev != cur)
		{
			onChange(prev, cur);
		}
	}

	#region UUID
	public static string GetGUID()
	{
		return Guid.NewGuid().ToString();
	}

	public static string GetDeviceUUID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static string GetDeviceModel()
	{
		return SystemInfo.deviceModel;
	}

	public static string GetDeviceType()
	{
		return SystemInfo.deviceType.ToString();
	}
	
	public static string GetUUID(eJoinType _eJoinType)
	{
		switch (_eJoinType)
		{
			// UUID의 경우 중국에서 사용될 시리얼 번호를 요청
			case eJoinType.Guest:		return UnityEngine.SystemInfo.deviceUniqueIdentifier;
			case eJoinType.BBM:			return SGT.API.BBMID;
			case eJoinType.Facebook:	return SGT.API.FacebookID;
			case eJoinType.PmangPlus:	return SGT.API.PmangPlusID;
			case eJoinType.ZenvaLor:		return ZenvaLorSDK.NEOnlineUserAddON.GetCommonUserId(SGT.API.User);
			default:					return UnityEngine.SystemInfo.deviceUniqueIdentifier;
		}
	}	

	public static string GetSnsID(eJoinType _eJoinType)
	{
		switch (_eJoinType)
		{
			case eJoinType.Guest:
				break;
			case eJoinType.BBM:			return SGT.API.BBMID;
			case eJoinType.Facebook:	return SGT.API.FacebookID;
			case eJoinType.PmangPlus:	return SGT.API.PmangPlusID;
			case eJoinType.ZenvaLor:		return ZenvaLorSDK.NEOnlineUserAddON.GetCommonUserId(SGT.API.User);
		}

		return string.Empty;
	}

	public static string GetAccessToken(eJoinType _eJoinType)
	{
		switch (_eJoinType)
		{
			case eJoinType.Guest:
				break;
			case eJoinType.BBM:			return string.Empty;
			case eJoinType.Facebook:	return SGT.API.FacebookAccessToken;
			case eJoinType.PmangPlus:	return SGT.API.PmangPlusAccessToken;
			case eJoinType.ZenvaLor:		return ZenvaLorSDK.NEOnlineUserAddON.TS2Token(SGT.API.User);
		}

		return string.Empty;
	}
	#endregion UUID

	#region DateTime

	/// <summary>
	/// Ticks 기준으로 만료 시간을 체크
	/// </summary>
	/// <param name="_strExpirationTime"></param>
	/// <returns></returns>
	public static bool IsExpiration(string _strExpirationTime)
	{
		string strNowTicks = TsUtil.GetNowTicks();
		Debug.LogFormat("[_strExpirationTime : strNowTicks] {0} : {1}", _strExpirationTime, strNowTicks);

		int iCompareTo = _strExpirationTime.CompareTo(GetNowTicks());
		return (1 == iCompareTo) ? false : true;
	}

	public static string GetNowTicks()
	{
		return DateTime.Now.Ticks.ToString();
	}

	/// <summary>
	/// 다음 만료시간을 리턴
	/// </summary>
	/// <returns></returns>
	public static string GetNextExpirationTime()
	{
		DateTime currentDateTime = DateTime.Now;							// 현재 시간 구하기
		DateTime nextDateTime = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 4, 0, 0);		// 현재 날짜의 4시
		nextDateTime = nextDateTime.AddDays(1);									// 현재 날짜 + 1 계산 : 현재 날짜의 4시 다음날
		return nextDateTime.Ticks.ToString();
	}

	/// <summary>
	/// UniversalTime 을 리턴
	/// </summary>
	/// <returns></returns>
	public static string GetNowUniversalTime()
	{
		Debug.LogFormat("[DateTime.Now.ToUniversalTime().ToString(\"yyyy-MM-dd HH:mm:ss\")] {0}", DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"));
		return DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// GetNowYearMonthDay 을 리턴
	/// </summary>
	/// <returns></returns>
	public static string GetNowYearMonthDay()
	{
		Debug.LogFormat("[DateTime.Now.ToString(\"yyyy-MM-dd\")] {0}", DateTime.Now.ToString("yyyy-MM-dd"));
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	#endregion DateTime

	#region Assert
	public static void CheckMissingComponent()
	{
		// GameObject 리스트를 가져옴
		UnityEngine.Object[] listObject = Resources.FindObjectsOfTypeAll(typeof(GameObject));

		foreach (UnityEngine.Object obj in listObject)
		{
			GameObject go = obj as GameObject;
			if (null == go)
			{
				continue;
			}

			// GameObject 에서 Component 리스트를 가져옴
			Component[] comps = go.GetComponents<Component>();

			// Component 인스턴스가 null인 경우 MissingComponent가 있는 것이므로 에디터 로그를 찍음
			foreach (Component c in comps)
			{
				if (null == c)
				{
					TsUtil.LogError("MissingComponent!!(GameObject{0})", obj.name);
				}
			}
		}
	}

	public static void EditorPauseOfToggle(bool bToggle)
	{
	}

	public static void ContainsDictionary<TKey, TValue>(Dictionary<TKey, TValue> dicContainer, TKey tKey)
	{
		// 초기화 되지 않은 경우 컨테이너 생성(key : value)
		if (false == dicContainer.ContainsKey(tKey))
		{
			dicContainer[tKey] = default(TValue);
		}
	}

	public static bool IsNull<T>(T value)
	{
		if (EqualityComparer<T>.Default.Equals(value, default(T)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 조건상황이 만족 못할 경우 로그찍고 익셉션
	/// </summary>
	/// <param name="condition"></param>
	public static void Assert(bool condition)
	{
		if (false == condition)
		{
			throw new System.Exception();
		}
	}

	public static void Assert(bool condition, string log)
	{
		if (false == condition)
		{
			UnityEngine.Debug.Log(log);
			throw new System.Exception();
		}
	}

	public static void Assert(bool condition, string strMessage, params object[] args)
	{
		if (false == condition)
		{
			UnityEngine.Debug.Log(string.Format(strMessage, args));
			throw new System.Exception();
		}
	}

	/// <summary>
	/// 조건상황이 만족 못해도 중단하지 않을 경우 로그만 찍기
	/// </summary>
	/// <param name="condition"></param>
	public static void Verify(bool condition)
	{
		if (false == condition)
		{
		}
	}

	public static void Verify(bool condition, string log)
	{
		if (false == condition)
		{
			UnityEngine.Debug.Log(log);
		}
	}

	public static void Verify(bool condition, string strMessage, params object[] args)
	{
		if (false == condition)
		{
			UnityEngine.Debug.Log(TsUtil.Format(strMessage, args));
		}
	}
	#endregion Assert

	#region File & Directory Business
	/// <summary>
	/// 해당 경로 이하의 모든 파일 리스트만 탐색.
	/// </summary>
	/// <param name="strPath"> 파일 리스트를 탐색할 경로</param>
	/// <param name="pCallBack">"특정 파일 이름/ 경로 이름 으로 필터링한다."처럼 구현 가능</param>
	public static void Search(string strPath, Action<FileInfo> pCallBack)
	{
		System.IO.DirectoryInfo pRoot = new System.IO.DirectoryInfo(strPath);

		SearchFiles(pRoot, pCallBack);
		SearchDirs(pRoot, pCallBack);
	}

	private static void SearchDirs(System.IO.DirectoryInfo pDirInfo, Action<FileInfo> pCallBack)
	{
		System.IO.DirectoryInfo[] pDirInfoList = pDirInfo.GetDirectories();
		foreach (var pChildDirInfo in pDirInfoList)
		{
			SearchFiles(pChildDirInfo, pCallBack);
			SearchDirs(pChildDirInfo, pCallBack);
		}
	}

	private static void SearchFiles(System.IO.DirectoryInfo pDirInfo, Action<FileInfo> pCallBack)
	{
		System.IO.FileInfo[] arrFiles = pDirInfo.GetFiles();
		foreach (var pfile in arrFiles)
		{
			pCallBack(pfile);
		}
	}
	#endregion File & Directory Business

	#region Encrypt
	public static string Encrypt(string toEncrypt, string key = "12345678901234567890123456789012")
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

		var rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;

		var cTransform = rDel.CreateEncryptor();
		var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	public static string Decrypt(string toDecrypt, string key = "12345678901234567890123456789012")
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

		var rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;

		var cTransform = rDel.CreateDecryptor();
		var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
	#endregion Encrypt

	#region Util
	public static void ImageFontUtil(int number, ref UISprite[] spriteList, string filename_subfix)
	{
		string num_string = number.ToString();
		TsUtil.Assert((num_string.Length <= spriteList.Length));

		char[] num_char = num_string.ToCharArray();

		for (int i = 0; i < spriteList.Length; i++)
		{
			if (i >= num_char.Length)
			{
				spriteList[i].enabled = false;
			}
			else
			{
				spriteList[i].enabled = true;
				spriteList[i].spriteName = filename_subfix + num_char[(num_char.Length) - (i + 1)];
			}
		}
	}

	public static void ImageFontUtil(int number, ref UISprite[] spriteList, string filename_subfix, ref UISprite commaSprite)
	{
		string num_string = number.ToString();
		TsUtil.Assert((num_string.Length <= spriteList.Length));

		if (commaSprite)
		{
			if (num_string.Length > 3)
				commaSprite.enabled = true;
			else
				commaSprite.enabled = false;
		}

		char[] num_char = num_string.ToCharArray();

		for (int i = 0; i < spriteList.Length; i++)
		{
			if (i >= num_char.Length)
			{
				spriteList[i].enabled = false;
			}
			else
			{
				spriteList[i].enabled = true;
				spriteList[i].spriteName = filename_subfix + num_char[(num_char.Length) - (i + 1)];
			}
		}
	}

	public static void Activate(GameObject _goTarget, bool _bActive)
	{
		if (null != _goTarget)
		{
			_goTarget.SetActive(_bActive);
		}
	}

	public static void ActivateCollider(BoxCollider _collider, bool _bActive)
	{
		if (null != _collider)
		{
			_collider.enabled = _bActive;
		}
	}
	public static void StartTweenScale(GameObject _goTarget)
	{
		TweenScale tween_scale = _goTarget.GetComponent<TweenScale>();
		if (null != tween_scale)
		{
			tween_scale.ResetToBeginning();
			tween_scale.PlayForward();
		}
	}

	public static void StartStopWatch()
	{
		m_cStopwatch.Reset();
		m_cStopwatch.Start();
	}

	public static TimeSpan StopStopWatch()
	{
		m_cStopwatch.Stop();
		return m_cStopwatch.Elapsed;
	}

	/// <summary>
	/// Label의 왼쪽 Position값. pivot에 상관없이 0,0,0이 기준.
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="pivot">참조하고 싶은 위치의 킷값</param>
	/// <returns>왼쪽 Position값</returns>
	public static float GetLabelLeftPosition(UIWidget obj)
	{
		float _val = 0.0f;
		switch (obj.pivot)
		{
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.BottomLeft:
				_val = 0.0f;
				break;
			case UIWidget.Pivot.Center:
				_val = -0.5f;
				break;
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.BottomRight:
				_val = -1.0f;
				break;
		}

		return obj.gameObject.transform.localPosition.x + obj.width * _val;
	}
	
	/// <summary>
	/// Label의 오른쪽 Position값. pivot에 상관없이 0,0,0이 기준.
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="pivot">참조하고 싶은 위치의 킷값</param>
	/// <returns>오른쪽 Position값</returns>
	public static float GetLabelRightPosition(UIWidget obj)
	{
		float _val = 0.0f;
		switch (obj.pivot)
		{
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.BottomLeft:
				_val = 1.0f;
				break;
			case UIWidget.Pivot.Center:
				_val = 0.5f;
				break;
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.BottomRight:
				_val = 0.0f;
				break;
		}

		return obj.gameObject.transform.localPosition.x + obj.width * _val;
	}

	/// <summary>
	/// 리스트 내에 존재하는 Label을 Pivot기준으로 배치시킨다.
	/// </summary>
	/// <param name="pivot">기준 Pivot</param>
	/// <param name="_labels">리스트 내에 존재하는 Label</param>
	/// <param name="_offset">리스트 내 Label의 공간 크기</param>
	/// <param name="targetpos">기준 위치</param>
	public static void SetLabelsAtPos(UIWidget.Pivot pivot, List<UIWidget> _labels, List<float> _offsets, Vector3 targetpos)
	{
		float total_width = 0;
		float xpos = 0;
		float startXpos = 0;
		float xPivot = 0;

		switch (pivot)
		{
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.BottomLeft:
				xPivot = 0.0f;
				break;
			case UIWidget.Pivot.Center:
				xPivot = -0.5f;
				break;
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.BottomRight:
				xPivot = -1.0f;
				break;
		}

		int order_count = _labels.Count;

		for (int i = 0; i < order_count; i++)
		{
			UIWidget _label = _labels[i];

			if (_label.GetComponent<UILabel>() != null && _label.GetComponent<UILabel>().overflowMethod != UILabel.Overflow.ResizeFreely)
			{
				_label.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
			}

			_label.pivot = UIWidget.Pivot.Left;

			float _offset = 0f;
			if (i < _offsets.Count)
				_offset = _offsets[i];

			total_width += (_label.width * _label.transform.localScale.x + _offset);					//width
		}

		startXpos = total_width * xPivot + targetpos.x;
		total_width = 0;

		for (int i = 0; i < order_count; i++)
		{
			UIWidget _label = _labels[i];

			float _offset = 0f;
			if (i < _offsets.Count)
				_offset = _offsets[i];

			xpos = startXpos + total_width;

			_label.transform.localPosition = new Vector3(xpos, _label.transform.localPosition.y, _label.transform.localPosition.z);
			total_width += (_label.width * _label.transform.localScale.x + _offset);								//wdith
		}
	}

	/// <summary>
	/// 두개의 Label을 가운데 정렬 시킨다. pivot이 좌 우에 맞는 Label이 맞는지 확인.
	/// </summary>
	/// <param name="_pos"></param>
	/// <param name="_label1"></param>
	/// <param name="_label2"></param>
	/// <param name="fSpace"></param>
	/// <param name="_align"></param>
	public static void SituateTwoLabel(Vector3 _pos, UILabel _label1, UILabel _label2, float fSpace = 0, NGUIText.Alignment _align = NGUIText.Alignment.Center)
	{
		if (_label1.overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_label1.overflowMethod = UILabel.Overflow.ResizeFreely;
		}
		if (_label2.overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_label2.overflowMethod = UILabel.Overflow.ResizeFreely;
		}

		float _total = _label1.width + _label2.width + fSpace;
		float _d1 = 0f;
		float _d2 = 0f;
		float _d3 = 0f;
		switch (_label1.pivot)
		{
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.BottomLeft:
				_d1 = -0.5f;
				break;
			case UIWidget.Pivot.Center:
				_d1 = 0f;
				break;
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.BottomRight:
				_d1 = 0.5f;
				break;
		}

		switch (_label2.pivot)
		{
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.BottomLeft:
				_d2 = -0.5f;
				break;
			case UIWidget.Pivot.Center:
				_d2 = 0f;
				break;
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.BottomRight:
				_d2 = 0.5f;
				break;
		}

		switch (_align)
		{
			case NGUIText.Alignment.Left:
				_d3 = 0.5f;
				break;
			case NGUIText.Alignment.Center:
				_d3 = 0;
				break;
			case NGUIText.Alignment.Right:
				_d3 = -0.5f;
				break;
		}

		_label1.transform.localPosition = new Vector3(_pos.x + (_d1 * _label1.width) - (0.5f * _label2.width) - (0.5f * fSpace) + (_d3 * _total), _pos.y, _pos.z);
		_label2.transform.localPosition = new Vector3(_pos.x + (_d2 * _label2.width) + (0.5f * _label1.width) + (0.5f * fSpace) + (_d3 * _total), _pos.y, _pos.z);
	}

	/// <summary>
	/// Label인 스트 프론트 배뎌시를 따라 object를 배치시킨다.
	/// </summary>
	/// <param name="_label">기준 Label</param>
	/// <param name="_goMove">배치 할 오브젝트</param>
	/// <param name="fSpace">Label과의 거리</param>
	public static void MoveObjectByLabelFrontPosition(UILabel _label, GameObject _goMove, float fSpace)
	{
		if (_label.overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_label.overflowMethod = UILabel.Overflow.ResizeFreely;
			_label.MakePixelPerfect();
		}
		if (_goMove.GetComponent<UILabel>() != null && _goMove.GetComponent<UILabel>().overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_goMove.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
		}

		float _pos = GetLabelLeftPosition(_label) - fSpace;
		_goMove.transform.localPosition = new Vector3(_pos, _goMove.transform.localPosition.y, _goMove.transform.localPosition.z);
	}

	/// <summary>
	/// Label인스트 백 배치를 따라 object를 배치시킨다.
	/// </summary>
	/// <param name="_label">기준 Label</param>
	/// <param name="_goMove">배치 할 오브젝트</param>
	/// <param name="fSpace">Label과의 거리</param>
	public static void MoveObjectByLabelBackPosition(UILabel _label, GameObject _goMove, float fSpace)
	{
		if (_label.overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_label.overflowMethod = UILabel.Overflow.ResizeFreely;
			_label.MakePixelPerfect();
		}
		if (_goMove.GetComponent<UILabel>() != null && _goMove.GetComponent<UILabel>().overflowMethod != UILabel.Overflow.ResizeFreely)
		{
			_goMove.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
		}

		float _pos = GetLabelRightPosition(_label) + fSpace;
		_goMove.transform.localPosition = new Vector3(_pos, _goMove.transform.localPosition.y, _goMove.transform.localPosition.z);
	}

	public static void SetUISpriteNameInAtlasSets(ref UISprite _sprite, string _name, ref UIAtlas[] sets)
	{
		if (null == sets)
		{
			return;
		}

		if (null == _sprite.atlas || false == _sprite.atlas.GetListOfSprites().Contains(_name))
		{
			foreach (UIAtlas atlas in sets)
			{
				if (null == atlas)
				{
					continue;
				}

				if (atlas.GetListOfSprites().Contains(_name))
				{
					_sprite.atlas = atlas;
					_sprite.spriteName = _name;
					return;
				}
			}
		}

		_sprite.spriteName = _name;
		return;
	}

	/// <summary>
	/// 이벤트 함수에 등록된 모든 함수를 해제 시킨다.
	/// </summary>
	/// <param name="eventDelegate">등록 해제 할 이벤트 함수.</param>
	public static void ClearDelegateSubscribers<T>(ref T eventDelegate) where T : Delegate
	{
		if (eventDelegate.GetInvocationList().Length != 0)
		{
			int _len = eventDelegate.GetInvocationList().Length;
			foreach (Delegate handler in eventDelegate.GetInvocationList())
			{
				eventDelegate = (T)Delegate.Remove(eventDelegate, handler);
			}
		}
	}
	#endregion Util

	#region Factory
	public static bool GetUIPrefab<T>(ref T gameObj, string szPath, GameObject trParent) where T : MonoBehaviour
	{
		return false;
	}

	public static bool GetUIPrefab(ref GameObject gameObj, string szPath, GameObject trParent)
	{
		return false;
	}
	#endregion Factory

	#region Text
	public static string GetStringOnlyKorean(string _strText)
	{
		// [^가-힣] : 단지 한글만 추출
		return Regex.Replace(_strText, @"[^가-힣]", string.Empty);
	}

	public static string GetStringOnlyEnglish(string _strText)
	{
		return Regex.Replace(_strText, @"[^a-zA-Z]", string.Empty);
	}

	public static bool IsValidString(string _strText)
	{
		string strPattern = @"^[a-zA-Z0-9가-힣]*$";
		return Regex.IsMatch(_strText, strPattern);
	}

	public static List<string> StringSplit(string origin, string delimiter) 
	{
		List<string> ret = new List<string>();
		for (int oldpos = 0; ; )
		{
			int pos = origin.IndexOf(delimiter, oldpos);
			if (-1 == pos)
			{
				int len = origin.Length - oldpos;
				ret.Add(origin.Substring(oldpos, len));
				break;
			}

			ret.Add(origin.Substring(oldpos, pos - oldpos));
			oldpos = pos + delimiter.Length;
		}
		return ret;
	}

	public static byte[] GetBytes(string bitString)
	{
		byte[] retval = Enumerable.Range(0, bitString.Length / 8).
		Select(pos => Convert.ToByte(bitString.Substring(pos * 8, 8), 2)).
		ToArray();

		System.Collections.Generic.List<byte> byteList = new List<byte>();

		for (int j = retval.Length - 1; j >= 0; j--)
		{
			byteList.Add(retval[j]);
		}

		return byteList.ToArray();
	}

	public static string ToBitString(System.Collections.BitArray bits)
	{
		var sb = new StringBuilder();

		for (int i = bits.Count - 1; i >= 0; i--)
		{
			char c = bits[i] ? '1' : '0';
			sb.Append(c);
		}

		return sb.ToString();
	}
	#endregion Text

	#region Authorization
	public static NetworkReachability GetInternetReachability()
	{
		return Application.internetReachability;
	}

	public static string GetInternetReachability_String()
	{
		switch (Application.internetReachability)
		{
			case NetworkReachability.NotReachable:		return m_strOffline;
			case NetworkReachability.ReachableViaCarrierDataNetwork:	return m_str4G;
			case NetworkReachability.ReachableViaLocalAreaNetwork:		return m_strWifi;
		}

		return string.Empty;
	}
	#endregion Authorization

	#region Movie
	public static void PlayMovie(string _strMovieName, FullScreenMovieControlMode _eControlMode = FullScreenMovieControlMode.CancelOnInput)
	{
		string strPath = string.Format("Movie/{0}", _strMovieName);
		Debug.LogFormat("[strPath] {0}", strPath);
		Handheld.PlayFullScreenMovie(strPath, Color.black, _eControlMode, FullScreenMovieScalingMode.AspectFill);
	}
	#endregion Movie

	#region Link
	public static void OpenURL(string _strURL)
	{
		Application.OpenURL(_strURL);
	}

	public static void OpenAppLink(string _strURL)
	{
		Debug.LogFormat("[OpenAppLink] {0}", _strURL);
		if(RuntimePlatform.Android == Application.platform)
		{
			OpenAppLinkAndroid(_strURL);								// 안드로이드 인앱 실행
		}
		else if(RuntimePlatform.IPhonePlayer == Application.platform)
		{
			OpenAppLinkIOS(_strURL);									// 아이폰 인앱 실행
		}
		else
		{
			OpenURL(_strURL);
		}
	}

	private static void OpenAppLinkIOS(string url)
	{
	}

	public static string GetZenvaLorChannelId_Android()
	{
		string strVal = string.Empty;
#if UNITY_ANDROID
		using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			var packageName = activity.Call<string>("getPackageName");
			using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
			{
				int PERMISSION_GRANTED = packageManager.GetStatic<int>("GET_META_DATA");

				using (AndroidJavaObject info = packageManager.Call<AndroidJavaObject>("getApplicationInfo", packageName, PERMISSION_GRANTED))
				using (AndroidJavaObject dict = info.Get<AndroidJavaObject>("metaData"))
				{
					strVal = dict.Call<string>("getString", "com.snowfish.channelid");
				}
			}
		}
#endif

		Debug.LogFormat("[[[[ com.snowfish.channelid ]]]] {0}", strVal);
		return strVal;
	}

	public static int GetZenvaLorSubChannelId_Android()
	{
		int iVal = 0;
#if UNITY_ANDROID
		using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			var packageName = activity.Call<string>("getPackageName");
			using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
			{
				int PERMISSION_GRANTED = packageManager.GetStatic<int>("GET_META_DATA");

				using (AndroidJavaObject info = packageManager.Call<AndroidJavaObject>("getApplicationInfo", packageName, PERMISSION_GRANTED))
				using (AndroidJavaObject dict = info.Get<AndroidJavaObject>("metaData"))
				{
					iVal = dict.Call<int>("getInt", "com.sub.channelid");
				}
			}
		}
#endif

		Debug.LogFormat("[[[[ com.sub.channelid ]]]] {0}", iVal);

		return iVal;
	}

	private static void OpenAppLinkAndroid(string url)
	{
		string packageName = string.Empty;
		var start = url.IndexOf("com.");
		if(-1 == start)
		{
			OpenURL(url);
			return;
		}

		packageName = url.Substring(start);

		string realPackageName = packageName;
#if UNITY_ANDROID
		using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
		{
			AndroidJavaObject launchIntent = null;
			try
			{
				launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", realPackageName);
			}
			catch (Exception)
			{
				//ignore
			}
			if (launchIntent == null)
			{
				Application.OpenURL("market://details?id=" + realPackageName);
			}
			else
			{
				activity.Call("startActivity", launchIntent);
			}
		}
#endif
	}

	public static bool PossibleInternet()
	{
		var result = GetHtmlFromUri("http://google.com");

		if (result == string.Empty)
		{
			Debug.Log("Connection Not Found");
			return false;
		}

		if (result.Contains("schema.org/WebPage"))
		{
			Debug.Log("Connection Found");
			return true;
		}

		return true;
	}

	private static string GetHtmlFromUri(string resource)
	{
		Uri uri = new Uri(resource);
		string html = string.Empty;
		var req = (HttpWebRequest)HttpWebRequest.Create(uri);
		req.Timeout = 2000;

		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;
	}
	#endregion Link

	private static readonly eLanguage[] s_langList = new eLanguage[]
	{
			eLanguage.EN,
			eLanguage.ZH_CHS,
			eLanguage.JA,
	};
	
	#region Localization
	public static eLanguage GetSystemLanguage()
	{
		eLanguage eLang = eLanguage.ZH_CHS;

		switch (Application.systemLanguage)
		{
			case SystemLanguage.English:
				eLang = eLanguage.EN;
				break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				eLang = eLanguage.ZH_CHS;
				break;
			default:
				eLang = eLanguage.ZH_CHS;
				break;
		}

		return eLang;
	}

	public static string GetLanguageToString(eLanguage _eLanguage)
	{
		return GetSystemString(_eLanguage, eSystemStringType.System_Language);
	}

	public static eLanguage GetStringToLanguage(string _strSettingLanguage)
	{
		eLanguage eLang = eLanguage.EN;

		switch (_strSettingLanguage)
		{
			case "English":
				eLang = eLanguage.EN;
				break;
			case "한국어":
				eLang = eLanguage.KO;
				break;
			case "Bahasa indonesia":
				eLang = eLanguage.ID;
				break;
			case "日本語":
				eLang = eLanguage.JA;
				break;
			case "中文":
				eLang = eLanguage.ZH_CHS;
				break;
			case "中文(繁體)":
				eLang = eLanguage.ZH_CHT;
				break;
			case "Portugues":
				eLang = eLanguage.PT;
				break;
			case "Español":
				eLang = eLanguage.ES;
				break;
			case "العربية":
				eLang = eLanguage.AR_XA;
				break;
			case "русский":
				eLang = eLanguage.RU;
				break;
			case "Deutsch":
				eLang = eLanguage.DE;
				break;
			default:
				eLang = eLanguage.EN;
				break;
		}

		return eLang;
	}

	public static string GetSystemString(eSystemStringType _eSystemStringType)
	{
		SystemStringTable cTable = SGT.Table.GetTable<SystemStringTable>();
		if (null == cTable)
		{
			return string.Empty;
		}
		return cTable.GetString(_eSystemStringType);
	}

	public static string GetSystemString(eLanguage _eLanguage, eSystemStringType _eSystemStringType)
	{
		SystemStringTable cTable = SGT.Table.GetTable<SystemStringTable>();
		if (null == cTable)
		{
			return string.Empty;
		}
		return cTable.GetString(_eLanguage, _eSystemStringType);
	}

	public static string GetSystemString(eDifficulty _eDifficulty)
	{
		switch(_eDifficulty)
		{
			case eDifficulty.BASIC:		return GetSystemString(eSystemStringType.ZenvaLor_13000001);
			case eDifficulty.PRO:		return GetSystemString(eSystemStringType.ZenvaLor_13000002);
			case eDifficulty.LEGEND:	return GetSystemString(eSystemStringType.ZenvaLor_13000003);
			case eDifficulty.EXTRA:		return GetSystemString(eSystemStringType.ZenvaLor_13000004);
			default:					return GetSystemString(eSystemStringType.ZenvaLor_13000001);
		}
	}

	/// <summary>
	/// 서수값 리턴함수.
	/// 사용법) TsUtil.DislayOrdinal(currentRank, out ascription, out rank);
	/// footer.localPosition = new Vector3(header.localPosition.x + header.printedSize.x, footer.localPosition.y, footer.localPosition.z);
	/// </summary>
	/// <param name="number">서수</param>
	/// <param name="header">숫자부분</param>
	/// <param name="footer">서수부분</param>
	public static void GetOrdinal(ulong number, out string header, out string footer)
	{
		header = number.ToString();
		if (0 <= number && number <= 3)
		{
			switch (number)
			{
				case 0: footer = string.Empty; return;
				case 1: footer = "st"; return;
				case 2: footer = "nd"; return;
				case 3: footer = "rd"; return;
			}
		}
		footer = "th";
	}

	public static void DislayOrdinal(UILabel header, UILabel footer, ulong number, float detailPos = 0f)
	{
		string strHeader = string.Empty;
		string strFooter = string.Empty;

		GetOrdinal(number, out strHeader, out strFooter);
		header.text = strHeader;
		footer.text = strFooter;
		
		Vector3 vecSuperScript = header.transform.localPosition;
		vecSuperScript.x += header.printedSize.x;
		vecSuperScript.y = vecSuperScript.y - header.printedSize.y / 2 + footer.printedSize.y / 2;
		vecSuperScript.y += detailPos;
		footer.transform.localPosition = vecSuperScript;
	}

	/// <summary>
	/// 입력으로 오는 숫자를 숫자 가운데 .(드)을 표현해주는 스트링을 반환해준다.
	/// </summary>
	/// <param name="number">입력으로 오는 숫자.</param>
	/// <param name="dotPos">.(도트) 표현위치. 0이면 표현하지 않는다.</param>
	/// <returns>입력으로 오는 숫자를 숫자 가운데 .(드)을 표현해주는 스트링</returns>
	public static string GetNumberDot(ulong number, uint dotPos = 1000)
	{
		StringBuilder strNumber = new StringBuilder();

		if (0 != dotPos)
		{
			ulong val = number;
			int iDigits = (dotPos - 1).ToString().Length;
			do
			{
				ulong remain = val % dotPos;
				val = val / dotPos;
				strNumber.Insert(0, 0 != val ? remain.ToString().PadLeft(iDigits, '0') : remain.ToString());

				if (0 != val)
				{
					strNumber.Insert(0, ".");
				}
			} while (0 != val);
		}

		return strNumber.ToString();
	}

	#endregion Localization

	/// <summary>
	/// Load types of the music table; a local song ships with the client.
	/// </summary>
	public static class MusicLoadType
	{
		public const eMusicLoadType Local = eMusicLoadType.Local;
	}

	public enum eItemBuyType
	{
		IAP,		//!< 인앱 결제
		GP,			//!< GP
		CP,			//!< CP
		MP
	}
	public static bool IsDisplayGold(TsMusicItemData itemData)
	{
		switch (itemData.m_eGoodsBuyType)
		{
			case eGoodsBuyType.AD_GP:
			case eGoodsBuyType.AD_CP:
			case eGoodsBuyType.AD_CP_Package:
				return false;
			default:
				return true;
		}
	}

	#region ADID
	public static string GetADIDAsync()
	{
#if UNITY_2018_1_OR_NEWER
		Application.RequestAdvertisingIdentifierAsync(
			(string advertisingId, bool trackingEnabled, string error) =>
			{
				Debug.Log("advertisingId " + advertisingId + " " + trackingEnabled + " " + error);
			}
		);
#endif
		return string.Empty;
	}

	public static void LoadAsyncCountryFlag_ForceResources(eCountry _eCountry, Action<Texture> _onComplete)
	{
		SGT.Data.LoadAsync_ForceResources<Texture>(TsPath.GetPathOfCountryFlag(_eCountry), _onComplete);
	}
	#endregion

	#region Update
	/// <summary>
	/// 업데이트 필요여부를 반환한다.
	/// 기존에 파일이 없는 경우 false를 반환
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <returns></returns>
	public static bool CheckNeedUpdate(TsMusicItemData _cMusicItemData)
	{
		if (null == _cMusicItemData)
		{
			return false;
		}

		if (eMusicLoadType.None == _cMusicItemData.m_eMusicLoadType)
		{
			return false;
		}

		if(false == TsMonoSingleton<TsCacheFileManager>.Exists)
		{
			return false;
		}

		int iServerVersion = SGT.File.LoadMusicVersion(_cMusicItemData.m_strMusicName);
		int iClientVersion = _cMusicItemData.m_iMusicVersion;
		if (iServerVersion < iClientVersion)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 업데이트 필요여부를 반환한다.
	/// 기존에 파일이 없는 경우 false를 반환
	/// </summary>
	/// <param name="_cMusicItemData"></param>
	/// <returns></returns>
	public static bool CheckNeedUpdate(ref TsMusicItemData _cMusicItemData)
	{
		if (null == _cMusicItemData)
		{
			return false;
		}

		if (eMusicLoadType.None == _cMusicItemData.m_eMusicLoadType)
		{
			return false;
		}

		if (false == TsMonoSingleton<TsCacheFileManager>.Exists)
		{
			return false;
		}

		int iServerVersion = SGT.File.LoadMusicVersion(_cMusicItemData.m_strMusicName);
		int iClientVersion = _cMusicItemData.m_iMusicVersion;
		if (iServerVersion < iClientVersion)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 업데이트 필요여부를 반환한다.
	/// 기존에 파일이 없는 경우 false를 반환
	/// </summary>
	/// <param name="_cMusicData"></param>
	/// <returns></returns>
	public static bool CheckNeedUpdate(ref MusicData _cMusicData)
	{
		if (null == _cMusicData)
		{
			return false;
		}

		if (eMusicLoadType.None == _cMusicData.musicLoadType)
		{
			return false;
		}

		if (false == TsMonoSingleton<TsCacheFileManager>.Exists)
		{
			return false;
		}

		int iServerVersion = SGT.File.LoadMusicVersion(_cMusicData.strCDNPath);
		int iClientVersion = _cMusicData.iMusicVersion;
		if (iServerVersion < iClientVersion)
		{
			return true;
		}

		return false;
	}
	#endregion

	#region Use Rank
	//!< 서수 이름을 붙여서 랭크 리턴
	public static string GetRankWithSuffix(long _lRank)
	{
		string strSuffix = string.Empty;

		if (-1 <= _lRank && _lRank <= 3)
		{
			switch (_lRank)
			{
				case -1:
				case 0:
					return GetSystemString(eSystemStringType.ZenvaLor_13000025);
				case 1:
					strSuffix = "ST";
					break;
				case 2:
					strSuffix = "ND";
					break;
				case 3:
					strSuffix = "RD";
					break;
			}
		}
		else if (11 <= _lRank && _lRank <= 13) { strSuffix = "TH"; }
		else
		{
			long lastDigit = _lRank % 10;

			if (lastDigit >= 1 && lastDigit <= 3)
			{
				switch (lastDigit)
				{
					case 1: strSuffix = "ST"; break;
					case 2: strSuffix = "ND"; break;
					case 3: strSuffix = "RD"; break;
				}
			}
			else
			{
				strSuffix = "TH";
			}
		}

		return string.Format("{0:D1}{1}", _lRank, strSuffix);
	}
	public static string GetRankWithSuffix(int _iRank) { return GetRankWithSuffix((long)_iRank); }
	#endregion	// Use Rank

	public static string GetMyNicknameOrID()
	{
		string strNicknameOrID = string.Empty;

		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (null == cUserInfoTable)
		{
			return string.Empty;
		}

		UserInfoData cUserInfo = cUserInfoTable.GetUserInfoData();
		if (null == cUserInfo)
		{
			return string.Empty;
		}

		if (false == string.IsNullOrEmpty(cUserInfo.strUserNickname))
		{
			strNicknameOrID = cUserInfo.strUserNickname;
		}
		else
		{
			strNicknameOrID = cUserInfo.strUserID;
		}

		return strNicknameOrID;
	}

	public static void UnloadLocalAssetBundle(ref TsMusicItemData _cMusicItemData)
	{
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PlayData, _cMusicItemData.m_strMusicName);
		AssetBundleManager.ForceUnloadAssetBundle(strBundleName);

		strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.PreListening, _cMusicItemData.m_strMusicName);
		AssetBundleManager.ForceUnloadAssetBundle(strBundleName);

		strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strMusicName);
		AssetBundleManager.ForceUnloadAssetBundle(strBundleName);

		strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, _cMusicItemData.m_strMusicName);
		AssetBundleManager.ForceUnloadAssetBundle(strBundleName);

	}

	public static string Base64Encoding(string encodingStr, Encoding encoding = null)
	{
		if (null == encoding)
		{
			encoding = Encoding.UTF8;
		}

		return Convert.ToBase64String(encoding.GetBytes(encodingStr));
	}

	public static string Base64Decoding(string decodingStr, Encoding encoding = null)
	{
		if (null == encoding)
		{
			encoding = Encoding.UTF8;
		}

		return encoding.GetString(Convert.FromBase64String(decodingStr));
	}

	/// <summary>
	/// UserInfo 테이블에 있는 Credit값을 가져온다.
	/// </summary>
	/// <returns></returns>
	public static int GetUserCredit()
	{
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (null == cUserInfoTable)
		{
			return 0;
		}
		return cUserInfoTable.GetUserCredit();
	}

	public static bool IsMultiMySong(int musicIdx, out UserMusicData userMusicData)
	{
		userMusicData = GetUserMusicData(musicIdx);

		return null != userMusicData && ePurchaseType.None != userMusicData.purchaseType && ePurchaseType.Purchased <= userMusicData.purchaseType;
	}

	public static bool IsMySong(int musicIdx, out UserMusicData userMusicData)
	{
		userMusicData = null;

		MusicData cMusicData = GetMusicData(musicIdx);
		if (null != cMusicData)
		{
			switch (cMusicData.goodsBuyType)
			{
				case eGoodsBuyType.AD_GP:
				case eGoodsBuyType.AD_CP:
				case eGoodsBuyType.AD_CP_Package:
					// 광고 곡은 무조껀 미구매
					break;
				default:
					UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
					if (null != cUserMusicTable)
					{
						if (cUserMusicTable.DicUserMusicTable.TryGetValue(musicIdx, out userMusicData))
						{
							return ePurchaseType.Purchased <= userMusicData.purchaseType;
						}
					}
					break;
			}
		}

		return false;
	}
	
	public static void LogDownloadMusicTerm(string _strMusicName, float _fDownloadTerm)
	{
		if (false == TsMonoSingleton<TsAnalyticsManager>.Exists)
		{
			return;
		}

		long lFileSize = SGT.File.GetFileSize_Music(_strMusicName, TsMusicAssetType.PlayData);
		Debug.LogFormat("[FileSize] {0} : {1}Bytes", _strMusicName, lFileSize);

		string strFileSize = string.Format("{0}({1}Bytes)", _strMusicName, lFileSize);
		long lDownloadTerm = (long)(_fDownloadTerm * 1000f);
		SGT.Analytics.LogEvent("Performance", "Download_Term(Bytes_ms)", strFileSize, lDownloadTerm);
	}

	/// <summary>
	/// 이메일 패턴 체크
	/// </summary>
	/// <param name="_strEmail"></param>
	/// <returns></returns>
	public static bool IsValidEmail(string _strEmail)
	{
		return Regex.IsMatch(_strEmail, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
	}

	#region ELK

	public static void SendELK(string _download_type, string _resource_name, long _resource_size_bytes, long _download_time)
	{
	}

	#endregion ELK

	#region Item
	public static string GetAssetBigSpriteName(ePurchaseItem itemType)
	{
		switch (itemType)
		{
			case ePurchaseItem.GP:
				return "goods_gp";
			case ePurchaseItem.CP:
				return "Cash_Icon";
			case ePurchaseItem.MP:
				return "Multipoint";
			case ePurchaseItem.CREDIT:
				return "credit_big";
		}
		return string.Empty;
	}

	public static string GetAssetSpriteName(eItemBuyType purcahseType)
	{
		switch (purcahseType)
		{
			case eItemBuyType.GP:
				return "goods_gp";
			case eItemBuyType.CP:
				return "Cash_Icon";
			case eItemBuyType.MP:
				return "Multipoint";
		}
		return string.Empty;
	}

	public static Color GetAssetLabelColor(eItemBuyType purcahseType)
	{
		switch (purcahseType)
		{
			case eItemBuyType.GP:
				return new Color(223 / 255.0f, 119 / 255.0f, 0 / 255.0f);
			case eItemBuyType.CP:
				return new Color(255 / 255.0f, 75 / 255.0f, 129 / 255.0f);
			case eItemBuyType.MP:
				return new Color(64 / 255.0f, 88 / 255.0f, 174 / 255.0f);
		}
		return new Color(128 / 255.0f, 128 / 255.0f, 128 / 255.0f);
	}

	public static string GetAssetLabelColorHex(eItemBuyType purcahseType)
	{
		Color color = GetAssetLabelColor(purcahseType);
		return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), (int)(color.a * 255));
	}

	public static string GetAssetItemName(eTypeItem purcahseType)
	{
		switch (purcahseType)
		{
			case eTypeItem.GP:			return GetSystemString(eSystemStringType.Common_GP);
			case eTypeItem.CP:			return GetSystemString(eSystemStringType.Common_CP);
			case eTypeItem.Music:		return GetSystemString(eSystemStringType.Common_MUSIC);
			case eTypeItem.Avatar:		return GetSystemString(eSystemStringType.Common_AVATAR);
			case eTypeItem.Package:		return GetSystemString(eSystemStringType.Common_PACKAGE);
			case eTypeItem.MP:			return GetSystemString(eSystemStringType.Common_MP);
			case eTypeItem.CREDIT:		return GetSystemString(eSystemStringType.Common_CREDIT);
			case eTypeItem.PATTERN:		return GetSystemString(eSystemStringType.Common_PATTERN);
			case eTypeItem.TITLE:		return GetSystemString(eSystemStringType.Common_TITLE);
		}
		return string.Empty;
	}

	public static string GetAssetItemName(eItemBuyType type)
	{
		switch (type)
		{
			case eItemBuyType.IAP:	//!< 인앱 결제
				return string.Empty;
			case eItemBuyType.GP:		//!< GP
				return GetAssetItemName(eTypeItem.GP);
			case eItemBuyType.CP:		//!< CP
				return GetAssetItemName(eTypeItem.CP);
			case eItemBuyType.MP:
				return GetAssetItemName(eTypeItem.MP);
		}
		return string.Empty;
	}

	public static Color GetAssetLabelColor(eTypeItem purcahseType)
	{
		switch (purcahseType)
		{
			case eTypeItem.GP:
				return new Color(255 / 255.0f, 218 / 255.0f, 128 / 255.0f);
			case eTypeItem.CP:
				return new Color(255 / 255.0f, 132 / 255.0f, 230 / 255.0f);
			case eTypeItem.MP:
				return new Color(94 / 255.0f, 89 / 255.0f, 221 / 255.0f);
			case eTypeItem.CREDIT:
				return new Color(103 / 255.0f, 226 / 255.0f, 253 / 255.0f);
			case eTypeItem.PATTERN:
			case eTypeItem.TITLE:
				return new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
		}
		return new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
	}

	#endregion Item

	#region CP
	private static Action m_cbPurchaseCP = null;

	public static void PurchaseCP(store.itemStoreListRetDataInfo item, Action cbEnd)
	{
		m_cbPurchaseCP = cbEnd;

		if(TsMonoSingleton<TsUIMainManagerSGT>.Exists)
		{
			SGT.UIMain.ActivateWaiting(true);
		}

		TsMonoSingleton<TsPPIAPManager>.Instance.ProcessUnfinishedPurchases();
		TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseCash(TsUtil.GetStringByPlatform(item.Aos_pp_product_id, item.Ios_pp_product_id), OnIAPResult, item);
	}

	/// <summary>
	/// 구매 결과 함수
	/// </summary>
	/// <param name="resultStatus"></param>
	/// <param name="productId"></param>
	private static void OnIAPResult(TsPurchaseResult resultStatus, string productId)
	{
		if(TsMonoSingleton<TsUIMainManagerSGT>.Exists)
		{
			SGT.UIMain.ActivateWaiting(false);
		}

		Debug.LogFormat("#iap IAP Result: productId({0}), resultStatus({1}) ", productId, resultStatus);

		bool isOk = resultStatus == TsPurchaseResult.EffectuateSucceeded;
		if (isOk)
		{
			OnPurchased(SGT.API.ItemPurchaseReturn);
		}
		else
		{
			if(TsMonoSingleton<TsUIOutGameManagerSGT>.Exists)
			{
				string strText = GetSystemString(eSystemStringType.Store_Purchase_Failed);
				SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strText);
			}
		}
	}

	/// <summary>
	/// UserInfo의 User CP를 구매 이후에 수정시키는 함수.
	/// </summary>
	/// <param name="result">구매 결과값</param>
	public static void OnPurchased(user.itemPurchaseReturn result)
	{
		//오픈 시점과 치팅, 경쟁 문제로 인해 서버에서 지급하는 방식으로 변경
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (null != cUserInfoTable)
		{
			switch (result.Data.Item_type)
			{
			case (short)ePurchaseItem.CP:
				cUserInfoTable.SetUserCP(cUserInfoTable.GetUserCP() + (int)result.Data.Item_value);
				break;
			}
		}

		if (null != m_cbPurchaseCP)
		{
			m_cbPurchaseCP();
		}
	}

	/// <summary>
	/// 모든곡이 플러스인가 체크 하는 함수.
	/// </summary>
	/// <param name="dicMusicList">해당 패키지에 포함된 음악 리스트.</param>
	/// <returns>모든 곡이 플러스 라면 True, 아니면 False</returns>
	public static bool IsAllMusicPurchased(Dictionary<short, main.newStoreListData> dicMusicList)
	{
		bool bPurchased = true;

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = null;
		foreach (var musicItem in dicMusicList)
		{
			cUserMusicData = cUserMusicTable.GetUserMusicData(musicItem.Value.Music_idx);
			if (null == cUserMusicData || ePurchaseType.Purchased != cUserMusicData.purchaseType)
			{
				bPurchased = false;
				break;
			}
		}

		return bPurchased;
	}

	/// <summary>
	/// 해당 플렛폼에 맞는 string을 반환한다.
	/// </summary>
	/// <param name="aos">aos에 맞는 string</param>
	/// <param name="ios">ios에 맞는 string</param>
	/// <returns>플렛폼에 맞는 string</returns>
	public static string GetStringByPlatform(string aos, string ios)
	{
		if (RuntimePlatform.Android == Application.platform)
		{
			return aos;
		}
		if (RuntimePlatform.IPhonePlayer == Application.platform)
		{
			return ios;
		}

		return "none";
	}

	/// <summary>
	/// 해당 플렛폼에 맞는 long을 반환한다.
	/// </summary>
	/// <param name="aos">aos에 맞는 long</param>
	/// <param name="ios">ios에 맞는 long</param>
	/// <returns>플렛폼에 맞는 long</returns>
	public static long GetStringByPlatform(long aos, long ios)
	{
		if (RuntimePlatform.Android == Application.platform || RuntimePlatform.WindowsEditor == Application.platform)
		{
			return aos;
		}
		if (RuntimePlatform.IPhonePlayer == Application.platform)
		{
			return ios;
		}

		return 0;
	}

	/// <summary>
	/// 앱 버젼에따른 마켓 이름
	/// </summary>
	/// <returns></returns>
	public static string GetStoreName()
	{
#if _AOS_PLAYSTORE_
		return TsUtil.GetStringByPlatform("PLAYSTORE", "APPSTORE");
#elif _AOS_ONESTORE_
		return TsUtil.GetStringByPlatform("ONESTORE", "APPSTORE");
#else
		return TsUtil.GetStringByPlatform("APPSTORE", "APPSTORE");
#endif
	}

	public static MusicData GetMusicData(int musicIdx)
	{
		MusicTable cTable = SGT.Table.GetTable<MusicTable>();
		if (null == cTable)
		{
			return null;
		}
		return cTable.GetMusicData(musicIdx);
	}

	public static MusicInfoData GetMusicInfoData(int musicIdx)
	{
		MusicInfoTable cTable = SGT.Table.GetTable<MusicInfoTable>();
		if (null == cTable)
		{
			return null;
		}
		return cTable.GetMusicInfoData(SGT.Global.Language, musicIdx);
	}

	public static UserMusicData GetUserMusicData(int musicIdx)
	{
		UserMusicTable cTable = SGT.Table.GetTable<UserMusicTable>();
		if(null == cTable)
		{
			return null;
		}
		return cTable.GetUserMusicData(musicIdx);
	}

	public static MusicReviewPoint GetMusicReviewPoint(int musicIdx)
	{
		MusicReviewPointTable cTable = SGT.Table.GetTable<MusicReviewPointTable>();
		if(null == cTable)
		{
			return null;
		}
		return cTable.GetMusicReviewPoint(musicIdx);
	}
	#endregion CP
	
	public enum ePurchaseItem
	{
		NONE,
		GP,
		CP,
		MP,
		AVATAR,
		CREDIT,
	}	

	public struct ItemData
	{
		public eTypeItem m_type;				
		public bool		m_isNotice;						//!< 공지 타입인지
		public long		m_index;						//!< ID
		public long		m_count;						//!< 개수 Value
		public eTypeItem m_displayType;					//!< 리스트에서 보여질 타입
		public string	m_displayText;					//!< 리스트에서 보여질 문구
		public string	m_spriteName;
		public long		m_displayIndex;					//!< 평점 등에서 찾아서 더한 인덱스
		public List<post.itemList> m_itemList;			//!< 패키지일 경우 리스트를 가짐
		private eTypeState m_state;

		/// <summary>
		/// 아이템 리스트를 가지고 있나
		/// </summary>
		public bool HaveItems { get { return null != m_itemList && 0 < m_itemList.Count; } }

		/// <summary>
		/// 아이템 상태가 확인되었는지
		/// </summary>
		public bool IsState(eTypeState state) { return 0 < (m_state & state); }

		public void SetState(short status, short flag)
		{
			m_state = eTypeState.None;
			m_state |= ( 1 == status ? eTypeState.Receive : eTypeState.None );
			m_state |= ( 1 == flag ? eTypeState.Read : eTypeState.None );
		}
	}

	[FlagsAttribute]
	public enum eTypeState
	{
		None = 0,
		Receive = 1,
		Read = 2,
	}

	/// <summary>
	/// eTypeItem으로 변환시키는 함수.
	/// </summary>
	/// <param name="itemType">변환할 타입.</param>
	/// <returns>입력으로 들어온 short를 eTypeItem으로 변환되서 리턴</returns>
	public static eTypeItem ConvertItemType(short itemType)
	{
		if (Enum.IsDefined(typeof(eTypeItem), itemType.ToString()))
		{
			return eTypeItem.None;
		}
		return (eTypeItem)itemType;
	}

	/// <summary>
	/// itemList의 resource를 출력시키는 형태로 만든다.
	/// </summary>
	/// <param name="itemData">itemData 안에 있는 m_itemList 텍스트를 만든다.</param>
	/// <returns>MAIL 타입 반영 텍스트</returns>
	public static string GetItemListText(TsUtil.ItemData itemData)
	{
		List<post.itemList> itemList = new List<post.itemList>();
		itemList = itemData.m_itemList;

		StringBuilder str = new StringBuilder();
		for (int i = 0; i < itemList.Count; i++)
		{
			TsUtil.ItemData data = GetItemData(itemList[i].Item_type, itemList[i].Item_value, null);
			switch (data.m_type)
			{
			case TsUtil.eTypeItem.GP:		str.AppendFormat("{0} x {1}", GetSystemString(eSystemStringType.Common_GP), data.m_displayText); break;
			case TsUtil.eTypeItem.CP:		str.AppendFormat("{0} x {1}", GetSystemString(eSystemStringType.Common_CP), data.m_displayText); break;
			case TsUtil.eTypeItem.MP:		str.AppendFormat("{0} x {1}", GetSystemString(eSystemStringType.Common_MP), data.m_displayText); break;
			case TsUtil.eTypeItem.CREDIT:	str.AppendFormat("{0} x {1}", GetSystemString(eSystemStringType.Common_CREDIT), data.m_displayText); break;
			case TsUtil.eTypeItem.Music:	str.AppendFormat("{0} x 1", GetSystemString(eSystemStringType.Common_MUSIC)); break;
			case TsUtil.eTypeItem.Avatar:	str.AppendFormat("{0} x 1", GetSystemString(eSystemStringType.Common_AVATAR)); break;
			case TsUtil.eTypeItem.Package:	str.AppendFormat("{0} x 1", GetSystemString(eSystemStringType.Common_PACKAGE)); break;
			case TsUtil.eTypeItem.PATTERN:	str.AppendFormat("{0} x 1", GetSystemString(eSystemStringType.Common_PATTERN)); break;
			case TsUtil.eTypeItem.TITLE:	str.AppendFormat("{0} x 1", GetSystemString(eSystemStringType.Common_TITLE)); break;
			case TsUtil.eTypeItem.None:		break;
		}

			if (i != itemList.Count - 1)
				str.Append(", ");
		}

		return str.ToString();
	}

	//!< 받아온 우편에서 아이템 데이터를 생성하는 함수
	public static TsUtil.ItemData GetItemData(post.getPostList postItem)
	{
		TsUtil.ItemData item = GetItemData(postItem.Item_type, postItem.Item_value, postItem.Item_list);
		item.SetState(postItem.Status, postItem.Flg);
		item.m_isNotice = ( postItem.Notice_type == 1 );
		return item;
	}

	/// <summary>
	/// 아이템 리워드 갯수에 따라 최종 아이템 결과정리 함수.
	/// </summary>
	/// <param name="itemType">지급 아이템의 타입</param>
	/// <param name="val">지급 아이템 인덱스를 찾을 수 있는 값 또는 아이템 갯수</param>
	/// <param name="list">패키지일 경우 포함된 아이템 리스트</param>
	public static TsUtil.ItemData GetItemData(short itemType, long val, List<post.itemList> list = null)
	{
		ItemData item = new ItemData();
		item.m_type = TsUtil.ConvertItemType(itemType);
		item.m_index = 0;
		item.m_count = 1;
		item.m_displayType = item.m_type;
		item.m_spriteName = string.Empty;
		item.m_displayText = string.Empty;
		item.m_itemList = null == list ? new List<post.itemList>() : list;

		switch (item.m_type)
		{
			case eTypeItem.None:
				item.m_count = 0;
				break;
			case eTypeItem.GP:
				item.m_count = val;
				item.m_spriteName = "icon_GP";
				item.m_displayText = item.m_count.ToString();
				break;
			case eTypeItem.CP:
				item.m_count = val;
				item.m_spriteName = "icon_Cash";
				item.m_displayText = item.m_count.ToString();
				break;
			case eTypeItem.MP:
				item.m_count = val;
				item.m_spriteName = "Multipoint";
				item.m_displayText = item.m_count.ToString();
				break;
			case eTypeItem.CREDIT:	// 우편함 아이템 수량
				item.m_count = val;
				item.m_spriteName = "credit_Icon";
				item.m_displayText = item.m_count.ToString();
				break;
			case eTypeItem.Music:
				item.m_index = val;
				item.m_displayIndex = val;
				item.m_spriteName = "btn_collection";
				MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
				if(null != cMusicInfoTable)
				{
					MusicInfoData cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, (int)item.m_index);
					if(null != cMusicInfoData)
					{
						item.m_displayText = cMusicInfoData.strMusicTitle; 
					}
				}
				break;
			case eTypeItem.Avatar:
				item.m_index = val;
				item.m_displayIndex = val;
				item.m_spriteName = string.Empty;
				item.m_displayText = GetSystemString(eSystemStringType.Common_AVATAR);
				break;
			case eTypeItem.Package:
				item.m_index = val;
				if (null != list)
				{
					var list_item = GetItemData(list[0].Item_type, list[0].Item_value);
					item.m_displayType = list_item.m_type;
					item.m_displayIndex = list_item.m_index;
					item.m_spriteName = list_item.m_spriteName;
					item.m_displayText = list_item.m_displayText;
				}

				break;
			case eTypeItem.PATTERN:
				item.m_index = val;
				item.m_displayIndex = val;
				item.m_spriteName = string.Empty;
				MusicInfoTable cEtcMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
				if (null != cEtcMusicInfoTable)
				{
					MusicInfoData cMusicInfoData = cEtcMusicInfoTable.GetMusicInfoData(SGT.Global.Language, (int)item.m_index);
					if (null != cMusicInfoData)
					{
						item.m_displayText = cMusicInfoData.strMusicTitle;
					}
				}
				break;
			case eTypeItem.TITLE:
				item.m_index = val;
				item.m_displayIndex = val;
				item.m_spriteName = string.Empty;
				item.m_displayText = string.Empty;
				TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
				if(null != cTitleListTable)
				{
					TitleListData cTitleListData = cTitleListTable.GetTitleListData((int)item.m_index);
					if (null != cTitleListData)
					{
						item.m_displayText = cTitleListData.GetTitle();
					}
				}
				break;
		}

		return item;
	}

	/// <summary>
	/// 아이템 지급 함수.
	/// </summary>
	/// <param name="itemType">아이템 타입</param>
	/// <param name="itemValue">아이템 값</param>
	/// <param name="addition">잘못된 값이 나올경우 로컬 테이블을 서버값으로 대체시 사용</param>
	public static void SetItem(eTypeItem itemType, long itemValue, bool addition = true)
	{
		SetItem(GetItemData((short)itemType, itemValue), addition);
	}

	/// <summary>
	/// 아이템 지급 함수.
	/// </summary>
	/// <param name="itemData">지급할 아이템</param>
	/// <param name="addition">잘못된 값이 나올경우 로컬 테이블을 서버값으로 대체시 사용</param>
	public static void SetItem(TsUtil.ItemData itemData, bool addition = true)
	{
		switch (itemData.m_type)
		{
			case eTypeItem.Avatar:
				{
					UserAvatarTable cUserAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
					if (null != cUserAvatarTable)
					{
						cUserAvatarTable.AddUserAvatar_Server((int)itemData.m_index);
					}
				}
				break;
			case eTypeItem.CP:
				{
					UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
					if (null != cUserInfoTable)
					{
						cUserInfoTable.SetUserCP((addition ? cUserInfoTable.GetUserCP() : 0) + (int)itemData.m_count);
					}
				}
				break;
			case eTypeItem.GP:
				{
					UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
					if (null != cUserInfoTable)
					{
						cUserInfoTable.SetUserGP((addition ? cUserInfoTable.GetUserGP() : 0) + (int)itemData.m_count);
					}
				}
				break;
			case eTypeItem.MP:
				{
					UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
					if (null != cUserInfoTable)
					{
						cUserInfoTable.SetUserMP((addition ? cUserInfoTable.GetUserMP() : 0) + (int)itemData.m_count);
					}
				}
				break;
			case eTypeItem.CREDIT:
				{
					UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
					if (null != cUserInfoTable)
					{
						cUserInfoTable.SetUserCredit((addition ? cUserInfoTable.GetUserCredit() : 0) + (int)itemData.m_count);
					}
				}
				break;
			case eTypeItem.Music:
				{
					UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
					if (null != cUserMusicTable)
					{
						cUserMusicTable.RegMusicForIAP((int)itemData.m_index);
						if (TsUtil.IsValidDownloadFileByAllTypeInMusic((int)itemData.m_index))
						{
							cUserMusicTable.ConfirmHasMusicFile((int)itemData.m_index, true);
						}

						MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
						if (null != cMusicTable)
						{
							cMusicTable.ActivateMySongNewStatus((int)itemData.m_index, true);
						}
					}
				}
				break;
			case eTypeItem.Package:
				break;
			case eTypeItem.PATTERN:
				{
					UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
					if (null != cUserMusicTable)
					{
						cUserMusicTable.UpdateHaveExtra((int)itemData.m_index, true);
					}
				}
				break;
			case eTypeItem.TITLE:
				{
					if (null != SGT.API.UserTitleListReturn.Data && 0 > SGT.API.UserTitleListReturn.Data.Title.FindIndex(x => x == (int)itemData.m_index))
					{
						SGT.API.UserTitleListReturn.Data.Title.Add((int)itemData.m_index);
					}
				}
				break;
		}
	}

	/// <summary>
	/// 아이템의 아이콘 이미지 이름을 반환하는 함수.
	/// </summary>
	/// <param name="itemType">아이템 타입</param>
	/// <returns>아이콘 이미지 이름</returns>
	public static string GetItemIcon(eTypeItem itemType)
	{
		switch (itemType)
		{
		case eTypeItem.Avatar:		return string.Empty;
		case eTypeItem.CP:			return "icon_Cash";
		case eTypeItem.GP:			return "icon_GP";
		case eTypeItem.MP:			return "icon_GP";
		case eTypeItem.Music:		return "btn_collection";
		}

		return string.Empty;
	}

	/// <summary>
	/// 저장된 Language에서 리턴하는 함수.
	/// </summary>
	/// <param name="cn">중국어 text</param>
	/// <param name="en">영어 text</param>
	/// <param name="jp">일본어 text</param>
	/// <returns>저장된 Language에 해당하는 text</returns>
	public static string SelectLanguage(string cn, string en, string jp)
	{
		string strLocalizeString = GetLocalizeString(SGT.Global.Language, cn, en, jp);

		if (string.IsNullOrEmpty(strLocalizeString))
		{
			for (int i = 0; i < s_langList.Length; ++i)
			{
				strLocalizeString = GetLocalizeString(s_langList[i], cn, en, jp);
				if (!string.IsNullOrEmpty(strLocalizeString))
					return strLocalizeString;
			}
		}

		return strLocalizeString;
	}

	/// <summary>
	/// 입력으로 들어온 언어타입을 가지고 text를 선택후 리턴하는 함수.
	/// </summary>
	/// <param name="elangType">언어타입.</param>
	/// <param name="cn">중국어 text</param>
	/// <param name="en">영어 text</param>
	/// <param name="jp">일본어 text</param>
	/// <returns></returns>
	private static string GetLocalizeString(eLanguage elangType, string cn, string en, string jp)
	{
		switch (elangType)
		{
			case eLanguage.EN:			return en;
			case eLanguage.ZH_CHS:		return cn;
			case eLanguage.JA:			return jp;
		}

		return string.Empty;
	}

	//!< 보상 타입
	/// <summary>
	/// 취급 하고있는 아이템의 종류.
	/// </summary>
	[FlagsAttribute]
	public enum eTypeItem
	{
		None		= 0,			//!< 아이템 타입이 지정되지 않음 실패인 상태
		GP			= 1,			//!< GP 상태
		CP			= 2,			//!< CP 상태
		Music		= 3,			//!< Music ID
		Avatar		= 4,			//!< 아바타 ID(아직 매칭이 없음)
		Package		= 5,			//!< 패키지 ID(아직 매칭이 없음)
		MP			= 6,			//!< 보너스 포인트(멀티 포인트)
		CREDIT		= 7,			//!< 크레딧
		PATTERN		= 8,			//!< 패턴 추가됨
		TITLE		= 9,
		NONE		= None,
	}
}
