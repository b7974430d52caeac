// Stand-in for the Corgi Engine's ButtonActivated (MoreMountains.CorgiEngine): a zone whose action (the subclass's
// TriggerButtonAction) runs when a player Character enters its trigger.
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public abstract class ButtonActivated : MonoBehaviour
    {
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            Character character = collider.GetComponent<Character>();
            if (character != null && character.CharacterType == Character.CharacterTypes.Player)
            {
                TriggerButtonAction();
            }
        }

        public abstract void TriggerButtonAction();
    }
}
