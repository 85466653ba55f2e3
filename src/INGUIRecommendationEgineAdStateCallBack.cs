/// <summary>
/// Recommendation ad hooks for tapping the ad or skipping it.
/// </summary>
public interface INGUIRecommendationEgineAdStateCallBack
{
	void OnAdClick();

	void OnSkipClicked();
}
