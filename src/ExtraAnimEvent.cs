/*
 * Forwards SmashEnemies calls to the Extra component on the root object, which Start looks up and
 * caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraAnimEvent : MonoBehaviour {

    private Extra extra;

    private void Start()
    {
        extra = transform.root.GetComponent<Extra>();
    }

    public void SmashEnemies()
    {
        extra.StartSmashing();       
    }
}
