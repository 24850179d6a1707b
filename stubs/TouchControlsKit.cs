// Stand-in for the touch-controls kit's InputManager: there is no touch screen, so the start sets
// the axes that a drag on a controller would.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class InputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string controllerName, string axisName) => axes.TryGetValue(controllerName + "/" + axisName, out float value) ? value : 0;

        public static void SetAxis(string controllerName, string axisName, float value) => axes[controllerName + "/" + axisName] = value;
    }
}
