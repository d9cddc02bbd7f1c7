/*
 * Shows the total read from ProgressionManager.Coins rather than a sum of i_Amount, so coins must
 * be added there before CollectMoney is called.
 */
using UnityEngine;

/// <summary>
/// The on-screen money counter.
/// </summary>
public class HUDWindow : Singleton<HUDWindow>
{
    public int m_ShownCoins;

    public void CollectMoney(int i_Amount)
    {
        m_ShownCoins = Singleton<ProgressionManager>.Instance.Coins;
        Debug.Log("+" + i_Amount + " coins, " + m_ShownCoins + " in all");
    }
}
