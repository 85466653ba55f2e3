/*
 * Moves a pitcher model between a shown position and a hidden parking spot; it registers itself on
 * the arcade game listener in Awake and clears that in OnDestroy.
 */
using UnityEngine;


public class CBallPredictorPitcher : MonoBehaviour
{
    private Vector3 m_baseRotation;
    public Vector3 m_hideVector;
    private Transform m_selfTransform;

    private void Awake()
    {
        m_selfTransform = transform;

        // Register the ball predictor with the game ui manager
        CGame lGameobject = LORROTEC.CGameManager.GetInstance<CGameUIManager>().ArcadeGameListener;

        if (lGameobject != null)
            lGameobject.m_ballPitcherModel = this;
    }

    public void HidePitcher()
    {
        // Hiding moves the model to the inspector-set m_hideVector in world space rather than
        // deactivating it.
        m_selfTransform.position = m_hideVector;
    }

    public void ShowPitcher(Vector3 aVector)
    {
        m_selfTransform.position = aVector;
    }

    public void OnDestroy()
    {
        //Un-Register itself from the GameUIManager
        CGame lGameobject = LORROTEC.CGameManager.GetInstance<CGameUIManager>().ArcadeGameListener;

        if (lGameobject != null)
            lGameobject.m_ballPitcherModel = null;
    }
}
