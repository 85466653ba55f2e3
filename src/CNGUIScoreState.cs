/*
 * Page state that adds no behaviour of its own to CNGUIPageState.
 */
using UnityEngine;


public class CNGUIScoreState : CNGUIPageState {

	public  CNGUIScoreState ()
    {

    }

}
