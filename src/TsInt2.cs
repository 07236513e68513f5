/*
 * Read-only pair of ints backed by a TsPair; Initialize replaces the pair with a new one whose
 * values are both zero.
 */
using UnityEngine;

public class TsInt2
{
    private TsPair<int, int> pData;

    public TsInt2() => this.Initialize();

    public TsInt2(int _Value1, int _Value2) => this.pData = new TsPair<int, int>(_Value1, _Value2);

    public int Value1 => this.pData.Value1;

    public int Value2 => this.pData.Value2;

    public void Initialize() => this.pData = new TsPair<int, int>();
}
