// Stand-in for Cinemachine: a virtual camera whose priority decides which one is live.
namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority { get; set; }
    }
}
