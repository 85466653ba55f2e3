/*
 * Camera state that leaves position and FOV untouched and, on each update, turns the shared unique
 * camera toward the ball at speed 20. The ball is fetched from the current game on first entry.
 */
using UnityEngine;
public class CLookAtCamera : CCameraState 
{
  public GameObject m_Ball;
  
  public override void Init() 
  {
    base.Init();
  }
  
  public override void OnEnter()
  {
    base.OnEnter();
    
    if (m_Ball == null)
    {
      CGame game = (CGame)SuperstarGameFSM.CurrentState;
      m_Ball = game.m_BallFSM.CurrentBall.gameObject;
    }
    
  }
  
  public override void GameUpdate(float a_fDeltaTime)
  {
    base.GameUpdate(a_fDeltaTime);
    
        
    iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, 20.0f);
  }
  
  public override void OnExit()
  {
    base.OnExit();
  }
}
