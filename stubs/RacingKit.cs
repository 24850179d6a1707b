// Stand-in for the racing kit: no riding physics or race UI, only the plain fields that the
// game's Manager reads and the start sets. The static flags clear when a race scene opens.
using UnityEngine;

namespace RGSK
{
    public class RaceUI : MonoBehaviour
    {
        public static bool completed;
        public static bool fail;

        void Awake()
        {
            completed = false;
            fail = false;
        }
    }

    public class Statistics : MonoBehaviour { }

    public class OpponentControl : MonoBehaviour { }
}

namespace Assets.Scripts
{
    public class Motorbike_Controller : MonoBehaviour
    {
        public float currentSpeed;
        public float topSpeed;
        public int currentGear = 1;
        public static bool reached;

        void Awake()
        {
            reached = false;
        }
    }
}
