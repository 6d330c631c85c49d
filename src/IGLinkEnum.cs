/// <summary>
/// Declares interfaces for a login client, recording, statistics reports and infinite-scroll item
/// setup. Each interface holds only method signatures, with no shared state.
/// </summary>
public interface IGLinkNaverId
{
	void init(string clientId, string clientSecret);
	void login();
	void logout();
	bool isLogin();
	void getProfile();
}

public interface IGLinkRecord
{
	void startRecord();
	void stopRecord();
}

public interface IGLinkStatistics
{
	void sendNewUser(string gameUserId, string market);
	void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market);
}

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, ScrollItem obj);
}
