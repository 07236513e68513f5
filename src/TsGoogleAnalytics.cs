/*
 * Implements TsAnalyticsInterface. On Start it registers itself through Analytics.AddTool. The
 * members with bodies write the values they receive to the Unity log under an "#Analytics" or
 * "#GA" tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static SGT;
using main;

public class TsGoogleAnalytics : TsMonoSingleton<TsGoogleAnalytics>, TsAnalyticsInterface
{
    /// <summary>
    /// Static, so the session-start log appears once per run even if the component is created
    /// again.
    /// </summary>
    private static bool sessionStarted = false;

    #region Google Analytics

    /// <summary>
    /// Runs as a coroutine. Registration happens on every Start, so a recreated instance is added
    /// again.
    /// </summary>
    IEnumerator Start()
    {
        if (!sessionStarted)
        {
            Debug.LogFormat("#Analytics GA StartSession");
            sessionStarted = true;
        }

        Analytics.AddTool (this);
        yield return null;
    }
    #endregion Google Analytics
        
    #region LogEvent
    public void LogEvent(string eventCategory, string eventAction, string eventLabel)
    {
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }

    public void LogEventLabel(string eventCategory, string eventAction, string eventLabel)
    {
    }

    /// <summary>
    /// Logs the category, the action and the elapsed milliseconds on one line.
    /// </summary>
    public void LogEventTime(string eventCategory, string eventAction, long milliseconds)
    {
        Debug.LogFormat("#Analytics #ga Cat( {0} ), event( {1} ), time( {2} ) ", eventCategory, eventAction, milliseconds);
    }

    public void LogEventSync(string eventCategory, string deviceModel, long syncValue)
    {
        Debug.LogFormat("#Analytics #ga Cat( {0} ), deviceModel( {1} ), syncValue( {2} ) ", 
                        eventCategory, deviceModel, syncValue);
    }


    #endregion LogEvent

    #region LogTransaction

    public void LogTransaction(TsPPIAPManager.TsProductData _cTsProductData)
    {
    }
    public void LogTransaction(TsMusicItemData _cMusicItemData)
    {
    }

    public void LogTransaction(newStoreProduct _cnewStoreProduct)
    {
    }
    /// <summary>
    /// Writes every transaction field to the log on a single line.
    /// </summary>
    public void LogTransaction(string transID, string affiliation, double revenue, double tax, 
                               double shipping, string currencyCode)
    {
        Debug.LogFormat("#GA:LogTransaction transID( {0} ), affiliation( {1} ) revenue( {2} ) tax( {3} ) shipping( {4} ) currencyCode( {5} )",
                        transID, affiliation, revenue, tax, shipping, currencyCode);
    }
    #endregion LogTransaction

    #region LogItem
    public void LogItem(TsPPIAPManager.TsProductData _cTsProductData)
    {
    }
    public void LogItem(TsMusicItemData _cMusicItemData)
    {
    }

    public void LogItem(newStoreProduct _cnewStoreProduct)
    {
    }

    /// <summary>
    /// Logs one item line of a transaction; the SKU is shown as productID.
    /// </summary>
    public void LogItem(string transID, string name, string sku, string category, double price, 
        long quantity, string currencyCode)
    {
        Debug.LogFormat("#GA:LogItem transID( {0} ), productName( {1} ) productID( {2} ) category( {3} ) price( {4} ) quantity( {5} ) currencyCode( {6} )",
                        transID, name, sku, category, price, quantity, currencyCode);
    }
    #endregion LogItem


    public void LogUILogIn()
    {
    }

    public void LogScreen(string screen)
    {
    }
}
