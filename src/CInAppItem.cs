/*
 * One purchasable entry in the store list. CInAppPurchase fills in its product data and labels
 * when it clones the entry. A click on the entry goes back to the owning CInAppPurchase, either as
 * an SMS purchase or a store purchase depending on the game's payment type.
 */
using UnityEngine;
using LORROTEC;

public class CInAppItem : MonoBehaviour
{
    public CInAppPurchase m_inAppPurchase;
    public int m_id;
    public string m_ProductId;
    public string m_Price;
    public string m_strData;
    public UILabel m_label;
    public UILabel m_btnname;
    public UILabel m_labelmulti;
    public UISprite m_icon;
    public UILabel m_lblBonus;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DisplayData(string a_data)
    {
        // A null argument falls back to the stored product text and price.
        if (a_data != null)
        {
            m_label.text = a_data;
        }
        else
        {
            DisplayData();
        }
    }

    public void DisplayData()
    {
        // Product id "90000" shows fixed placeholder labels instead of the stored data.
        // CInAppPurchase.OnItemClicked maps the same id to a test purchase.
        if (m_ProductId == "90000")
        {
            m_label.text = "Test";
            m_btnname.text = "00";
        }
        else
        {
            m_label.text = m_strData;
            m_btnname.text = m_Price;
        }
    }


    public void OnItemClicked()
    {
        CLog.Add("On itme clicked : " + m_id);

        // m_id is the entry's index in the list it was built from. OnSmsItemClicked uses it to
        // index the SMS billing data, so the two must stay aligned.
        if (CGameFSM.GameFSM.m_paymenttype == CGameFSM.PaymentType.SmsBilling)
        {
            CLog.Add("OnSmsItemClicked");
            m_inAppPurchase.OnSmsItemClicked(m_id);
        }
        else
        {
            m_inAppPurchase.OnItemClicked(m_id, m_ProductId);
        }
    }

}
