/*
 * Calls StepInCollider on the root's Extra, cached in Start, whenever a collider tagged orc,
 * human, dragon or eagle enters this trigger; other tags do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraTriggerTarget : MonoBehaviour {

    private Extra extra;

    private void Start()
    {
        extra = transform.root.GetComponent<Extra>();
    }

    private void OnTriggerEnter(Collider other)
    {        
            switch (other.tag)
            {
                case "orc":
                    extra.StepInCollider();
                     break;
                case "human":
                    extra.StepInCollider();
                    break;
                case "dragon":
                    extra.StepInCollider();
                    break;
                case "eagle":
                    extra.StepInCollider();
                    break;
            }
    }
}
