/*
 * Publishes the inspector's list of ground surface definitions through a static array at Start, so
 * other code can read it without a reference; each GroundSurface holds friction, tire-mark, spark
 * and sound settings.
 */
using UnityEngine;
namespace RVP
{

    [DisallowMultipleComponent]
    [AddComponentMenu("RVP/Ground Surface/Ground Surface Master")]

    public class GroundSurfaceMaster : MonoBehaviour
    {
        public GroundSurface[] surfaceTypes;
        /// <summary>
        /// Null until Start has run.
        /// </summary>
        public static GroundSurface[] surfaceTypesStatic;
        void Start()
        {
            surfaceTypesStatic = surfaceTypes;
        }
    }
    [System.Serializable]
    public class GroundSurface
    {
        public string name = "Surface";
        public bool useColliderFriction;

        public float friction;
        [Tooltip("Always leave tire marks")]
        public bool alwaysScrape;
        [Tooltip("Rims leave sparks on this surface")]
        public bool leaveSparks;
        public AudioClip tireSnd, rimSnd, tireRimSnd;
    }
}
