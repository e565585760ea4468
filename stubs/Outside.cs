// Stand-ins for the two pieces of outside code that the scripts name and no registry serves.

namespace UnityStandardAssets.Characters.FirstPerson
{
    using UnityEngine;

    /// <summary>
    /// Stand-in for the Standard Assets first-person controller: while enabled, W/A/S/D walk its
    /// object along its level forward. The host turns it for the mouse look.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5;

        void Update()
        {
            Vector3 forward = transform.forward;
            forward.y = 0;
            forward = forward.normalized;
            Vector3 right = new Vector3(forward.z, 0, -forward.x);
            Vector3 move = Vector3.zero;
            if (Input.GetKey(KeyCode.W)) move += forward;
            if (Input.GetKey(KeyCode.S)) move -= forward;
            if (Input.GetKey(KeyCode.D)) move += right;
            if (Input.GetKey(KeyCode.A)) move -= right;
            transform.position += move.normalized * m_WalkSpeed * Time.deltaTime;
        }
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Stand-in for the post-processing stack's GraphicsUtils: only the Destroy that MaterialFactory calls.
    /// </summary>
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
