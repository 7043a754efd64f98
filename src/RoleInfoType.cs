/// <summary>
/// String keys for role info events: entering the game, creating a role and leveling up.
/// </summary>
public struct RoleInfoType
{
    public const string enterGame = "enterGame";
    public const string createRole = "createRole";
    public const string levelUp = "levelUp";
}
