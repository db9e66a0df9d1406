// Stand-in for the path asset add-on's PathManager (the add-on is not part of the game's scripts).
public class PathManager : UnityEngine.MonoBehaviour
{
}
