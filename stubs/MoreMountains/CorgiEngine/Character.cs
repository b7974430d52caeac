// Stand-in for the Corgi Engine's Character and Health (MoreMountains.CorgiEngine): what kind of character an
// object is, and its health (healing, invulnerability).
using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Character : MonoBehaviour
    {
        public enum CharacterTypes
        {
            Player,
            AI
        }

        public CharacterTypes CharacterType = CharacterTypes.AI;
    }

    public class Health : MonoBehaviour
    {
        public int MaximumHealth = 10;
        public int CurrentHealth = 10;
        public bool Invulnerable;

        /// <summary>
        /// Heals by the amount given, up to MaximumHealth.
        /// </summary>
        public virtual void GetHealth(int health, GameObject instigator)
        {
            CurrentHealth = Math.Min(CurrentHealth + health, MaximumHealth);
        }
    }
}
