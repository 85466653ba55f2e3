/// <summary>
/// Settings panel hooks: close, credits, Facebook with a login flag, two terms buttons, privacy,
/// and redeem.
/// </summary>
public interface INGUISettingsStateCallBack
{
	void OnCloseSettingsPanel();

	void OnCreditsButtonClicked();

	void OnFbButtonClicked(bool a_isLogin);

	void OnTermsConditionButtonClicked();

	void OnTCButtonClicked();

	void OnPrivacyButtonClicked();

	void OnRedeemClicked();
}
