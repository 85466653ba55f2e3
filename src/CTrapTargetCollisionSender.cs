/*
 * Component that stores a reference to an associated CHitObjectsBase.
 */
using UnityEngine;
using LORROTEC;


public class CTrapTargetCollisionSender : MonoBehaviour {

    public CHitObjectsBase m_TargetGameObject = null;		
}
