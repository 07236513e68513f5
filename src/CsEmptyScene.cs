/*
 * Attaches a behaviour to a scene whose Start method does nothing.
 */
using UnityEngine;

public class CsEmptyScene : MonoBehaviour
{
	void Awwake()
	{
	}

	void Start ()
	{
	}
}
