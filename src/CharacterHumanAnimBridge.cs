/*
 * Forwards MakeDamage and ChangeAnim to CreateDamage on either a HumanBossCharacter or a
 * HumanCharacter found on the parent object in Awake.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class CharacterHumanAnimBridge : MonoBehaviour
{
    private HumanCharacter hChar;
    private HumanBossCharacter hBossChar;
    private bool isBoss;

    void Awake()
    {
        // Both components are checked in order, so if the parent has both, the boss is chosen and
        // isBoss ends true.
        if (transform.parent.GetComponent<HumanCharacter>() != null)
        {
            hChar = transform.parent.GetComponent<HumanCharacter>();
            isBoss = false;
        }
        if (transform.parent.GetComponent<HumanBossCharacter>() != null)
        {
            hBossChar = transform.parent.GetComponent<HumanBossCharacter>();
            isBoss = true;
        }

    }

    /// <summary>
    /// The reference that isBoss selects is called without a null check, so the parent must carry
    /// one of the two components.
    /// </summary>
    public void MakeDamage()
    {
        if (isBoss)
        {
            hBossChar.CreateDamage();
        }
        else
        {
            hChar.CreateDamage();
        }
    }

    public void ChangeAnim()
    {

        if (isBoss)
        {
            hBossChar.CreateDamage();
        }
        else
        {
            hChar.CreateDamage();
        }
    }

}
