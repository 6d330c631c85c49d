using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// Sample implementation Tapjoy Callbacks in Unity.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Sample override of the runtime callback for the Fyber user id.
        /// </summary>
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
