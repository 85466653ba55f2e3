/*
 * Moves a coin with one TweenPosition: StartCoinAnimation loads the delay, duration and both end
 * points and then enables the tween, while EndCoinAnimation hides the coin's object and disables
 * the tween.
 */
using UnityEngine;

public class CCoinsAnimation : MonoBehaviour {

    public TweenPosition m_coin;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartCoinAnimation(float a_delay, float a_duration, Vector3 a_from, Vector3 a_to)
    {
        m_coin.delay = a_delay;
        m_coin.duration = a_duration;
        m_coin.from = a_from;
        m_coin.to = a_to;
        m_coin.enabled = true;
    }

    public void EndCoinAnimation()
    {
        m_coin.gameObject.active = false;
        m_coin.enabled = false;
    }

}
