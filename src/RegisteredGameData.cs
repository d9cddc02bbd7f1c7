/*
 * Pairs a string id with save, load and reset callbacks for some game state, keeping them together
 * as one registration record.
 */
using System.IO;

public class RegisteredGameData
{
    public delegate void Save( BinaryWriter i_Writer );
    public delegate void Load( BinaryReader i_Reader );
    public delegate void Reset();
    
    public string managerId;
    public Load m_Load;
    public Save m_Save;
    public Reset m_Reset;

    public RegisteredGameData( string i_id, Load i_load, Save i_save, Reset i_reset )
    {
        // Checks that the id is neither null nor empty and that all three callbacks are set before
        // storing them.
        SBKDebug.AssertFail( i_id != null && i_id != string.Empty && i_load != null && i_save != null && i_reset != null, "ASSERTFAIL : RegisteredGameData : Some arguments not setted properly" );
        managerId = i_id;
        m_Load = i_load;
        m_Save = i_save;
        m_Reset = i_reset;
    }
}
