using UnityEngine;

/// <summary>
/// One material that Fx_Sorting re-queues by camera distance.
/// </summary>
public class MatInfo
{
	/// <summary>
	/// The material's own render queue offset from 3000.
	/// </summary>
	public int nQNum;
	public Material mat;
	/// <summary>
	/// Transform whose distance to the camera sets the queue.
	/// </summary>
	public Transform tran;
}
