/*
 * Shows up to three score rows (normal, bonus and shot) built by copying template rows. Rows whose
 * value is zero are hidden, and the rest are placed at configured heights before their tweens
 * start. ShowScore drives the sequence: AddItems, then value assignment, then CheckScoreElements,
 * which shrinks scoreItems, then placement by the remaining count. AnimateToZero counts every row
 * left in scoreItems down to zero through SetValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class CScoreElement : MonoBehaviour {
    public GameObject m_Parent;
    /// <summary>
    /// Slot heights and tween targets; ShowScore reads indices 0 to 2, so the three-row layout
    /// needs three entries.
    /// </summary>
    public List<CSoreElementPos> m_Position;
    public List<CScoreElementAtoms> m_lstOfTypes;

    public List<CScoreElementAtoms> scoreItems = new List<CScoreElementAtoms>();
    private int m_viewelements = 3;

    public TweenAlpha m_alphaTweener;
    public TweenAlpha m_bonusalpha;
    public TweenAlpha m_normalalpha;
    public TweenAlpha m_shotalpha;
    public TweenAlpha m_shotbgalpha;

    public float ani_timer = 0.5f;

    /// <summary>
    /// Rebuilds scoreItems from the templates on each call. The copies share the templates' scene
    /// objects, so activating a copy's parent activates the template's. Needs at least three
    /// templates, in normal, bonus, shot order.
    /// </summary>
    void AddItems() {
        scoreItems.Clear();
        foreach (CScoreElementAtoms atom in m_lstOfTypes) {
            scoreItems.Add(atom.DeepCopy());
        }
        scoreItems[0].m_Parent.SetActiveRecursively(true);
        scoreItems[1].m_Parent.SetActiveRecursively(true);
        scoreItems[2].m_Parent.SetActiveRecursively(true);
    }

    /// <summary>
    /// Rows are checked from the last index down, so removing one never shifts the index of a row
    /// not yet checked. Returns how many rows stay visible; for example, values 10, 0, 3 remove the
    /// bonus row and return 2.
    /// </summary>
    public int CheckScoreElements() {
        m_viewelements = 3;
        //shot
        if (scoreItems[2].m_Value == 0) {
            m_viewelements = m_viewelements - 1;
            scoreItems[2].m_Parent.SetActiveRecursively(false);
            scoreItems.RemoveAt(2);
        } else {
            // The plus sign shows only for positive values; a negative value keeps its row but
            // hides the plus.
            if (scoreItems[2].m_Value <= 0) {
                if (scoreItems[2].m_Plus != null) {
                    scoreItems[2].m_Plus.SetActiveRecursively(false);
                }
            } else if (scoreItems[2].m_Plus != null) {
                scoreItems[2].m_Plus.SetActiveRecursively(true);
            }
        }

        //bonus
        if (scoreItems[1].m_Value == 0) {
            m_viewelements = m_viewelements - 1;
            scoreItems[1].m_Parent.SetActiveRecursively(false);
            scoreItems.RemoveAt(1);
        } else {
            // A nonzero bonus hides the normal row's label text.
            scoreItems[0].m_LabelText.enabled = false;
            if (scoreItems[1].m_Value <= 0) {
                if (scoreItems[1].m_Plus != null) {
                    scoreItems[1].m_Plus.SetActiveRecursively(false);
                }
            } else if (scoreItems[1].m_Plus != null) {
                scoreItems[1].m_Plus.SetActiveRecursively(true);
            }
        }

        //normal
        if (scoreItems[0].m_Value == 0) {
            m_viewelements = m_viewelements - 1;
            scoreItems[0].m_Parent.SetActiveRecursively(false);
            scoreItems.RemoveAt(0);
        } else {
            if (scoreItems[0].m_Value <= 0) {
                if (scoreItems[0].m_Plus != null) {
                    scoreItems[0].m_Plus.SetActiveRecursively(false);
                }
            } else if (scoreItems[0].m_Plus != null) {
                scoreItems[0].m_Plus.SetActiveRecursively(true);
            }
        }

        return m_viewelements;
    }

    public void ShowScore(int normal, string normalText, int bonus, string bonusText, int perfect) {
        AddItems();

        scoreItems[0].m_Value = normal;
        scoreItems[0].m_ValueText.text = normal.ToString();
        scoreItems[0].m_LabelText.text = normalText;

        scoreItems[1].m_Value = bonus;
        scoreItems[1].m_ValueText.text = bonus.ToString();
        scoreItems[1].m_LabelText.text = bonusText;


        scoreItems[2].m_Value = perfect;
        scoreItems[2].m_ValueText.text = perfect.ToString();

        int count = CheckScoreElements();
        //for one element
        if (count == 1) {
            scoreItems[0].m_Parent.transform.localPosition = new Vector3(0, m_Position[0].m_Positions, 0);
            scoreItems[0].m_positionTweener.to = m_Position[0].m_PositionToMove;
        } else if (count == 2) {
            // With a positive bonus, the first two rows swap slots: normal 10, bonus 5, shot 0
            // puts normal at slot 1 and bonus at slot 0. Otherwise the rows keep list order.
            if (bonus > 0) {
                scoreItems[0].m_Parent.transform.localPosition = new Vector3(0, m_Position[1].m_Positions, 0);
                scoreItems[0].m_positionTweener.to = m_Position[1].m_PositionToMove;
                scoreItems[1].m_Parent.transform.localPosition = new Vector3(0, m_Position[0].m_Positions, 0);
                scoreItems[1].m_positionTweener.to = m_Position[0].m_PositionToMove;
            } else {
                scoreItems[0].m_Parent.transform.localPosition = new Vector3(0, m_Position[0].m_Positions, 0);
                scoreItems[0].m_positionTweener.to = m_Position[0].m_PositionToMove;
                scoreItems[1].m_Parent.transform.localPosition = new Vector3(0, m_Position[1].m_Positions, 0);
                scoreItems[1].m_positionTweener.to = m_Position[1].m_PositionToMove;
            }
        } else if (count == 3) {
            // All three rows: normal goes to slot 1, bonus to slot 0 and shot to slot 2.
            scoreItems[0].m_Parent.transform.localPosition = new Vector3(0, m_Position[1].m_Positions, 0);
            scoreItems[0].m_positionTweener.to = m_Position[1].m_PositionToMove;
            scoreItems[1].m_Parent.transform.localPosition = new Vector3(0, m_Position[0].m_Positions, 0);
            scoreItems[1].m_positionTweener.to = m_Position[0].m_PositionToMove;
            scoreItems[2].m_Parent.transform.localPosition = new Vector3(0, m_Position[2].m_Positions, 0);
            scoreItems[2].m_positionTweener.to = m_Position[2].m_PositionToMove;
        }
        StartAnimation();
    }

    public void StartAnimation() {
        m_bonusalpha.enabled = true;
        m_normalalpha.enabled = true;
        m_shotalpha.enabled = true;
        m_shotbgalpha.enabled = true;
        foreach (CScoreElementAtoms atoms in scoreItems) {
            atoms.m_positionTweener.enabled = true;
            atoms.m_scaleTweener.enabled = true;
            atoms.m_alphaTweener.enabled = true;
        }
    }

    public void AnimateToZero() {
        // Tweens a 0-to-1 fraction over ani_timer seconds and calls SetValue on each update.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", ani_timer, "easetype", iTween.EaseType.easeInOutCubic, "onupdate", "SetValue"));
    }

    public void SetValue(float aFloat) {
        foreach (CScoreElementAtoms atoms in scoreItems) {
            // Lerps from the stored value toward zero and truncates to int: a value of 40 at
            // fraction 0.25 shows 30. The stored m_Value itself is left unchanged.
            atoms.m_ValueText.text = ((int)Mathf.Lerp(atoms.m_Value, 0, aFloat)).ToString();
        }
    }
}
