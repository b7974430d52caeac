// Stand-in for the Corgi Engine's PickableItem (MoreMountains.CorgiEngine): when a collider enters the item's
// trigger, the item checks it can be picked (by default: a player Character), is picked (the subclass's Pick),
// announces it with a PickableItemEvent and is hidden.
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public abstract class PickableItem : MonoBehaviour
    {
        protected Collider2D _collider;
        protected Character _character;

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            _collider = collider;
            if (!CheckIfPickable())
            {
                return;
            }
            Pick();
            MMEventManager.TriggerEvent(new PickableItemEvent(this));
            gameObject.SetActive(false);
        }

        protected virtual bool CheckIfPickable()
        {
            _character = _collider.GetComponent<Character>();
            return _character != null && _character.CharacterType == Character.CharacterTypes.Player;
        }

        protected abstract void Pick();
    }
}
