/*
 * Forwards MakeDamage and ChangeAnim to CreateDamage on the GolemCharacter cached from the parent
 * in Awake, and does nothing when the parent has none.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class CharacterGolemAnimBridge : MonoBehaviour
{
    private GolemCharacter oChar;

    void Awake()
    {
        oChar = transform.parent.GetComponent<GolemCharacter>();
    }

    public void MakeDamage()
    {
        if (oChar != null)
        {
            oChar.CreateDamage();
        }
    }

    public void ChangeAnim()
    {
        if (oChar != null)
        {
            oChar.CreateDamage();
        }
    }
}
