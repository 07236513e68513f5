/*
 * Downloads an asset bundle and plays an audio clip from it when DoDownload is called. The
 * StartDownload coroutine builds the bundle address from the selected server, the platform name
 * and the bundle name, and loads the bundle from cache or downloads it. It then logs every asset
 * name, plays the last ".ogg" asset found, and unloads the bundle. PlayAudio and LogDirectoryInfo
 * are separate helpers.
 */
using System;
using UnityEngine;
using AssetBundles;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class TsTestAssetBundle : MonoBehaviour 
{
    [SerializeField] AudioSource testAudio;
    [SerializeField] string[] serverURLs;
    [SerializeField] int currentServerIndex;

    [SerializeField] string bundleName;
    [SerializeField] string bundleURL;

    IEnumerator Start () 
    {
        yield return new WaitForSeconds(1.0f);
    }

    public void DoDownload()
    {
        StartCoroutine(StartDownload());
    }
    private void PlayAudio()
    {
        AudioClip audioGO = Resources.Load<AudioClip>("Music/bt_cls_canonrock/cls_canonrock");
        testAudio.clip = audioGO;
        testAudio.Play();
    }

    IEnumerator StartDownload()
    {
        string platformName = Utility.GetPlatformName();
        // No separator is inserted after the server entry, so it must end with "/": server "S/",
        // platform "P", bundle "B" give "S/P/B".
        bundleURL = string.Format("{0}{1}/{2}",serverURLs[currentServerIndex],platformName,bundleName);

        Debug.LogFormat("#asset Trying to download BundleAsset: {0} ",bundleURL);
        // Version 0 is the cache key, and the using block disposes the request after the bundle is
        // unloaded.
        using(WWW www = WWW.LoadFromCacheOrDownload(bundleURL,0))
        {
            
            yield return www;
           if (www.error != null)
            {
                // The exception ends the coroutine, so nothing is played or unloaded.
                throw new Exception("WWW download had an error:" + www.error); 
            }
            AssetBundle bundle = www.assetBundle;

            string[] allAssetNames = bundle.GetAllAssetNames();

            //test load audio clip
            string audioAssetName = null;
            foreach(var assetName in allAssetNames)
            {
                Debug.LogFormat("Get All Aseset Names: {0} \n",assetName);
                // A later match overwrites an earlier one, and with no match the name stays null.
                if(assetName.EndsWith(".ogg"))
                {
                    audioAssetName = assetName;
                }
            }

            AudioClip audioClip = bundle.LoadAsset<AudioClip>(audioAssetName);
            testAudio.clip = audioClip;
            testAudio.Play();

            // Passing false frees the bundle data but keeps the already loaded clip, so playback
            // continues.
            bundle.Unload(false);
        }
    }

    public void Init(string url)
    {
    }

    public MusicContent RequestMusicContent(string assetName)
    {
        return null;
    }

    private void LogDirectoryInfo(string name,string path)
    {
        StringBuilder sb = new StringBuilder(2048);

        string[] allFile = System.IO.Directory.GetFiles(path);
        string[] allPath = System.IO.Directory.GetDirectories(path);

        // A header with the directory and file counts, followed by one path per line.
        sb.Append(string.Format("{0} : {1} Directories({2}), files( {3} ) \n",name,path,allPath.Length,allFile.Length));

        foreach(var p in allPath)
        {
            sb.AppendLine(p);
        }

        foreach(var f in allFile)
        {
            sb.AppendLine(f);
        }

        Debug.Log(sb.ToString());

    }
}
