/*
 * Draws a UITexture as one quad whose left and right edges are cut inward by fill fractions and
 * slanted by a tilt fraction, using the same vertex and UV layout as the tilted sprite but without
 * corner offsets. OnFill converts uvRect into a normalized rectangle and stores it for drawingUVs
 * to flip. TiltedFill then emits the corners left-bottom, left-top, right-top, right-bottom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 倾斜切图
[ExecuteInEditMode]
public class UITiltCutTexture : UITexture
{
    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_tiltAmount;

    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_leftFillAmount;

    [Range(0, 1)]
    [HideInInspector]
    [SerializeField]
    protected float m_rightFillAmount = 1;

    [NonSerialized]
    private Rect mOuterUV = new Rect();

    /// <summary>
    /// Returns (left u, bottom v, right u, top v) from the stored rectangle, swapping the u pair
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

        // uvRect is scaled to pixels and then divided back by the texture size, so outer ends up
        // equal to uvRect: with a 512-wide texture, x 0.25 and width 0.5, xMin goes from 128 to
        // 0.25 and xMax from 384 to 0.75.
        Rect outer = new Rect(uvRect.x * tex.width, uvRect.y * tex.height, tex.width * uvRect.width, tex.height * uvRect.height);

        float tw = 1f / tex.width;
        float th = 1f / tex.height;
        outer.xMin *= tw;
        outer.xMax *= tw;
        outer.yMin *= th;
        outer.yMax *= th;

        // The vertex count before filling tells onPostFill where this widget's four vertices
        // start.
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

        // All four vertices get this one color, converted from gamma to linear space.
        Color col = NGUITools.GammaToLinearSpace(drawingColor);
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
        float curRightFill = 1 - m_rightFillAmount;

        // When tilt, left cut and right cut add up to more than 1, leftFill absorbs the excess so
        // the bottom edge does not get negative length. If that would make leftFill zero or less,
        // rightFill is set to the tilt instead. The corrections are stored in the serialized
        // fields.
        if (m_tiltAmount + m_leftFillAmount + curRightFill > 1)
        {
            m_leftFillAmount = 1 - (m_tiltAmount + curRightFill);
            if (m_leftFillAmount <= 0)
            {
                m_leftFillAmount = 0;

                m_rightFillAmount = m_tiltAmount;
                curRightFill = 1 - m_tiltAmount;
            }
        }

        // Inverted, the top-left corner sits at the left cut and the bottom-left corner one tilt
        // further right, mirroring the slant.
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
            // Example: width 200, leftFill 0.25, tilt 0.25 and rightFill 1 put bottom-left at 50,
            // top-left at 100, top-right at 200 and bottom-right at 150.
            UIBasicSprite.mTempPos[0].x = v.x + vertWidth * m_leftFillAmount;
            UIBasicSprite.mTempPos[1].x = UIBasicSprite.mTempPos[0].x + curVal;
            UIBasicSprite.mTempPos[2].x = v.z - vertWidth * curRightFill;
            UIBasicSprite.mTempPos[3].x = UIBasicSprite.mTempPos[2].x - curVal;

            UIBasicSprite.mTempUVs[0].x = u.x + uvWidth * m_leftFillAmount;
            UIBasicSprite.mTempUVs[1].x = UIBasicSprite.mTempUVs[0].x + uvWidth * m_tiltAmount;
            UIBasicSprite.mTempUVs[2].x = u.z - uvWidth * curRightFill;
            UIBasicSprite.mTempUVs[3].x = UIBasicSprite.mTempUVs[2].x - uvWidth * m_tiltAmount;
        }

        // Only x values were changed above; y stays at the widget's bottom and top edges.
        for (int j = 0; j < 4; ++j)
        {
            verts.Add(UIBasicSprite.mTempPos[j]);
            uvs.Add(UIBasicSprite.mTempUVs[j]);
            cols.Add(col);
        }
    }
}
