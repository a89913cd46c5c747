/*
 * Forwards calls from a child object to the orc or orc boss component on its parent, which is
 * chosen once in Awake.
 */
using UnityEngine;

public class CharacterOrcAnimBridge : MonoBehaviour
{
    private OrcCharacter oChar;
	private OrcBossCharacter bossChar;
	private bool isBoss=false; 
	
	void Awake()
	{
	
		if(transform.parent.GetComponent<OrcBossCharacter>()!=null)
		{
			bossChar=transform.parent.GetComponent<OrcBossCharacter>();
			isBoss=true;
		}
		// This check runs second, so a parent holding both components is treated as a plain orc.
		if(transform.parent.GetComponent<OrcCharacter>()!=null)
		{
			
			oChar=transform.parent.GetComponent<OrcCharacter>();
			isBoss=false;
		}
	}
   public void MakeDamage()
    {
		if(isBoss)
        bossChar.CreateDamage();
		else
		oChar.CreateDamage();
    }
    public void ChangeAnim()
    {
		if(isBoss)
        bossChar.CreateDamage();
		else
		oChar.CreateDamage();
    }
   
}
