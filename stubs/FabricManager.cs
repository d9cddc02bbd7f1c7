// Stand-in for the audio middleware, which is not here (nor any sound device): it plays nothing and
// only keeps which sound events are playing on which object.
using System.Collections.Generic;
using UnityEngine;

public class FabricManager : Singleton<FabricManager>
{
    public HashSet<(FabricManagerID.SoundEvent, GameObject)> m_Playing = new HashSet<(FabricManagerID.SoundEvent, GameObject)>();

    public void PlaySFX_3D(FabricManagerID.SoundEvent i_Event, GameObject i_Object)
    {
        m_Playing.Add((i_Event, i_Object));
    }

    public void StopSFX_3D(FabricManagerID.SoundEvent i_Event, GameObject i_Object)
    {
        m_Playing.Remove((i_Event, i_Object));
    }
}
