using UnityEngine;

/// <summary>
/// One-shot sprite-sheet animation (the PERFECT judgement): Play shows the sheet's cells once, one
/// every frameTime seconds, and holds the last cell; SetAlpha tints the material for the fade out.
/// </summary>
public class CsOneTimeSpriteAni : MonoBehaviour {

	[SerializeField] int tileX = 4;
	[SerializeField] int tileY = 4;
	[SerializeField] float frameTime = 0.016f;

	Renderer render;
	int nowFrame = -1;		// -1 : 정지
	float passTime = 0f;

	void Awake () {
		render = GetComponent<Renderer>();
	}

	// 처음 칸부터 재생
	public void Play()
	{
		nowFrame = 0;
		passTime = 0f;
		SetAlpha(Color.white);
		SetFrame(nowFrame);
	}

	public void SetAlpha(Color color)
	{
		if(null != render)
			render.material.SetColor("_Color", color);
	}

	void Update () {
		if(nowFrame < 0)
			return;

		passTime += Time.deltaTime;
		while(passTime >= frameTime && nowFrame >= 0)
		{
			passTime -= frameTime;
			// 마지막 칸에서 정지
			if(nowFrame + 1 >= tileX * tileY)
			{
				nowFrame = -1;
				return;
			}
			SetFrame(++nowFrame);
		}
	}

	void SetFrame(int frame)
	{
		if(null == render)
			return;

		Vector2 size = new Vector2(1f / tileX, 1f / tileY);
		render.material.mainTextureScale = size;
		render.material.mainTextureOffset = new Vector2((frame % tileX) * size.x, 1f - (frame / tileX + 1) * size.y);
	}
}
