/*
 * Serializable data for one SMS billing item: id, diamond balls, INR price, coins, name, discount
 * and sprite.
 */
using UnityEngine;

[System.Serializable]
public class CSmsBillingData {
    public int m_id;
    public int m_diamondballs;
    public float m_inr;
    public float m_coins;
    public string m_itemname;
    public float m_discount;
    public string m_spritename;

    void Start() {
    }

    void Update() {
    }
}
