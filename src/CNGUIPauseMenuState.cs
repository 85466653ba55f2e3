/*
 * Shows the pause menu page handler prefab while this state is active, creating it after base
 * entry and destroying it before base exit.
 */
using UnityEngine;

public class CNGUIPauseMenuState : CNGUIPageState
{

	public  CNGUIPauseMenuState () 
	{
	}

    public override void OnEnter()
    {
        base.OnEnter();
        CreatePrefab(ENGUIPHScreen.NGUIPHPauseMenu);
    }


    public override void OnExit()
    {
        DestroyPrefab();
        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
    }


    public void OnQuitGameButtonClicked()
    {

    }

    public void OnResumeButtonClicked()
    {

    }

	public void OnPauseButtonClicked(){
		
	}


}
