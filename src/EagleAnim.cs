/*
 * Forwards MakeDamage from a child object to the parent's FlyBird.
 */
using UnityEngine;

public class EagleAnim : MonoBehaviour
{
    private FlyBird flyChar;
    void Awake()
    {
        flyChar = transform.parent.GetComponent<FlyBird>();
    }
    public void MakeDamage()
    {
        flyChar.MakeDamage();
    }
}
