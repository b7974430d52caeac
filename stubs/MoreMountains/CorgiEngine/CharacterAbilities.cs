// Stand-in for the Corgi Engine's character abilities (MoreMountains.CorgiEngine): CharacterJump (whether jumping
// is permitted), CharacterJetpack (a fuelled flight holding the character between lowerposition and upperposition,
// with swipe control on while it flies) and CharacterHandleWeapon (the weapon held, and shooting it), with Weapon.
using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class CharacterJump : MonoBehaviour
    {
        public bool AbilityPermitted = true;
    }

    public class CharacterJetpack : MonoBehaviour
    {
        // Swipes set the flight's height while this is on.
        public static bool isSwipeOn;

        public float upperposition = 6f;
        public float lowerposition = 5f;

        // Units per second the character climbs or sinks while flying.
        protected const float FlightSpeed = 10f;
        protected float _fuel;
        protected float _groundHeight;
        protected bool _flying;

        /// <summary>
        /// Refills the fuel (the Fly power-up level's seconds) and starts the flight, turning swipe control on.
        /// </summary>
        public virtual void ResetFuel()
        {
            _fuel = PlayerPrefs.GetInt("Fly");
            if (!_flying)
            {
                _groundHeight = transform.position.y;
                _flying = true;
            }
            isSwipeOn = true;
        }

        /// <summary>
        /// While there is fuel the character climbs or sinks into the band between lowerposition and upperposition;
        /// once it is spent, swipe control goes off and the character comes back down to where it took off.
        /// </summary>
        protected virtual void Update()
        {
            if (!_flying)
            {
                return;
            }
            _fuel -= Time.deltaTime;
            float step = FlightSpeed * Time.deltaTime;
            Vector3 position = transform.position;
            if (_fuel > 0f)
            {
                if (position.y < lowerposition)
                {
                    position.y = Math.Min(position.y + step, lowerposition);
                }
                else if (position.y > upperposition)
                {
                    position.y = Math.Max(position.y - step, upperposition);
                }
            }
            else
            {
                isSwipeOn = false;
                position.y = Math.Max(position.y - step, _groundHeight);
                _flying = position.y > _groundHeight;
            }
            transform.position = position;
        }
    }

    public class CharacterHandleWeapon : MonoBehaviour
    {
        public Weapon CurrentWeapon;

        public virtual void ChangeWeapon(Weapon newWeapon)
        {
            CurrentWeapon = newWeapon;
        }

        /// <summary>
        /// Fires the weapon held, if any (reported with a line, as no shot is simulated).
        /// </summary>
        public virtual void ShootStart()
        {
            if (CurrentWeapon != null)
            {
                Debug.Log(name + " shoots " + CurrentWeapon.name);
            }
        }
    }

    public class Weapon : MonoBehaviour
    {
    }
}
