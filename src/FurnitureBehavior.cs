using UnityEngine;

/// <summary>
/// One furniture of the house. It may arrive in its box; a character unpacks it before it can be used.
/// </summary>
public class FurnitureBehavior : MonoBehaviour
{
    public ItemsManager.TYPE _ItemType;
    public UpgradeManager.TYPE m_TypeUpgrade;
    public bool IsUpgrade;
    public bool IsInBox;
    /// <summary>
    /// True once a character is unpacking the box.
    /// </summary>
    public bool m_UnboxAssign;
    public bool InUse;

    /// <summary>
    /// In the house and out of its box.
    /// </summary>
    public bool IsActive { get { return gameObject.activeSelf && !IsInBox; } }

    public void StartAnim(string i_Clip) { GetComponent<Animation>().Play(i_Clip); }
    public void StopAnim(string i_Clip) { GetComponent<Animation>().Stop(i_Clip); }

    public void StartSound(FabricManagerID.SoundEvent i_Event) { Singleton<FabricManager>.Instance.PlaySFX_3D(i_Event, gameObject); }
    public void StopSound(FabricManagerID.SoundEvent i_Event) { Singleton<FabricManager>.Instance.StopSFX_3D(i_Event, gameObject); }
}
