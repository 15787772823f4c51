namespace Hack_1B2
{
    /// <summary>
    /// The sounds AudioComponent can play; each maps to one cue in the sound bank.
    /// </summary>
    public enum GameSounds
    {
        Start,
        MenuSelect,
        GameMusic,
        Tense,
        GameWin,
        GameFail,
        Click,
        Connect,
        Explosion,
        Live,
        Safe,
        TesterSwitch
    }

    /// <summary>
    /// The phases of a round, in the order Hack_1_Game moves through them.
    /// </summary>
    public enum GameState
    {
        Starting,
        Running,
        GameWin,
        GameLost,
        Result
    }

    public enum ComponentClassTypeEnum
    {
        ActivePoint,
        EndPoint,
        Connector
    }

    /// <summary>
    /// Active pieces take clicks; InActive ones are skipped; Disabled ones are no longer drawn.
    /// </summary>
    public enum ComponentStateEnum
    {
        Active,
        InActive,
        Disabled
    }

    public enum ComponentTestState
    {
        NotTested,
        Safe,
        Live
    }

    /// <summary>
    /// The pieces the editor can place; each name is a key of TextureList.
    /// </summary>
    public enum ImpageList
    {
        StartPoint,
        Connection,
        zBeam,
        LaserDot
    }

    /// <summary>
    /// Held by Map as a field only.
    /// </summary>
    class TextureGenerator
    {
    }
}
