/*
 * Publishes this component's GameObject and Transform as static fields in Awake; ObjectPool_NGUI
 * parents its pool object under tr.
 */
using UnityEngine;

public class ObjectPoolRoot_NGUI : MonoBehaviour 
{
    public static GameObject go;
    public static Transform tr;

	void Awake () 
    {
        go = gameObject;
        tr = transform;
	}
}
