// Stand-in for UnityEngine.EventSystems' UIBehaviour, the base of the UI components (the engine is not rebuilt here).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
