/*
 * Tutorial AI state with no tables of its own, so inherited GetPatternIndex and GetBallIndex
 * always return 0.
 */
using UnityEngine;

public class CAITutorial : CAIStates {

		public CAITutorial ()
		{			
		}
		
		#region INITIALIZE
		public override void Init ()
		{
				base.Init ();
		}		
		#endregion
		
		public override void OnEnter ()
		{
				base.OnEnter();	
		}
}
