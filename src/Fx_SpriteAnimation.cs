using UnityEngine;

/// <summary>
/// Sprite-sheet effect: the material shows one cell of a m_iTileX by m_iTileY sheet and steps to the
/// next cell every m_TimeGap seconds. The effect manager scales m_TimeGap with the game speed. A
/// non-looping effect hides its object after the last cell.
/// </summary>
public class Fx_SpriteAnimation : MonoBehaviour {

	public int m_iTileX = 4;
	public int m_iTileY = 4;
	public float m_TimeGap = 0.05f;
	public bool m_bLoop = false;

	int m_iFrame = 0;
	float m_fTime = 0f;
	Renderer m_cRenderer = null;

	void Awake () {
		m_cRenderer = GetComponent<Renderer>();
	}

	void OnEnable () {
		m_iFrame = 0;
		m_fTime = 0f;
		SetFrame(m_iFrame);
	}

	void Update () {
		m_fTime += Time.deltaTime;
		if(m_fTime < m_TimeGap)
			return;

		m_fTime -= m_TimeGap;
		++m_iFrame;

		if(m_iFrame >= m_iTileX * m_iTileY)
		{
			if(false == m_bLoop)
			{
				gameObject.SetActive(false);
				return;
			}
			m_iFrame = 0;
		}
		SetFrame(m_iFrame);
	}

	// 시트의 해당 칸으로 텍스처 좌표 이동 (왼쪽 위부터)
	void SetFrame(int _iFrame)
	{
		if(null == m_cRenderer)
			return;

		Vector2 v2Size = new Vector2(1f / m_iTileX, 1f / m_iTileY);
		m_cRenderer.material.mainTextureScale = v2Size;
		m_cRenderer.material.mainTextureOffset = new Vector2((_iFrame % m_iTileX) * v2Size.x, 1f - (_iFrame / m_iTileX + 1) * v2Size.y);
	}
}
