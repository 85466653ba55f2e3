/// <summary>
/// Receives camera state changes as the previous state, then the current state.
/// </summary>
public interface ICameraFSMListener
{
	void OnCameraStateChanged(CCameraState a_prvState, CCameraState a_currentState);
}
