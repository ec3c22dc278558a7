/*
 * Shows or hides MenuList entries by index; GameManagement sends LoadMenu with 3 or 4.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour 
{
	
	public GameObject [] MenuList;
	
	void LoadMenu(int index)
	{
		MenuList[index].SetActiveRecursively(true);
	}
	
	void UnLoadMenu (int index)
	{
		MenuList[index].SetActiveRecursively(false);
	}
	
}
