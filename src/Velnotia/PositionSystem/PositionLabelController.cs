/*
 * Caches its SpriteRenderer in Start. setNewSprite swaps in the rank sprite it is given, and
 * assigns it only when it differs from the current one.
 */
using UnityEngine;

namespace Velnotia.PositionSystem {
    [RequireComponent(typeof(SpriteRenderer))]
    public class PositionLabelController : MonoBehaviour {

        private SpriteRenderer sr; 

        void Start()
        {
            sr = GetComponent<SpriteRenderer>();
        }

        public void setNewSprite(Sprite s) {

            if (sr.sprite != s)
            {
                sr.sprite = s;
            }
            

        }
    }
}
