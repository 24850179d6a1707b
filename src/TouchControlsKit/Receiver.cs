/*
 * Serializable pair of a GameObject and an enabled flag, defaulting to null and true.
 */
namespace TouchControlsKit
{
    using UnityEngine;

    [System.Serializable]
    public class Receiver
    {
        public GameObject receiver = null;
        public bool enabled = true;
    }
}
