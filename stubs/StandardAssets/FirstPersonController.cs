// Stand-in for Unity Standard Assets' UnityStandardAssets.Characters.FirstPerson.FirstPersonController:
// walks its object along its own forward/right by the Horizontal/Vertical axes; no camera, no physics.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool isMoving;
        public bool isTired;
        public bool m_IsWalking;

        private float m_WalkSpeed = 5f;

        private void Update()
        {
            float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
            float vertical = CrossPlatformInputManager.GetAxis("Vertical");
            isMoving = horizontal != 0f || vertical != 0f;
            transform.position += (transform.forward * vertical + transform.right * horizontal) * m_WalkSpeed * Time.deltaTime;
        }

        public void UpdateCameraPosition(float speed)
        {
        }
    }
}
