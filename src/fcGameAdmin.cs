/// <summary>
/// Sends chat input that starts with a slash to the server as an admin command, and only for
/// players whose auth level is Admin. The prefix is removed, the rest trimmed and cut to 256
/// characters; an empty command is not sent, but the field is still cleared.
/// </summary>
public class fcGameAdmin : fcSingleton<fcGameAdmin>
{
	const string COMMAND_PREFIX = "/";
	const int COMMAND_MAX_LENGTH = 256;

	public void ChatAdminCommand(ref fcUIInputField input_field)
	{
		if (input_field == null || fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.authlevel != AUTH_LEVEL.Admin)
			return;

		string text = input_field.text;
		if (string.IsNullOrEmpty(text) || !text.StartsWith(COMMAND_PREFIX))
			return;

		string command = text.Substring(COMMAND_PREFIX.Length).Trim();
		if (command.Length > COMMAND_MAX_LENGTH)
			command = command.Substring(0, COMMAND_MAX_LENGTH);

		if (command.Length > 0)
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Admin.Packet_AdminCommandReq(command);

		input_field.text = string.Empty;
	}
}
