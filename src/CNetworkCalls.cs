/*
 * Serializable pair that links a network state to the game object handling it.
 */
using UnityEngine;

[System.Serializable]
public class CNetworkCalls {
    public CNetworkHandler.NetworkState m_NetworkCallType;
    public GameObject m_HandlerGameObject;
}
