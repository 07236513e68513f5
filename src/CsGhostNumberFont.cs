using UnityEngine;

public class CsGhostNumberFont : MonoBehaviour {

	// 글자 위치
	[SerializeField] RectTransform[] number = new RectTransform[10];

	// 원위치
	Vector3 zero = Vector3.zero;
	// 화면 포지션 밖으로
	Vector3 up = new Vector3(0, 100000, 0);

	// 이전 숫자
	public int pastNumber = -1;

	// Use this for initialization
	void Start () {
		SetEmpty();
	}

	// 원하는 숫자
	public void SetNumber(int num)
	{
		// 같은 숫자에서는 변화없이
		if(pastNumber != num)
		{
			// 이전 숫자 위치 초기화
			if(pastNumber != -1)
			{
				number[pastNumber].localPosition = up;
			}	

			// 현재 숫자 위치 제자리
			if(num != -1)
			{
				// num must be -1, meaning blank, or 0 to 9, the index into number.
				number[num].localPosition = zero;
			}	

			// 이전 숫자 변경
			pastNumber = num;
		}
	}

	/// <summary>
	/// Hides every digit and resets pastNumber to -1.
	/// </summary>
	public void SetEmpty()
	{
		for(int i = 0; i < 10; i++)
		{
			number[i].localPosition = up;
		}
		pastNumber = -1;
	}
}
