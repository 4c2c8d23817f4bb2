// Stand-in for Fungus (story flowcharts): a flowchart keeps named boolean variables, the camera
// manager keeps the fade texture. No block runs.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();

        /// <summary>The variable's value; false for one never set.</summary>
        public bool GetBooleanVariable(string variableName)
        {
            bool value;
            return booleans.TryGetValue(variableName, out value) && value;
        }

        public void SetBooleanVariable(string variableName, bool value) { booleans[variableName] = value; }
    }

    public class CameraManager : MonoBehaviour
    {
        public Texture2D ScreenFadeTexture { get; set; }
    }
}
