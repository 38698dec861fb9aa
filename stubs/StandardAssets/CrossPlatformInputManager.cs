// Stand-in for Unity Standard Assets' UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager:
// its virtual axes are the host's axes (Host.SetAxis), as Input.GetAxis reads them.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}
