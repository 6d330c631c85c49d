/// <summary>
/// Base for request handlers. ErrorCode looks up localized text for a packet's error and shows it
/// with the code pair. ExceptionMessage shows the exception text prefixed with the packet name.
/// </summary>
public class WebHandler
{
    protected virtual void ErrorCode(string packet_name, WebApiPacket packet, bool show_msg = true)
    {
        // For packet Login, code 3 and subcode 1, the key is GT_Error_Login_3_1, and the shown
        // text is p_temp_text followed by (3,1).
        var key_code	= "GT_Error_" + packet_name + "_" + packet.Error.Code.ToString() + "_" + packet.Error.Subcode.ToString();
        fcGameText.SetText(key_code);
        
        key_code		= "(" + packet.Error.Code.ToString() + "," + packet.Error.Subcode.ToString() + ")";
        
        if (show_msg)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text + key_code, fcE_MESSAGEBOX_TYPE.OK);
        }
    }
    
    protected virtual void ExceptionMessage(string packet_name, string msg, bool show_msg = true)
    {
        var error_str	= "Exception" + " - " + packet_name + " : " + msg;

        if (show_msg)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(error_str, fcE_MESSAGEBOX_TYPE.OK);
        }
    }

}
