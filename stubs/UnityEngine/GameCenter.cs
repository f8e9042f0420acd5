// Stand-in of the Unity engine: the GameCenter namespace, so that StartAppWrapper's using compiles.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>
    /// Unity's GameCenterPlatform has members; this one is empty.
    /// </summary>
    public class GameCenterPlatform
    {
    }
}
