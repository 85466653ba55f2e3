/*
 * Settings for one score row: type tag, scene objects, numeric value and tweeners. DeepCopy is a
 * memberwise copy, so the copy gets its own type and value but shares every scene reference.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CScoreElementAtoms {

    public enum eTpyeOfScore {
        Normal, //normal
        Bonus,  //Bonus
        ShotBonus   //score for shot
    }

    public eTpyeOfScore m_Type;
    public GameObject m_Parent;

    public UILabel m_ValueText;
    public int m_Value;

    public UILabel m_LabelText;
    public GameObject m_Plus;
    public TweenPosition m_positionTweener;
    public TweenScale m_scaleTweener;
    public TweenAlpha m_alphaTweener;

    public CScoreElementAtoms DeepCopy() {
        return (CScoreElementAtoms)this.MemberwiseClone();
    }
   
}
