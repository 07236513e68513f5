using UnityEngine;

/// <summary>
/// Hit flare of a lane or a long note: Play shows it and it fades and shrinks over lifeTime, then
/// hides. The first argument plays it at its own size; otherwise the size argument scales it (the
/// mini flares and the long-note flares).
/// </summary>
public class CsNativeFlare : MonoBehaviour {

	[SerializeField] float lifeTime = 0.25f;

	Renderer render;
	Vector3 originScale = Vector3.one;
	Vector3 startScale = Vector3.one;
	float passTime = -1f;	// -1 : 정지

	void Awake () {
		render = GetComponent<Renderer>();
		originScale = transform.localScale;
	}

	public void Play(bool isDefaultSize, float size)
	{
		startScale = isDefaultSize ? originScale : originScale * size;
		transform.localScale = startScale;
		passTime = 0f;
		SetAlpha(1f);
		if(null != render)
			render.enabled = true;
	}

	void Update () {
		if(passTime < 0f)
			return;

		passTime += Time.deltaTime;
		if(passTime >= lifeTime)
		{
			passTime = -1f;
			if(null != render)
				render.enabled = false;
			return;
		}

		// 수명 동안 1 -> 0 으로 투명해지고 절반 크기까지 줄어든다
		float rate = 1f - passTime / lifeTime;
		transform.localScale = startScale * (0.5f + 0.5f * rate);
		SetAlpha(rate);
	}

	void SetAlpha(float alpha)
	{
		if(null == render)
			return;

		Color color = Color.white;
		color.a = alpha;
		render.material.SetColor("_TintColor", color);
	}
}
