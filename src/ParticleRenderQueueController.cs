using UnityEngine;

/// <summary>
/// Gives every renderer under this object (the particle effects of the result screen) the render
/// queue set in renderQueue, so they draw in front of or behind the UI panels.
/// </summary>
public class ParticleRenderQueueController : MonoBehaviour {

	public int renderQueue = 3000;

	void Start () {
		RenderQueueReset();
	}

	// renderQueue 값을 하위 렌더러 머티리얼에 적용
	public void RenderQueueReset()
	{
		foreach (Renderer render in GetComponentsInChildren<Renderer>(true))
		{
			render.material.renderQueue = renderQueue;
		}
	}
}
