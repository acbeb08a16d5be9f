// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the engine's virtual buttons.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) { return UnityEngine.Input.GetButton(name); }
    }
}
