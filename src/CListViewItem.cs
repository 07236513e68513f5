/*
 * Holds an integer index together with a Unity GameObject.
 */
using UnityEngine;

public class CListViewItem
{
    public int m_Index;
    public GameObject m_GameObject;
}
