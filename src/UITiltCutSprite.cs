/*
 * Draws an atlas sprite as one quad whose left and right edges are cut inward by fill fractions
 * and slanted by a tilt fraction, with an optional offset added to each corner. OnFill looks up
 * the sprite's normalized UV rectangle and stores it so drawingUVs can apply the flip. TiltedFill
 * then emits the four corners in the order left-bottom, left-top, right-top, right-bottom. The
 * public setters change the fractions or offsets and call MarkAsChanged so the widget is filled
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 倾斜切图
[ExecuteInEditMode]
public class UITiltCutSprite : UISprite, ITiltCutValueTransformable, ISpriteVertexTransfomable
{
    /// <summary>
    /// Fraction of the widget width by which the left and right edges slant; Range only limits
    /// inspector input.
    /// </summary>
    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_tiltAmount;

    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_leftFillAmount;


    [SerializeField]
    private Vector2 _offsetLB;
    /// <summary>
    /// Added to the left-bottom vertex after its UV is set, so it moves the corner without moving
    /// its texture coordinate; the other three offsets work the same way for their corners.
    /// </summary>
    public Vector2 m_offsetLB { get { return _offsetLB; } private set { _offsetLB = value; } }


    [SerializeField]
    private Vector2 _offsetLT;
    public Vector2 m_offsetLT { get { return _offsetLT; } private set { _offsetLT = value; } }

    [SerializeField]
    private Vector2 _offsetRT;
    public Vector2 m_offsetRT { get { return _offsetRT; } private set { _offsetRT = value; } }

    [SerializeField]
    private Vector2 _offsetRB;
    public Vector2 m_offsetRB { get { return _offsetRB; } private set { _offsetRB = value; } }


    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_rightFillAmount = 1;

    [NonSerialized]
    private Rect mOuterUV = new Rect();

    /// <summary>
    /// Returns (left u, bottom v, right u, top v) of the last filled sprite, swapping the u pair
    /// for a horizontal flip and the v pair for a vertical one.
    /// </summary>
    private Vector4 drawingUVs
    {
        get
        {
            switch (mFlip)
            {
                case Flip.Horizontally: return new Vector4(mOuterUV.xMax, mOuterUV.yMin, mOuterUV.xMin, mOuterUV.yMax);
                case Flip.Vertically: return new Vector4(mOuterUV.xMin, mOuterUV.yMax, mOuterUV.xMax, mOuterUV.yMin);
                case Flip.Both: return new Vector4(mOuterUV.xMax, mOuterUV.yMax, mOuterUV.xMin, mOuterUV.yMin);
                default: return new Vector4(mOuterUV.xMin, mOuterUV.yMin, mOuterUV.xMax, mOuterUV.yMax);
            }
        }
    }
    public override void OnFill(List<Vector3> verts, List<Vector2> uvs, List<Color> cols)
    {
        Texture tex = mainTexture;

        if (tex == null)
        {
            return;
        }
        if (mSprite == null)
        {
            // The sprite data is looked up in the atlas by name only when not cached; with no
            // texture or no sprite, nothing is emitted.
            mSprite = atlas.GetSprite(spriteName);
        }
        if (mSprite == null)
        {
            return;
        }

        Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
        // The vertex count before filling goes to onPostFill, so the callback knows where this
        // widget's four vertices start.
        int offsetNum = verts.Count;

        mOuterUV = outer;

        TiltedFill(verts, uvs, cols, outer);

        if (onPostFill != null)
        {
            onPostFill(this, offsetNum, verts, uvs, cols);
        }
    }

    private void TiltedFill(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, Rect outer)
    {
        Vector4 v = drawingDimensions;
        Vector4 u = drawingUVs;

        Color col = NGUITools.GammaToLinearSpace(drawingColor);
        // mTempPos and mTempUVs are static buffers of UIBasicSprite, filled and copied into the
        // lists within this call.
        UIBasicSprite.mTempPos[0] = new Vector2(v.x, v.y);
        UIBasicSprite.mTempPos[1] = new Vector2(v.x, v.w);
        UIBasicSprite.mTempPos[2] = new Vector2(v.z, v.w);
        UIBasicSprite.mTempPos[3] = new Vector2(v.z, v.y);

        UIBasicSprite.mTempUVs[0] = new Vector2(u.x, u.y);
        UIBasicSprite.mTempUVs[1] = new Vector2(u.x, u.w);
        UIBasicSprite.mTempUVs[2] = new Vector2(u.z, u.w);
        UIBasicSprite.mTempUVs[3] = new Vector2(u.z, u.y);

        float uvWidth = u.z - u.x;
        float vertWidth = v.z - v.x;

        // 调整偏移 // 靠左边偏移
        float curVal = vertWidth * m_tiltAmount;
        // Fraction cut from the right side: rightFill 1 keeps the full width, while 0.6 cuts 0.4
        // of it.
        float curRightFill = 1 - m_rightFillAmount;

        // Keeps the bottom edge, of length width * (1 - tilt - leftFill - rightCut), from going
        // negative, and writes the corrected values back to the fields. For example, tilt 0.3,
        // leftFill 0.5 and rightFill 0.6 give a right cut of 0.4 and a sum of 1.2, so leftFill
        // becomes 0.3 and that edge shrinks to zero.
        if (m_tiltAmount + m_leftFillAmount + curRightFill > 1)
        {
        m_leftFillAmount = 1 - (m_tiltAmount + curRightFill);
            // Example: tilt 0.7, leftFill 0.2 and rightFill 0.5 would give leftFill -0.2, so
            // leftFill becomes 0 and rightFill becomes 0.7, making the sum exactly 1.
            if (m_leftFillAmount <= 0)
            {
                m_leftFillAmount = 0;

                m_rightFillAmount = m_tiltAmount;
                curRightFill = 1 - m_tiltAmount;
            }
        }

        // Inverted, the top-left corner starts at the left cut and the bottom-left corner sits one
        // tilt further right, so the slant leans the other way.
        if (mInvert)
        {
            UIBasicSprite.mTempPos[1].x = v.x + vertWidth * m_leftFillAmount;
            UIBasicSprite.mTempPos[0].x = UIBasicSprite.mTempPos[1].x + curVal;
            UIBasicSprite.mTempPos[3].x = v.z - vertWidth * curRightFill;
            UIBasicSprite.mTempPos[2].x = UIBasicSprite.mTempPos[3].x - curVal;

            UIBasicSprite.mTempUVs[1].x = u.x + uvWidth * m_leftFillAmount;
            UIBasicSprite.mTempUVs[0].x = UIBasicSprite.mTempUVs[1].x + uvWidth * m_tiltAmount;
            UIBasicSprite.mTempUVs[3].x = u.z - uvWidth * curRightFill;
            UIBasicSprite.mTempUVs[2].x = UIBasicSprite.mTempUVs[3].x - uvWidth * m_tiltAmount;
        }
        else
        {
            // Example: width 100, leftFill 0.1, tilt 0.2 and rightFill 0.9 put bottom-left at 10,
            // top-left at 30, top-right at 90 and bottom-right at 70 from the left edge.
            UIBasicSprite.mTempPos[0].x = v.x + vertWidth * m_leftFillAmount;
            UIBasicSprite.mTempPos[1].x = UIBasicSprite.mTempPos[0].x + curVal;
            UIBasicSprite.mTempPos[2].x = v.z - vertWidth * curRightFill;
            UIBasicSprite.mTempPos[3].x = UIBasicSprite.mTempPos[2].x - curVal;

            // UVs use the same fractions of the UV width, so the texture is cropped along with the
            // shape rather than squeezed into it.
            UIBasicSprite.mTempUVs[0].x = u.x + uvWidth * m_leftFillAmount;
            UIBasicSprite.mTempUVs[1].x = UIBasicSprite.mTempUVs[0].x + uvWidth * m_tiltAmount;
            UIBasicSprite.mTempUVs[2].x = u.z - uvWidth * curRightFill;
            UIBasicSprite.mTempUVs[3].x = UIBasicSprite.mTempUVs[2].x - uvWidth * m_tiltAmount;
        }

        UIBasicSprite.mTempPos[0] += m_offsetLB;
        UIBasicSprite.mTempPos[1] += m_offsetLT;
        UIBasicSprite.mTempPos[2] += m_offsetRT;
        UIBasicSprite.mTempPos[3] += m_offsetRB;

        for (int j = 0; j < 4; ++j)
        {
            verts.Add(UIBasicSprite.mTempPos[j]);
            uvs.Add(UIBasicSprite.mTempUVs[j]);
            cols.Add(col);
        }
    }

    #region 动态修改方法
    public void UpdateTiltCutValue(float tiltVal, float leftFill, float rightFill)
    {
        this.m_tiltAmount = tiltVal;
        this.m_leftFillAmount = leftFill;
        this.m_rightFillAmount = rightFill;

        // No clamping happens here; a sum above 1 is corrected by TiltedFill on the next fill.
        this.MarkAsChanged();
    }

    public void UpdateVertexOffset(Vector2 lb, Vector2 lt, Vector2 rt, Vector2 rb)
    {
        m_offsetLB = lb;
        m_offsetLT = lt;
        m_offsetRT = rt;
        m_offsetRB = rb;

        MarkAsChanged();
    }


    public void SetTiltValue(float tiltVal)
    {
        this.m_tiltAmount = tiltVal;

        this.MarkAsChanged();
    }

    public void SetRightFill(float rightFill)
    {
        this.m_rightFillAmount = rightFill;

        this.MarkAsChanged();
    }

    public void SetLeftFill(float leftFill)
    {
        this.m_leftFillAmount = leftFill;

        this.MarkAsChanged();
    }
    #endregion // 动态修改方法
}
