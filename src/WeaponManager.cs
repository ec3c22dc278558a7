using UnityEngine;

public class WeaponManager : MonoBehaviour 
{
	
	public GameObject [] WeaponList;
	
	/// <summary>
	/// Called through SendMessage by BtnController.SelectWeapon with weapon 2 or 1; weapon 1 is
	/// WeaponList[0]. The weapon asked for is shown and the others hidden.
	/// </summary>
	void SetActiveWeapon(int index)
	{
		for(int i = 0; i < WeaponList.Length; i++)
		{
			WeaponList[i].SetActive(i == index - 1);
		}
	}
	
}
