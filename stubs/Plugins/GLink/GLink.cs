// Stand-in for the GLink community widget SDK: there is no widget here, so calls change nothing on screen.
public class GLink
{
	static GLink _instance;

	public static GLink sharedInstance() { return _instance ?? (_instance = new GLink()); }

	public void setChannelCode(string channelCode) { }
	public void startWidget() { }
	public void setWidgetStartPosition(bool isLeft, int heightPercentage) { }
	public void syncGameUserId(string gameUserId) { }
	public void executeHome() { }
}
