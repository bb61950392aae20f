/*
 * Holds only a public maximum health, 100 by default.
 */
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    public class HealthManager : MonoBehaviour
    {
        public float MaximumHealth = 100;
    }
}
